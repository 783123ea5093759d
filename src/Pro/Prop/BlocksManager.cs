/*
 * Keeps one block instance for each PropCollider below this transform, subscribes each block to
 * its collider's contact event, and updates all blocks from its own update. Setup only runs in
 * play mode. Subclasses choose the block type through getNewBlackInst. The fly and hide times set
 * here are copied into each block when it is initialised.
 */
namespace Pro.Prop
{
    using CYBEVIK.Struct.Base;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Collections;
    using CYBEVIK.App;

    /// <summary>
    /// 道具管理器
    /// </summary>
    [ExecuteInEditMode]
    public abstract class BlocksManager : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 飞离时间
        /// </summary>
        [SerializeField][Tooltip("飞离时间")] public float m_flyTime = 3f;

        /// <summary>
        /// 重置时间
        /// </summary>
        [SerializeField][Tooltip("重置时间")] public float m_hideTime = 10f;

        protected List<BlockBase> m_blocksList;
     
        protected abstract BlockBase getNewBlackInst();
        protected override IEnumerator OnInitContacts()
        {
            if (!Application.isPlaying)
            {
                yield break;
            }

            // Only the first step of the base setup runs, and it runs right away instead of being
            // yielded.
            base.OnInitContacts().MoveNext();
            this.m_blocksList = new List<BlockBase>();
            PropCollider[] pcs = this.m_transform.GetComponentsInChildren<PropCollider>();
            foreach (PropCollider pc in pcs)
            {
                BlockBase bi = this.getNewBlackInst();
                this.m_blocksList.Add(bi);
                bi.OnInit(pc.transform, this);
                pc.OnCollided += bi.OnCollided;
            }
            yield return null;
        }

        protected override void OnUpdate()
        {
            // The list stays null until play-mode setup has run. The class also executes in edit
            // mode, where setup exits early, so this check skips the loop there.
            if (this.m_blocksList != null)
            {
                foreach (BlockBase bi in this.m_blocksList)
                {
                    bi.OnUpdate();
                }
            }
        }
    }
}
