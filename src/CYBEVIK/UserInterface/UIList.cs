/*
 * Builds a vertical list of rows from a template row. SetData clones m_firstRow downward by
 * m_rowSpan until there is one row per data item, then hands each item to its row through
 * OnSetData. SelectedID keeps at most one row selected by calling OnUnselected and OnSelected on
 * the rows. OnInitContacts caches the template's RectTransform, and SetData does nothing until it
 * has.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    public class UIList<ItemT, DataT> : CYBEVIK_BehaviourBase where ItemT:UIItem<DataT> where DataT:UIItemData
    {
        /// <summary>
        /// The first row, but also as the template of list.
        /// </summary>
        [Tooltip("第一行，也是整个列表模板")]
        [SerializeField]
        protected ItemT m_firstRow;

        /// <summary>
        /// A list of all rows.
        /// </summary>
        [Tooltip("所有行")]
        [System.NonSerialized]
        protected ItemT[] m_rows;

        /// <summary>
        /// The span between two rows.
        /// </summary>
        [Tooltip("行间隔")]
        [SerializeField]
        public float m_rowSpan;

        /// <summary>
        /// The rect transform of first row.
        /// </summary>
        [Tooltip("第一行变换对象")]
        [System.NonSerialized]
        protected RectTransform m_firstRowTrans;

        /// <summary>
        /// -1 means nothing is selected yet, and the setter handles that case by resetting every
        /// row.
        /// </summary>
        [Tooltip("当前选中的条目ID")]
        [System.NonSerialized]
        public int m_selectedID = -1;

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            if (m_firstRow != null)
            {
                m_firstRowTrans = m_firstRow.GetComponent<RectTransform>();
            }
            yield return null;
        }

        protected override void OnUpdate()
        {
        
        }

        public virtual void SetData(DataT[] datas)
        {
            if (datas == null || datas.Length <= 0 || m_firstRowTrans == null)
            {
                return;
            }

            // The row array only grows: existing rows are copied over and kept, never destroyed.
            if (m_rows == null)
            {
                m_rows = new ItemT[datas.Length];
            }
            else if (m_rows.Length < datas.Length)
            {
                ItemT[] rowsOld = m_rows;
                m_rows = new ItemT[datas.Length];
                rowsOld.CopyTo(m_rows, 0);
            }
            // Slot 0 holds the template itself, so only rows 1 onward are cloned.
            if (m_rows[0] == null)
            {
                m_rows[0] = m_firstRow;
            }

            Transform parent = m_firstRowTrans.parent;
            Vector2 posAnchor = m_firstRowTrans.anchoredPosition;
            Rect rectFirstRow = m_firstRowTrans.rect;
            Quaternion quaternion = m_firstRowTrans.localRotation;
            // Clones go under the template's parent at i times m_rowSpan below its anchored
            // position (span 40 puts row 3 at 120 below row 0), with the template's size and
            // rotation and a unit scale.
            for (int i = 1; i < m_rows.Length; ++i)
            {
                if (m_rows[i] != null)
                {
                    continue;
                }
                GameObject go = Object.Instantiate(m_firstRow.gameObject);
                RectTransform rectT = go.transform as RectTransform;
                rectT.SetParent(parent);
                Vector2 newPosAnchor = posAnchor;;
                newPosAnchor.y -= i * m_rowSpan;
                rectT.anchoredPosition = newPosAnchor;
                rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectFirstRow.width);
                rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectFirstRow.height);

                rectT.localScale = Math.CYBEVIK_TransformUtil.Vector3_one;
                rectT.localRotation = quaternion;

                m_rows[i] = go.GetComponent<ItemT>();
            }

            // When an earlier call made more rows than this one has items, the extra rows keep
            // their old data and are left as they are.
            for (int i = 0; i < m_rows.Length && i < datas.Length; ++i)
            {
                m_rows[i].OnSetData(datas[i]);
            }
        }

        public int SelectedID
        {
            set
            {
                int newSetID = value;
                // Setting the current ID, or one outside the existing rows, is ignored, so nothing
                // can be selected before SetData has created rows.
                if (newSetID == m_selectedID || m_rows == null || m_rows.Length <= 0 || newSetID < 0 || newSetID >= m_rows.Length)
                {
                    return;
                }

                // On the first selection every row gets OnUnselected, since the index check never
                // matches -1; after that only the previously selected row does.
                if (m_selectedID < 0)
                {
                    for (int i = 0; i < m_rows.Length; ++i)
                    {
                        if (i != m_selectedID)
                        {
                            m_rows[i].OnUnselected();
                        }
                    }
                }
                else if (m_selectedID >= 0 && m_selectedID < m_rows.Length)
                {
                    m_rows[m_selectedID].OnUnselected();
                }

                m_selectedID = newSetID;
                m_rows[m_selectedID].OnSelected();
            }
            get
            {
                return m_selectedID;
            }
        }
    }
}
