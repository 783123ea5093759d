/*
 * Plain wrapper around the legacy Animation component of one GameObject. CreateAnimationPlayer
 * returns null for a null node; otherwise Init finds the node's Animation component, or adds one
 * that does not auto-play. Play fetches a clip the first time its name is requested, registers it
 * under that name and starts it at once. The clip comes from an asset bundle of the same name, or
 * through CYBEVIK_Resource if that throws. The name of the clip last started is kept for Info,
 * which reports that state's normalized time and speed.
 */
using UnityEngine;
using CYBEVIK.Asset;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Anim
{
    /// <summary>
    /// 动画控制器
    /// 控制并播放动画
    /// </summary>
    public class CYBEVIK_Animation
    {
        /// <summary>
        /// 自带的动画组件
        /// </summary>
        private Animation m_Animation;
        /// <summary>
        /// CYBEVIK 游戏节点
        /// </summary>
        public GameObject m_CYBEVIK_GoNode = null;
        /// <summary>
        /// Name of the clip last started by Play; null when the last Play call failed, which makes
        /// Info return an empty string.
        /// </summary>
        private string tempClipName;

        /// <summary>
        /// 创建动画播放器
        /// </summary>
        public static CYBEVIK_Animation CreateAnimationPlayer(GameObject cybevik_GoNode)
        {
            if (cybevik_GoNode == null)
            {
                return null;
            }

            CYBEVIK_Animation player = new CYBEVIK_Animation();
            player.Init(cybevik_GoNode);
            return player;
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Init(GameObject cybevik_GoNode)
        {
            m_CYBEVIK_GoNode = cybevik_GoNode;
            m_Animation = m_CYBEVIK_GoNode.GetComponent<Animation>();

            if (m_Animation == null)//m_Animation为空
            {
                m_Animation = m_CYBEVIK_GoNode.AddComponent<Animation>();
                // A component added here must not play its default clip on its own; only Play
                // starts clips.
                m_Animation.playAutomatically = false;
            }
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        public void Play(string clipName)
        {
            if (string.IsNullOrEmpty(clipName))
            {
                return;
            }

            // Cleared first, so a failed Play leaves no stale name for Info.
            tempClipName = null;
            //加载动画
            if (m_Animation.GetClip(clipName) == null)
            {
                // Clips are loaded only once per name; later calls find the clip already
                // registered under clipName.
                m_Animation.AddClip(GetAnimClip(clipName), clipName);
            }
            //播放动画
            if (m_Animation.GetClip(clipName) != null)
            {
                //立即播放动画
                m_Animation.PlayQueued(clipName, QueueMode.PlayNow);
                // Recorded only after the clip is confirmed present and started.
                tempClipName = clipName;
            }
        }

        /// <summary>
        /// 停止动画
        /// </summary>
        public void Stop()
        {
            if (m_Animation == null)
            {
                return;
            }
            m_Animation.Stop();
        }

        /// <summary>
        /// 动画信息
        /// </summary>
        public string Info
        {
            get
            {
                if (m_Animation == null || string.IsNullOrEmpty(tempClipName))
                {
                    return string.Empty;
                }
                // Reads the AnimationState registered under the recorded clip name.
                return string.Format("name:{0}, normalizedTime:{1}, normalizedSpeed:{2}", m_Animation[tempClipName].name
                 , m_Animation[tempClipName].normalizedTime, m_Animation[tempClipName].normalizedSpeed);
            }
        }

        /// <summary>
        /// 获取技能动画片段
        /// </summary>
        private AnimationClip GetAnimClip(string clipName)
        {
            AnimationClip animationClip = null;
            try
            {
                // The bundle is looked up by the clip name itself, so each clip is expected in a
                // bundle of the same name.
                CYBEVIK_AssetBundle bundle = CYBEVIK_AssetManager.Inst.getBundle(clipName);
                animationClip = bundle.loadAsset<AnimationClip>(clipName);
            }
            catch (System.Exception ex)
            {
                // Any exception on the bundle path, including a null reference when no bundle
                // comes back, is logged and the clip is loaded through CYBEVIK_Resource instead; a
                // null result that does not throw gets no fallback.
                CYBEVIK_Debug.Log(ex.Message);
                animationClip = CYBEVIK_Resource.loadAsset<AnimationClip>(clipName);
            }
            return animationClip;
        }
    }
}
