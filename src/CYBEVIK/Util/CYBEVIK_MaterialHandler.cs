/*
 * Switches the materials shown on the MeshRenderers under a GameObject between their original set
 * and replacement sets, each held as a CYBEVIK_MaterialView. createOrgView gathers the renderers
 * and records their shared materials once. createView wraps a single replacement material.
 * showView writes a view's materials onto the renderers and remembers that view as current, which
 * lets showOrgView skip a restore when the original is already shown.
 */
using UnityEngine;

namespace CYBEVIK.Util
	{
	/// <summary>
	/// 材质显示管理器.用于控制一个物体的显示材质
	/// </summary>
	public class CYBEVIK_MaterialHandler
		{
        /// <summary>
        /// 所有存在的网格渲染器
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("所有存在的网格渲染器")]
        public MeshRenderer[] m_viewRenders;
        /// <summary>
        /// 原始的材质显示
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("原始的材质显示")]
        private CYBEVIK_MaterialView m_orgView;
        /// <summary>
        /// 当前的材质显示
        /// </summary>
        [System.NonSerialized]
        [UnityEngine.Tooltip("当前的材质显示")]
        private CYBEVIK_MaterialView m_currentView;

        //================================================================================
        //业务函数
        //================================================================================
        /// <summary>
        /// 创建一个原始材质显示
        /// </summary>
        /// <param name="gameObject"></param>
        /// <returns></returns>
        public CYBEVIK_MaterialView createOrgView(GameObject gameObject)
			{
            if (m_viewRenders == null)
				{
                // Renderers are gathered on the first call only; later calls with another
                // GameObject reuse this array.
                m_viewRenders = gameObject.GetComponentsInChildren<MeshRenderer>();
				}
            if (m_orgView == null)
				{
                // The original view is built once, so it keeps the materials the renderers had at
                // that first call.
                m_orgView = new CYBEVIK_MaterialView(this);
                m_orgView.init(m_viewRenders);
				}
            return m_orgView;
            }
        /// <summary>
        /// 创建一个使用替换材质球的显示
        /// </summary>
        /// <param name="replaceMaterial"></param>
        public CYBEVIK_MaterialView createView(Material replaceMaterial)
            {
            // The view reads m_viewRenders as gathered by createOrgView. A null replaceMaterial
            // makes it copy the renderers' current shared materials instead.
            CYBEVIK_MaterialView newView = new CYBEVIK_MaterialView(this);
            newView.init(m_viewRenders, replaceMaterial);
            return newView;
            }
        /// <summary>
        /// 为当前对象设置指定的材质球
        /// </summary>
        /// <param name="viewMaterials"></param>
        protected void showMaterial(Material[] viewMaterials)
            {
            //主模型部分进行替换
            if (viewMaterials == null)
                {
                return;
                }
            if (m_viewRenders != null)
                {
                for (int i = 0; i < m_viewRenders.Length; i++)
                    {
                    // Materials are assigned by index modulo the array length. An original view
                    // has one entry per renderer; a replacement view has one entry that every
                    // renderer receives, e.g. 3 renderers and 1 material all get index 0.
                    m_viewRenders[i].material = viewMaterials[i % viewMaterials.Length];
                    }
                }
            }
        /// <summary>
        /// 为当前对象显示指定的材质球组
        /// </summary>
        /// <param name="view"></param>
        public void showView(CYBEVIK_MaterialView view)
			{
            if (view == null)
                {
                return;
                }
            m_currentView = view;
            showMaterial(m_currentView.Materials);
			}
        /// <summary>
        /// 为当前对象显示原始材质球组
        /// </summary>
        public void showOrgView()
			{
            // Skipped when no original view exists yet or when it is already the current view.
            if (m_orgView != null && m_currentView != m_orgView)
                {
                showView(m_orgView);
                }
			}
		}
	}
