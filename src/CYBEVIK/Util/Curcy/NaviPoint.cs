/*
 * Marks a point on a navigation segment by its fraction along the segment and its place across the
 * section, and carries an AI target speed. In the editor, updatePos snaps the transform onto the
 * parent NaviSegement through Interpolate. It does nothing in play mode or when there is no such
 * parent.
 */
using CYBEVIK;
using CYBEVIK.Struct.Base;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;
using FluffyUnderware.DevTools;

using System;

#region
using UnityEngine;
#endregion
namespace CYBEVIK.Util.Curcy
{
    [ExecuteInEditMode]
    [Serializable]
    public class NaviPoint : MonoBehaviour
    {
        protected Transform m_transform;

        [SerializeField, Range(0, 1)][Tooltip("长度位置,位于所在路径段落的位置，以百分比值度量")]
        public float m_PathF;

        [SerializeField, Range(-0.5f, 0.5f)][Tooltip("截面位置，当前点在横截面上的定位，以百分比值度量")]
        public float m_CrossF;

        [Range(0, 300)][Tooltip("目标速度，AI在此点时的目标速度，单位千米/小时")]
        [SerializeField]
        public float m_TargetSpeed = 300;


        protected void Start()
        {
            // Caches the transform for updatePos; with ExecuteInEditMode, Start also runs in the
            // editor.
            m_transform = transform;
        }
        // Update is called once per frame
        protected void Update()
        {
        }


        void updatePos()
        {
            if (Application.isPlaying)
            {
                return;
            }
            NaviSegement seg = m_transform.GetComponentInParent<NaviSegement>();
            if(seg == null)
            {
                return;
            }
            Vector3 pos = m_transform.localPosition;
            Vector3 dir = m_transform.forward;
            Vector3 up = m_transform.up;
            // The current local position and axes go in by ref and are written back with whatever
            // Interpolate leaves in them.
            seg.Interpolate(m_PathF, m_CrossF, ref pos, ref dir, ref up);

            m_transform.localPosition = pos;
            m_transform.forward = dir;
            m_transform.up = up;
        }
    }


}
