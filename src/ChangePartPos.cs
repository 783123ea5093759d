/*
 * Cycles this object's local position through m_pos, moving to the next entry each time more than
 * m_interval seconds pass and wrapping back to the first; an empty array leaves it in place.
 */
using UnityEngine;

public class ChangePartPos : MonoBehaviour
{
    /// <summary>
    /// 相对位置
    /// </summary>
    [Tooltip("相对位置")]
    public Vector3[] m_pos;
    public float m_interval;

    private float m_curTime;
    private bool m_start;
    private int m_posIndex;
    private void Start()
    {
        if(m_pos.Length > 0)
        {
            m_start = true;
            m_curTime = Time.time;
            transform.localPosition = m_pos[m_posIndex];
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if(m_start && (Time.time - m_curTime) > m_interval)
        {
            m_curTime = Time.time;
            m_posIndex++;
            // With three positions the index runs 0, 1, 2, 0.
            if(m_posIndex > m_pos.Length - 1)
            {
                m_posIndex = 0;
            }
            transform.localPosition = m_pos[m_posIndex];
        }
    }
}
