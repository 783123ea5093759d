/*
 * On-screen button that drives one direction of a named virtual axis and swaps its image while
 * held. Buttons with the same axis name share a single AxisValue through a static dictionary, so a
 * positive and a negative button combine into one value. Each pointer down, up or exit updates
 * that shared value and then pushes its current value to CrossPlatformInputManager.SetAxis. Start
 * must have run first so the shared value exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CYBEVIK.CrossPlatformInput;

[System.Serializable]
public class UIInput_Axis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public enum SignType
    {
        Positive,
        Negative
    }

    [SerializeField]
    [Tooltip("符号类型")]
    SignType m_signType;

    [SerializeField]
    [Tooltip("输入轴名称")]
    string m_axisName = "Horizontal";

    [SerializeField]
    [Tooltip("按钮图片")]
    Image m_buttonImage;

    [SerializeField]
    [Tooltip("按下时的sprite")]
    Sprite m_downSprite;

    [NonSerialized]
    [Tooltip("弹起时的sprite")]
    Sprite m_upSprite;

    [NonSerialized]
    [Tooltip("虚拟轴数值")]
    AxisValue m_axisValue;

    /// <summary>
    /// Remembers each direction separately so releasing one falls back to the other: press positive
    /// (1), press negative (-1), release negative gives 1 again.
    /// </summary>
    public class AxisValue
    {
        public float increaseValue;     //增加时所需要的值
        public float decreaseValue;     //减少时需要的值
        public float currentValue;      //当前的值

        /// <summary>
        /// 激活增加值
        /// </summary>
        public void avtivePositive()
        {
            increaseValue = 1;
            currentValue = increaseValue;
        }

        /// <summary>
        /// 激活减少值
        /// </summary>
        public void avtiveNegative()
        {
            decreaseValue = -1;
            currentValue = decreaseValue;
        }

        /// <summary>
        /// 取消激活增加值
        /// </summary>
        public void deavtivePositive()
        {
            increaseValue = 0;

            currentValue = decreaseValue; 
        }

        /// <summary>
        /// 取消激活减少值
        /// </summary>
        public void deavtiveNegative()
        {
            decreaseValue = 0;

            currentValue = increaseValue;
        }
    }

    /// <summary>
    /// Static, so entries outlive any single instance and are shared by all instances keyed on axis
    /// name.
    /// </summary>
    static Dictionary<string, AxisValue> m_AxisValues = new Dictionary<string, AxisValue>();

    public void Start()
    {
        if (m_buttonImage != null)
        {
            // The sprite present at start is the one restored on release.
            m_upSprite = m_buttonImage.sprite;
        }

        if (m_axisValue == null)
        {
            // Reuses an entry created by another button on the same axis; the first button to
            // start creates it.
            m_AxisValues.TryGetValue(m_axisName, out m_axisValue);
            if (m_axisValue == null)
            {
                m_axisValue = new AxisValue();
                m_AxisValues.Add(m_axisName, m_axisValue);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        {
            // The most recent press wins when both directions are held.
            switch (m_signType)
            {
                case SignType.Positive:
                    m_axisValue.avtivePositive();
                    break;

                case SignType.Negative:
                    m_axisValue.avtiveNegative();
                    break;
            }             
        }

        if (m_buttonImage != null)
        {
            m_buttonImage.sprite = m_downSprite;
        }

        updateValue();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        {
            switch (m_signType)
            {
                case SignType.Positive:
                    m_axisValue.deavtivePositive();
                    break;

                case SignType.Negative:
                    m_axisValue.deavtiveNegative();
                    break;
            }
        }

        if (m_buttonImage != null)
        {
            m_buttonImage.sprite = m_upSprite;
        }

        updateValue();
    }

    /// <summary>
    /// Leaving the button counts as a release; a later pointer up repeats the same reset, which has
    /// no further effect.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        {
            switch (m_signType)
            {
                case SignType.Positive:
                    m_axisValue.deavtivePositive();
                    break;

                case SignType.Negative:
                    m_axisValue.deavtiveNegative();
                    break;

            }
        }

        if (m_buttonImage != null)
        {
            m_buttonImage.sprite = m_upSprite;
        }

        updateValue();
    }

    private void updateValue()
    {
        CrossPlatformInputManager.SetAxis(m_axisName, m_axisValue.currentValue);    //值是其他脚本取值时的返回值
    }

}
