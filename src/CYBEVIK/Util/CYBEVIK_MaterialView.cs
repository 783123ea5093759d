/*
 * Holds one set of materials for the renderers of a CYBEVIK_MaterialHandler and lets callers show,
 * hide or tune that set. init fills the set either from the renderers' shared materials or from a
 * single replacement. show and hide go through the handler, so every switch passes through its
 * current-view tracking.
 */
using System;
using UnityEngine;

namespace CYBEVIK.Util
	{
	/// <summary>
	/// 一套完整的材质球显示方案
	/// </summary>
	public class CYBEVIK_MaterialView
		{
        /// <summary>
        /// 材质显示管理器
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("材质显示管理器")]
        protected CYBEVIK_MaterialHandler m_materialHandler;
        /// <summary>
        /// 所有材质
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("所有材质")]
        protected Material[] m_viewMaterials;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="handler"></param>
        public CYBEVIK_MaterialView(CYBEVIK_MaterialHandler handler)
			{
            m_materialHandler = handler;
			}
		
		//================================================================================
		//业务函数
		//================================================================================
        public void init(MeshRenderer[] viewRenders, Material replaceMaterial = null)
			{
            //如果替换材质为null，使用原始材质，否则使用替换材质
            if (replaceMaterial == null)
                {
                m_viewMaterials = new Material[viewRenders.Length];
                for (int i = 0; i < viewRenders.Length; i++)
                    {
                    // Indices follow the renderer array, and the handler's modulo assignment
                    // depends on that to give each renderer back its own material.
                    m_viewMaterials[i] = viewRenders[i].sharedMaterial;
                    }
                }
            else
                {
                // A single entry, which the handler spreads across all renderers.
                m_viewMaterials = new Material[1];
                m_viewMaterials[0] = replaceMaterial;
                }
			}
        public void show()
            {
            if (m_materialHandler != null)
                {
                m_materialHandler.showView(this);
                }
            }
        public void hide()
            {
            if (m_materialHandler != null)
                {
                // Restores the original view whichever view is current, not only when this one is
                // shown.
                m_materialHandler.showOrgView();
                }
            }
        public void setFloat(int paramID, float value)
            {
            for (int i = 0; i < m_viewMaterials.Length; i++)
                {
                // Sets the property on every material in this view, which requires init to have
                // filled m_viewMaterials.
                m_viewMaterials[i].SetFloat(paramID, value);
                }
            }
        public Material[] Materials
            {
            get
                {
                return m_viewMaterials;
                }
            }
		}
	}
