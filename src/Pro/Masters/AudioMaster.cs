/*
 * Extends the shared audio manager with inspector slots for vehicle, pickup and UI sound clips,
 * and refills them on reload from category path prefixes with a .wav extension. A static accessor
 * finds the instance lazily under the scene's top root and caches it.
 */
using UnityEngine;
using CYBEVIK.Audio;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
namespace Pro.Masters
{
    public class AudioMaster : CYBEVIK_AudioManager
    {
        #region 对象字段

        [Tooltip("轮胎撞击声音片段")]
        [SerializeField]
        [Header("车辆相关的声音设置")]
        public AudioClip[] tireHitClips;

        [Tooltip("车体之间碰撞声音片段，第一个音频还用于障碍物撞击声音")]
        [SerializeField]
        public AudioClip[] crashClips;

        [Tooltip("助推器的启动声音片段")]
        [SerializeField]
        public AudioClip boostStart;

        [Tooltip("助推器的关闭声音片段")]
        [SerializeField]
        public AudioClip boostEnd;

        [Tooltip("飞行虫飞行期间声音片段")]
        [SerializeField]
        public AudioClip bugFly;

        [Tooltip("飞行虫电磁干扰声音片段")]
        [SerializeField]
        public AudioClip bugEmi;


        [Tooltip("获得金币声音片段")]
        [SerializeField]
        public AudioClip coinClip;

        [Tooltip("获得金币声音片段")]
        [SerializeField]
        public AudioClip diamondClip;

        [Tooltip("ui声音片段")]
        [SerializeField]
        public AudioClip[] m_uiClips;
        #endregion

        #region 单例

        /// <summary>
        /// 主引用
        /// </summary>
        public static AudioMaster M_Inst;

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static AudioMaster Inst
        {
            // Searches only while the cached reference is null. Unity's null check also matches a
            // destroyed object, so after destruction, or when none exists under TopRoot, each
            // access searches again and may return null.
            get
            {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.TopRoot.GetComponentInChildren<AudioMaster>();
                }

                return M_Inst;
            }
        }
        #endregion

        #region 音频加载：多个

        /// <summary>
        /// The base reload runs first. Each field is then passed by ref so the helper can replace
        /// the clip or array in place. Arrays use the many-clip overload and single clips the
        /// one-clip overload, and all six single clips share the Audio/Misc/ prefix.
        /// </summary>
        protected override void reloadAudioClips()
        {
            base.reloadAudioClips();

            reloadAudioClips(ref this.tireHitClips, "Audio/Wheels/", ".wav");
            reloadAudioClips(ref this.crashClips, "Audio/Collisions/", ".wav");

            reloadAudioClip(ref this.boostStart, "Audio/Misc/", ".wav");
            reloadAudioClip(ref this.boostEnd, "Audio/Misc/", ".wav");
            reloadAudioClip(ref this.bugFly, "Audio/Misc/", ".wav");
            reloadAudioClip(ref this.bugEmi, "Audio/Misc/", ".wav");
            reloadAudioClip(ref this.coinClip, "Audio/Misc/", ".wav");
            reloadAudioClip(ref this.diamondClip, "Audio/Misc/", ".wav");

            reloadAudioClips(ref this.m_uiClips, "Audio/UI/", ".wav");
        }

        #endregion
    }
}
