/*
 * Turns m_mask on while this UI element is in the UI camera's view, allowing for half the
 * element's width past the left and right edges, and turns it off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class MaskShow : MonoBehaviour {
	private Camera m_cam;
	public GameObject m_mask;
	private LayoutElement m_layout;
	private float m_ratio;
	
	// Use this for initialization
	void Start () {
		m_cam = GameObject.Find("UICamera").GetComponent<Camera>();
		m_layout = GetComponent<LayoutElement>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeSelf)
		{
			// For example, preferredWidth 200 and Screen.width 1000 give 0.1, so the mask stays on
			// for viewport x between -0.1 and 1.1 and y between 0 and 1.
			m_ratio = (m_layout.preferredWidth/2)/Screen.width;
			Vector3 screenpos = m_cam.WorldToViewportPoint(transform.position);
			if((screenpos.x < 1f+m_ratio) && (screenpos.x > (0f-m_ratio)) && (screenpos.y < 1)&& (screenpos.y > 0))
			{
				if(!m_mask.activeSelf)
				{
					m_mask.SetActive(true);
				}
			}else
			{
				if(m_mask.activeSelf)
				{
					m_mask.SetActive(false);
				}
			}
		}
	}
}
