/*
 * Shows one rank row. OnSetData writes the rank, portrait and medal numbers into PicNumber images
 * and the nickname and time strings into Text. OnChangeSelect switches each element between its
 * inspector-set selected and unselected colour or scale. The two paths are independent, so the
 * data can change without touching the selection look.
 */
using CYBEVIK.Math;
using CYBEVIK.UserInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Pro.UI
{
    public class RankListItem : UIItem<RankListItemData>
    {
        [Tooltip("背景图片")]
        [SerializeField]
        public Image m_bg;
        /// <summary>
        /// A Color left unset in the inspector has all components zero and is fully transparent.
        /// </summary>
        [Tooltip("背景图片已选中时颜色")]
        [SerializeField]
        public Color m_bgColor_sel;
        [Tooltip("背景图片未选中时颜色")]
        [SerializeField]
        public Color m_bgColor_unsel;
        /// <summary>
        /// A single float scales all three axes of CYBEVIK_TransformUtil.Vector3_one; left at its
        /// default of 0, the element shrinks to nothing whenever this state applies.
        /// </summary>
        [Tooltip("背景图片已选中时缩放")]
        [SerializeField]
        public float m_bgScale_sel;
        [Tooltip("背景图片未选中时缩放")]
        [SerializeField]
        public float m_bgScale_unsel;

        [Tooltip("名次数字图片")]
        [SerializeField]
        public PicNumber m_rankID;
        [Tooltip("名次数字已选中时缩放")]
        [SerializeField]
        public float m_rankIDScale_sel;
        [Tooltip("名次数字未选中时缩放")]
        [SerializeField]
        public float m_rankIDScale_unsel;

        [Tooltip("头像图片")]
        [SerializeField]
        public PicNumber m_portrait;
        [Tooltip("头像图片已选中时缩放")]
        [SerializeField]
        public float m_portraitScale_sel;
        [Tooltip("头像图片未选中时缩放")]
        [SerializeField]
        public float m_portraitScale_unsel;

        [Tooltip("昵称文字")]
        [SerializeField]
        public Text m_nickName;
        [Tooltip("昵称文字已选中时颜色")]
        [SerializeField]
        public Color m_nickNameColor_sel;
        [Tooltip("昵称文字未选中时颜色")]
        [SerializeField]
        public Color m_nickNameColor_unsel;

        [Tooltip("奖牌图片")]
        [SerializeField]
        public PicNumber m_medal;
        [Tooltip("奖牌图片已选中时缩放")]
        [SerializeField]
        public float m_medalScale_sel;
        [Tooltip("奖牌图片未选中时缩放")]
        [SerializeField]
        public float m_medalScale_unsel;

        [Tooltip("时间文字")]
        [SerializeField]
        public Text m_time;
        [Tooltip("时间文字已选中时颜色")]
        [SerializeField]
        public Color m_timeColor_sel;
        [Tooltip("时间文字未选中时颜色")]
        [SerializeField]
        public Color m_timeColor_unsel;

        //-----重写父类多态函数-----
        public override void OnSetData(RankListItemData data)
        {
            // Rank, portrait and medal are ints handed to setNumber; the two strings replace the
            // Text content unchanged.
            m_rankID.setNumber(data.m_rankID);
            m_portrait.setNumber(data.m_portraitID);
            m_nickName.text = data.m_nickName;
            m_medal.setNumber(data.m_medalID);
            m_time.text = data.m_raceTime;
        }

        /// <summary>
        /// Sets every styled element on each call, so repeating the same state is harmless; the
        /// number images get scale only, the texts get colour only, and the background gets both.
        /// </summary>
        protected override void OnChangeSelect(bool selected)
        {
            m_bg.color = selected ? m_bgColor_sel : m_bgColor_unsel;
            m_bg.transform.localScale = CYBEVIK_TransformUtil.Vector3_one * (selected ? m_bgScale_sel : m_bgScale_unsel);
            m_rankID.transform.localScale = CYBEVIK_TransformUtil.Vector3_one * (selected ? m_rankIDScale_sel : m_rankIDScale_unsel);
            m_portrait.transform.localScale = CYBEVIK_TransformUtil.Vector3_one * (selected ? m_portraitScale_sel : m_portraitScale_unsel);
            m_nickName.color = selected ? m_nickNameColor_sel : m_nickNameColor_unsel;
            m_medal.transform.localScale = CYBEVIK_TransformUtil.Vector3_one * (selected ? m_medalScale_sel : m_medalScale_unsel);
            m_time.color = selected ? m_timeColor_sel : m_timeColor_unsel;
        }
    }
}
