/*
 * Bobs a UI arrow back and forth along one axis. RestTime picks the axis, rotates the arrow to
 * face the given direction and sets a range of m_move_pos units. Update then moves the anchored
 * position at m_speed units per second, reversing at either end. Timing uses the real time since
 * startup, so the motion continues even when the game's time scale is zero.
 */
using UnityEngine;
using Pro.Tutorial;
using UnityEngine.UI;
using CYBEVIK.Asset;
using CYBEVIK.IO;

public class MoveAnim : MonoBehaviour {
	public float m_speed = 1.0f;

	private float m_last_time;
	private int m_direction = 1;

	private float m_init_pos;
	private float m_end_pos;
	private RectTransform m_rectform;
	private int m_move_pos = 30;
	
	private bool m_move_dirx;
	private bool m_move_diry;


	// Use this for initialization
	void Start () {
		m_last_time = Time.realtimeSinceStartup;
		m_rectform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Frame time is measured by hand from the real clock; RestTime resets m_last_time so a
		// long gap does not make the arrow jump.
		float delta = Time.realtimeSinceStartup - m_last_time;
		m_last_time = Time.realtimeSinceStartup;

		if(m_move_dirx)
		{
			// The direction flips only after the position passes an end, so the arrow can
			// overshoot slightly by one frame's step. m_direction is kept across RestTime calls.
			if(m_rectform.anchoredPosition.x > m_end_pos)
			{
				m_direction = -1;
			}
			if(m_rectform.anchoredPosition.x < m_init_pos)
			{
				m_direction = 1;
			}
			Vector2 temp = m_rectform.anchoredPosition;

			temp.x += (delta*m_speed*m_direction);

			m_rectform.anchoredPosition = temp;
		}

		if(m_move_diry)
		{
			if(m_rectform.anchoredPosition.y > m_end_pos)
			{
				m_direction = -1;
			}
			if(m_rectform.anchoredPosition.y < m_init_pos)
			{
				m_direction = 1;
			}

			Vector2 temp = m_rectform.anchoredPosition;

			temp.y += (delta*m_speed*m_direction);

			m_rectform.anchoredPosition = temp;
		}

	}
	/// <summary>
	/// 重置时间
	/// </summary>
	public void RestTime(ArrowDirection dir)
	{
		m_last_time = Time.realtimeSinceStartup;
		if(m_rectform == null)
		{
			m_rectform = GetComponent<RectTransform>();
		}
		//下
		if(dir == ArrowDirection.Bottom)
		{
			m_move_dirx = false;
			m_move_diry = true;

			m_rectform.localRotation = Quaternion.identity;
			m_init_pos = m_rectform.anchoredPosition.y;
			m_end_pos = m_rectform.anchoredPosition.y+m_move_pos;
		}
		//上
		else if(dir == ArrowDirection.Top)
		{
			m_move_dirx = false;
			m_move_diry = true;

			Quaternion quat = Quaternion.Euler(0, 0, 180);
			m_rectform.localRotation = quat;
			// For Top and Right, the range lies below the current position. For example, y = 100
			// gives a range of 70 to 100, starting at the top end.
			m_init_pos = m_rectform.anchoredPosition.y-m_move_pos;
			m_end_pos = m_rectform.anchoredPosition.y;
		}
		//左
		else if(dir == ArrowDirection.Left)
		{
			m_move_dirx = true;
			m_move_diry = false;

			Quaternion quat = Quaternion.Euler(0, 0, -90);
			m_rectform.localRotation = quat;
			m_init_pos = m_rectform.anchoredPosition.x;
			m_end_pos = m_rectform.anchoredPosition.x+m_move_pos;
		}
		//右
		else if(dir == ArrowDirection.Right)
		{
			m_move_dirx = true;
			m_move_diry = false;
			
			Quaternion quat = Quaternion.Euler(0, 0, 90);
			m_rectform.localRotation = quat;
			m_init_pos = m_rectform.anchoredPosition.x-m_move_pos;
			m_end_pos = m_rectform.anchoredPosition.x;
		}
	}
}
