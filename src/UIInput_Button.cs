/*
 * On-screen button that reports pressed and released states for a named virtual button to
 * CrossPlatformInputManager and shows a different sprite while held.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CYBEVIK.CrossPlatformInput;

[System.Serializable]
public class UIInput_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField]
    [Tooltip("输入按钮名称")]
    protected string m_buttonName = "Restart";      //按钮名称

    [Tooltip("按下时的sprite")]
    [SerializeField]
    protected Sprite m_downSprite;

    [NonSerialized]
    [Tooltip("弹起时的sprite")]
    protected Sprite m_upSprite;

    [NonSerialized]
    [Tooltip("图片组件")]
    protected Image m_image;

    public void Start()
    {
        //找组建
        m_image = GetComponentInChildren<Image>();

        // Requires an Image on this object or a child; its starting sprite is restored on release.
        m_upSprite = m_image.sprite;

    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        {
            //按键按下
            CrossPlatformInputManager.SetButtonPressed(m_buttonName, true);
        }

        //替换sprite
        if (m_downSprite != null)
        {
            m_image.sprite = m_downSprite;
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        //按键弹起
        {
            CrossPlatformInputManager.SetButtonPressed(m_buttonName, false);
        }

        //替换sprite
        if (m_upSprite != null)
        {
            m_image.sprite = m_upSprite;
        }

    }

    /// <summary>
    /// Empty, so dragging off keeps the button pressed until pointer up, which the event system
    /// sends to the object that received the press.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
