/*
 * Spins this UI object every frame by m_speed degrees per second, either in place about its own
 * forward axis or around its parent's position. m_rotateShun negates the speed once in Start to
 * reverse the direction.
 */
using UnityEngine;
using Pro.Datas;

//用于绕某个轴旋转的自身
public class UIRotate : MonoBehaviour
{
    public float m_speed = 100.0f;
    [Tooltip("是否绕自身旋转")]
    public bool m_rotateSelf;
    [Tooltip("顺时针旋转")]
    public bool m_rotateShun;

    private Transform m_tran;
    private Vector3 m_parentPos;
    private Vector3 m_rotateAxis;

    private void Start()
    {
        m_tran = transform;
        if (m_rotateSelf)
        {
            m_rotateAxis = Vector3.forward;
        }

        if (m_rotateShun)
        {
            m_speed = -m_speed;
        }
    }

    private void Update()
    {
        if (m_rotateSelf)
        {
            m_tran.Rotate(m_rotateAxis, (m_speed * Time.deltaTime));
        }
        else
        {
            // Orbit mode requires a parent. At speed 100 and 0.02-second frames, the object moves
            // 2 degrees per frame.
            m_tran.RotateAround(m_tran.parent.position, m_tran.forward, m_speed * Time.deltaTime);
        }
    }
}
