/*
 * Main menu component, reached through a static instance that is looked up on first access. Its
 * init passes SharedMasters and LoadMaster with AllInited to AddWaitingInit. LoadGarage loads the
 * vehicle display, environment and UI resources under this transform. loadMenuContent clones
 * root-level page objects into the menu and returns the clone's component.
 */
using System;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using System.Collections.Generic;
using CYBEVIK.Struct;
using System.Collections;
using UnityEngine;
using Pro.Drive;
using Pro.Masters;

namespace Pro.UI
{
    /// <summary>
    /// 界面菜单主要UI
    /// </summary>
    public class Menu : CYBEVIK_BehaviourBase
    {
        public static Menu M_Inst;
        /// <summary>
        /// 单件实例
        /// </summary>
        public static Menu Inst
        {
            get
            {
                // A null result is not cached, so the lookup repeats on the next access.
                if (M_Inst == null)
                    M_Inst = CYBEVIK.Struct.Base.CYBEVIK_NodeUtil.MatchComponent<Menu>(Def.STR_Menu);
                return M_Inst;
            }
        }
        /// <summary>
        /// 网络读取进度
        /// </summary>
        [NonSerialized]
        [Header("所有菜单内容")]
        [Tooltip("网络读取进度")]
        public static int M_netProcess = 0;
        /// <summary>
        /// 主行为管理
        /// </summary>
        protected override IEnumerator OnInitSelf()
        {
            // MoveNext runs the base coroutine only up to its first yield.
            base.OnInitSelf().MoveNext();

            AddWaitingInit(SharedMasters.Inst, CYBEVIK_InitState.AllInited);
            AddWaitingInit(LoadMaster.Inst, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        /// <summary>
        /// 联系管理
        /// </summary>
        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            yield return null;
        }
        /// <summary>
        /// 加载车库
        /// </summary>
        public void LoadGarage()
        {
            // 车
            CYBEVIK_Resource.LoadGameObject("menu/VehicleShow", m_transform);
            // 环境
            CYBEVIK_Resource.LoadGameObject("menu/Enviroment", m_transform);
            // 界面
            CYBEVIK_Resource.LoadGameObject("menu/UI", m_transform);
        }

        /// <summary>
        /// 工作处理
        /// </summary>
        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// 加载菜单内容
        /// </summary>
        protected T loadMenuContent<T>(T page,bool setActive) where T: Component
        {
            // Only a non-null page with no parent, such as a prefab reference, is cloned; a null
            // page or one already in the hierarchy is returned unchanged. The clone is placed
            // under this transform at the local origin, and its own component of type T is
            // returned.
            if (page!=null && page.transform.parent==null)
            {
                GameObject page_obj = GameObject.Instantiate(page.gameObject);
                Transform trans = page_obj.transform;
                trans.SetParent(m_transform);
                trans.localPosition = Vector3.zero;
                page = page_obj.GetComponent<T>();
                page_obj.SetActive(setActive);
            }
            return page;
        }
        /// <summary>
        /// 加载菜单内容
        /// </summary>
        protected T loadMenuContent<T>(T page) where T : Component
        {
            // This overload leaves the clone inactive.
            return loadMenuContent(page, false);
        }
    }

    

}
