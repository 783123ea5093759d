/*
 * Pools effect objects by EffectType under two child nodes created at init. Active effects sit
 * under UsingEffects, and stored ones sit under StoredEffects, which is kept inactive. getEffect
 * reuses a stored instance if one exists and otherwise loads a prefab for the type. It tags the
 * object's SoloEffect with that type so Store can file it back into the matching list.
 * PreCacheUnits builds one instance for each type its loop covers and stores it at once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using CYBEVIK.Util.Debuger;
using Pro.Effects;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;

namespace Pro.Masters
{
    public class EffectsMaster : CYBEVIK_BehaviourBase
    {
        #region Singletone
        public static EffectsMaster M_Inst;
        public static EffectsMaster Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<EffectsMaster>(Def.STR_Masters + "/" + Def.STR_EffectsMaster);
                }
                return M_Inst;
            }
        }
        #endregion

        protected override IEnumerator OnInitSelf()
        {
            // Advances only the base coroutine's first step. Both parent nodes are created here,
            // before Store or Reuse can use them.
            base.OnInitSelf().MoveNext();
            m_UsingEffects = CYBEVIK.Struct.Base.CYBEVIK_NodeUtil.Create("UsingEffects",m_transform );
            m_StoredEffects = CYBEVIK.Struct.Base.CYBEVIK_NodeUtil.Create("StoredEffects",m_transform );
            // Deactivating the storage parent hides every child under it, on top of the per-item
            // deactivation in Store.
            m_StoredEffects.gameObject.SetActive(false);

            AddWaitingInit_Self(RacingMasters.Inst);
            yield return null;
        }

        protected override void OnUpdate()
        {
            //nothing
        }

        [NonSerialized]
        [Tooltip("所有正在使用的特效的父节点")]
        public Transform m_UsingEffects;

        [NonSerialized]
        [Tooltip("所有回收存储的特效的父节点")]
        public Transform m_StoredEffects;

        /// <summary>
        /// Per-type lists of idle effects. A list is created on the first Store for its type and
        /// stays in place when emptied.
        /// </summary>
        [NonSerialized]
        [Tooltip("所有回收存储的特效的存储表")]
        private Dictionary<EffectType, List<SoloEffect>> m_StoredEffectsTable = new Dictionary<EffectType, List<SoloEffect>>();

        #region Function
        /// <summary>
        /// Appends the item to its type's list, reparents it and deactivates it; storing the same
        /// item twice adds it twice.
        /// </summary>
        public void Store(SoloEffect item)
        {
            List<SoloEffect> storedItems = null;
            m_StoredEffectsTable.TryGetValue(item.m_ItemType, out storedItems);
            if (storedItems == null)
            {
                storedItems = new List<SoloEffect>();
                m_StoredEffectsTable.Add(item.m_ItemType, storedItems);
            }
            storedItems.Add(item);
            item.transform.parent = m_StoredEffects;
            item.gameObject.SetActive(false);
        }

        /// <summary>
        /// Takes the oldest stored item of the type (index 0), moves it under m_UsingEffects and
        /// reactivates it. Returns null when none is stored.
        /// </summary>
        public GameObject Reuse(EffectType effectType)
        {
            GameObject go = null;
            List<SoloEffect> storedItems = null;
            m_StoredEffectsTable.TryGetValue(effectType, out storedItems);
            if (storedItems != null && storedItems.Count > 0)
            {
                SoloEffect se = storedItems[0];
                storedItems.RemoveAt(0);
                go = se.gameObject;
                go.transform.parent = m_UsingEffects;
                go.SetActive(true);
            }
            return go;
        }


        public GameObject getEffect(EffectType effectType)
        {
            GameObject go = Reuse(effectType);
            string assetName = null;
             if (go == null)
            {
                // Only Explosion maps to an asset, so any other type with nothing stored returns
                // null.
                switch (effectType)
                {
                    case EffectType.Explosion:
                        assetName = "Explosion_Mass";
                        break;
                    default:
                        go = null;
                        break;
                }
                if (assetName != null)
                {
                    go = CYBEVIK.Asset.CYBEVIK_Resource.LoadGameObject("effects/" + assetName, m_UsingEffects);
                }
            }

            if (go != null)
            {
                Transform tt = go.transform;
                // The type is written onto the SoloEffect found on the object or its children, so
                // Store later files it under the right key.
                SoloEffect re = tt.GetComponentInChildren<SoloEffect>();
                re.m_ItemType = effectType;
            }
            return go;
        }

        public void PreCacheUnits()
        {
            // The loop bounds cover only Explosion, so exactly one instance is made and stored.
            for (EffectType effectType = EffectType.Explosion; effectType <= EffectType.Explosion; effectType++)
            {
                GameObject go = getEffect(effectType);

                SoloEffect explosion = go.GetComponent<SoloEffect>();

                Store(explosion);
            }
        }
        #endregion
    }
}
