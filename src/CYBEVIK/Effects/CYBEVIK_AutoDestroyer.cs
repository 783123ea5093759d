/*
 * Destroys its own GameObject once m_lastTime seconds of unscaled real time have passed since
 * Start.
 */
using UnityEngine;

namespace CYBEVIK.Effects
{
    public class CYBEVIK_AutoDestroyer : UnityEngine.MonoBehaviour
    {
        private float m_beginTime;

        [SerializeField, Tooltip("存在指定时长(秒)后，自动销毁自己")]
        private float m_lastTime = 1f;

        void Start()
        {
            m_beginTime = Time.realtimeSinceStartup;
        }
        void Update()
        {
            // realtimeSinceStartup ignores Time.timeScale, so a paused game still reaches the
            // limit.
            if (Time.realtimeSinceStartup - m_beginTime > m_lastTime)
            {
                GameObject.DestroyImmediate(this.gameObject);
            }
        }
    }

}
