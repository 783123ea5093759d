/*
 * Shows a charge level by enabling one child Image per full tenth of a ratio and disabling every
 * other cached Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryShow : MonoBehaviour {
    private Image[] m_images;
    private int m_image_num;

    void Start () {
        checkInited();
    }

    private void checkInited()
    {
        if (m_images == null)
        {
            m_images = transform.GetComponentsInChildren<Image>();
            m_image_num = m_images.Length;
        }
    }
	
    public void ShowBatteryValue(float ratio)
    {
        checkInited();
        ratio = Mathf.Min(1f, ratio);
        // The ratio is capped at 1 and floored to tenths: 0.57 lights 5 images, 1.3 lights 10, and
        // a negative ratio lights none.
        int showNum = Mathf.FloorToInt(ratio * 10);
        for (int i = 0; i < m_image_num; i++)
        {
            m_images[i].enabled = false;
        }
        for (int i = 0; i < showNum; i++)
        {
            m_images[i].enabled = true;
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
