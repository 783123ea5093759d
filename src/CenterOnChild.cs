/*
 * Snaps a horizontal ScrollRect list to one child, which is widened to m_max_width while the rest
 * stay at m_min_width. InitData must run first to cache the ScrollRect, its content and each
 * child's LayoutElement. After a drag, Update waits for the scroll position to settle and
 * FindClosestPos picks the nearest child. TotalAnim then tweens the old and new widened cells'
 * widths, notifies a Lua function, recomputes positions for the new layout and tweens the content
 * onto the chosen child. MoveLeft, MoveRight and SetMaxId feed the same path, and m_start_anim
 * blocks drags and moves until the move tween completes.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Attach this script as a parent of some UI elements and it'll make the list auto-center to the closest child.
/// </summary>
public class CenterOnChild : UnityEngine.MonoBehaviour, IEventSystemHandler, IDragHandler, IEndDragHandler {
	/// <summary>
	/// Raised by FindClosestPos with the child chosen after a drag settles.
	/// </summary>
	public delegate void OnCenterHandler(GameObject centerChild);
	public event OnCenterHandler onCenter;

    [HideInInspector]
    public bool m_play_anim;

	private ScrollRect _scrollView;
	private Transform _container;

	private List<float> _childrenPos = new List<float>();
	public float centerSpeed = 9.0f;

	private float _targetPos;

    [HideInInspector]
    public int m_sign;
    private bool m_start_anim;

    private RectTransform m_scroll_rect;

    /// <summary>
    /// This is the largest per-frame change in normalized x that still counts as the scroll having
    /// settled after a drag.
    /// </summary>
    public float m_fix_value = 0.001f;
    private bool m_end_drag;

    private RectTransform m_content;

    public float m_max_width;
    public float m_min_width;
    private LayoutElement[] m_child_elements;

    private bool m_start_drag;

    public float m_anim_time = 0.2f;

    /// <summary>
    /// Holds the 1-based index of the widened child, and stays -1 until one is chosen.
    /// </summary>
    private int m_max_id = -1;
    private int m_last_max_id = -1;

    /// <summary>
    /// 点击时的速度
    /// </summary>
    public float m_speed = 0.51f;
    private bool m_press;
	/// <summary>
	/// 播放动画
	/// </summary>
	public void PlayAnim()
	{
        // Resets content x to 0 and lets Update ease it toward _targetPos, so the list slides in.
        // When _targetPos is 0 the content is only shown.
        m_content.gameObject.SetActive(true);
		if (_targetPos != 0)
		{
			Vector3 new_pos = m_content.anchoredPosition3D;
			new_pos.x = 0;
			m_content.anchoredPosition3D = new_pos;

			m_play_anim = true;
		}
    }

    private void OnEnable()
    {
    }
    public void InitData()
    {
        _scrollView = GetComponent<ScrollRect>();
        m_scroll_rect = GetComponent<RectTransform>();
        if (_scrollView == null)
        {
            Debug.LogError("CenterOnChild: No ScrollRect");
            return;
        }

        _container = _scrollView.content;

        m_content = _container.GetComponent<RectTransform>();

        // Slots are indexed like the children, so a 1-based id maps to slot id - 1. A missing
        // LayoutElement is only logged.
        m_child_elements = new LayoutElement[_container.childCount];
        for (int i = 0; i < _container.childCount; i++)
        {
            m_child_elements[i] = _container.GetChild(i).GetComponent<LayoutElement>();

            if (m_child_elements[i] == null)
            {
                Debug.LogError(i + "LayoutElement is null ");
            }
        }
    }

	private void CacheChildPos()
	{
        _childrenPos.Clear();
        HorizontalLayoutGroup group = _container.GetComponent<HorizontalLayoutGroup>();
        if (group == null)
        {
            Debug.LogError("CenterOnChild: No HorizontalLayoutGroup on the ScrollRect's content");
            return;
        }

        float iter_pos = 0;

        // Each entry is the content x that centers one child. With viewport 800, m_max_width 300,
        // m_min_width 100, left padding 20 and spacing 10, this branch yields 230, 20, -90: half
        // the viewport minus half the wide cell minus padding, then a half-wide plus half-narrow
        // step, then full narrow steps.
        if (m_max_id == 1)
        {
            iter_pos = (m_scroll_rect.rect.width / 2) - (m_max_width / 2) - group.padding.left;       
            _childrenPos.Add(iter_pos);

            iter_pos -= (m_max_width / 2 + m_min_width / 2 + group.spacing);
            _childrenPos.Add(iter_pos);

            for (int i = 3; i <= _container.childCount; i++)
            {
                iter_pos -= (m_min_width + group.spacing);
                _childrenPos.Add(iter_pos);
            }
        }
        else
        {
            iter_pos = (m_scroll_rect.rect.width / 2) - (m_min_width / 2) - group.padding.left;
            _childrenPos.Add(iter_pos);

            for (int i = 2; i <= _container.childCount; i++)
            {
                // The steps into and out of the widened child each span half a wide and half a
                // narrow cell. With m_max_id at -1, every step is a narrow one.
                if (i == m_max_id || i == m_max_id + 1)
                {
                    iter_pos -= (m_max_width / 2 + m_min_width / 2 + group.spacing);
                }
                else
                {
                    iter_pos -= (m_min_width + group.spacing);
                }

                _childrenPos.Add(iter_pos);
            }
        }

        for (int i = 0; i < _childrenPos.Count; i++)
        {
        }
    }

    void Update()
	{
        // Each frame closes centerSpeed * deltaTime of the remaining gap, about 0.14 at 9 and 60
        // fps, and the lerp stops within 0.01.
        if (m_play_anim)
        {       
            Vector3 current_pos = _container.localPosition;
            current_pos.x = Mathf.Lerp(_container.localPosition.x, _targetPos, centerSpeed * Time.deltaTime);

            _container.localPosition = current_pos;

            if (Mathf.Abs(_container.localPosition.x - _targetPos) < 0.01f)
            {
                m_play_anim = false;
            }
        }

        if(m_press)
        {
            Vector2 temp = _scrollView.normalizedPosition;
            temp.x += m_speed * Time.deltaTime;
            _scrollView.normalizedPosition = temp;
        }
        if (m_end_drag)
        {
            if (!m_start_anim)
            {
                // Settled means normalized x moved less than m_fix_value since last frame. Inertia
                // is then turned off so the snap tween alone moves the content, and MoveAnim turns
                // it back on.
                if (Mathf.Abs(_scrollView.normalizedPosition.x - temp_value) < m_fix_value)
                {
                    m_start_drag = false;

                    _scrollView.inertia = false;

                    temp_value = -1;

                    m_end_drag = false;

                    // The return value is unused; the call updates m_max_id and m_last_max_id and
                    // raises onCenter.
                    FindClosestPos(_container.localPosition.x);
                    
                    TotalAnim();
                }
            }

            temp_value = _scrollView.normalizedPosition.x;
        }
    }

    private float temp_value = -1;

    private void TotalAnim()
    {
        if (!m_start_anim)
        {
            // Changing the widened child animates widths, while keeping the same child only
            // re-centers.
            if (m_max_id != m_last_max_id)
            {
                m_start_anim = true;

                // Ids are 1-based, and an out-of-range previous id, such as -1 before any choice,
                // is skipped without logging.
                if (m_last_max_id - 1 >= 0 && m_last_max_id - 1 <m_child_elements.Length)
                {
                    LayoutElement last_element = m_child_elements[m_last_max_id - 1];
                    LeanTween.value(gameObject, delegate (float value)
                    {
                        last_element.preferredWidth = value;
                    }, m_max_width, m_min_width, m_anim_time).setOnComplete(delegate () 
                    {
                    });
                }
               

                if (m_max_id - 1 >= 0 && m_max_id - 1 < m_child_elements.Length)
                {
                    LayoutElement this_element = m_child_elements[m_max_id - 1];
                    LeanTween.value(gameObject, delegate (float value)
                    {
                        this_element.preferredWidth = value;
                    }, m_min_width, m_max_width, m_anim_time).setOnComplete(delegate ()
                    {
                       
                    });
                }
                else
                {
                    Debug.LogError("maxid wrong value" + m_max_id);
                }
                LuaState lua = LuaClient.GetMainState();

                // Calls the Lua global change_level_width with the previous id, new id and tween
                // time when it is defined, then disposes the handle.
                LuaFunction func = lua.GetFunction("change_level_width", true);
                if (func != null)
                {
                    func.BeginPCall();
                    func.Push(m_last_max_id);
                    func.Push(m_max_id);
                    func.Push(m_anim_time);
                    func.PCall();
                    func.EndPCall();
                    func.Dispose();
                    func = null;
                }
              
                // Positions depend on m_max_id rather than on current widths, so they describe the
                // layout the width tweens end in.
                CacheChildPos();

                MoveAnim();
            }
            else
            {           
                MoveAnim();
            }
        }
    }

    private void MoveAnim()
    {   
        _targetPos =_childrenPos[m_max_id - 1];

        float current_pos = _container.localPosition.x;

        LeanTween.value(gameObject,delegate(float value) 
        {
            Vector3 posNew = _container.localPosition;
            posNew.x = value;
            _container.localPosition = posNew;
        }, current_pos, _targetPos, m_anim_time).setOnComplete(delegate () 
        {
            // Completion reopens drags and moves, restores inertia and refreshes the layout.
            m_start_anim = false;

            _scrollView.inertia = true;

            Canvas.ForceUpdateCanvases();
        });
    }
  

    public void SetMaxId(int maxid)
    {
        // Calls are ignored mid-drag or mid-animation. Clearing m_play_anim afterwards keeps the
        // Update lerp from fighting the tween.
        if (m_start_drag || m_start_anim){
            return;
        }

        m_last_max_id = m_max_id;
        m_max_id = maxid;
        TotalAnim();

        m_play_anim = false;
    }

    public void MoveRight()
    {
        if (m_start_anim)
        {
            return;
        }

        // This check keeps the new id at most the child count.
        if (m_max_id >= 1 && m_max_id < m_child_elements.Length)
        {
            m_last_max_id = m_max_id;
            m_max_id += 1;

            TotalAnim();
        }
    }

    public void MoveLeft()
    {
        if (m_start_anim)
        {
            return;
        }

        if (m_max_id > 1)
        {
            m_last_max_id = m_max_id;
            m_max_id -= 1;

            TotalAnim();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_start_anim)
        {
            return;
        }

        m_end_drag = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_start_anim)
        {
            return;
        }

        // Setting this blocks SetMaxId until the drag has settled and snapped.
        m_start_drag = true;
    }
    /// <summary>
    /// 主要的方法：计算出 下一个中心位置
    /// </summary>
    private float FindClosestPos(float currentPos)
	{
		int closest = 0;
		float closestPos = 0;
		float distance = Mathf.Infinity;

		// The scan stops at the first position farther away than the best so far, which relies on
		// positions decreasing. For 230, 20, -90, -200 and current -50, the distances are 280, 70,
		// 40, 150, so index 2 wins and m_max_id becomes 3. With no cached positions the first
		// child is chosen.
		for (int i = 0; i < _childrenPos.Count; i++)
		{
			float childPos = _childrenPos[i];
			float distanceToCenter = Mathf.Abs(childPos - currentPos);
            if (distanceToCenter < distance)
			{
				distance = distanceToCenter;
				closestPos = childPos;
				closest = i;
			}
			else
			{
				break;
			}
		}
		//触发回调函数
		GameObject centerChild = _container.GetChild(closest).gameObject;
		if (onCenter != null)
		{
			onCenter.Invoke(centerChild);
		}
        m_last_max_id = m_max_id;
        m_max_id = closest + 1;

        return closestPos;      
	}
}
