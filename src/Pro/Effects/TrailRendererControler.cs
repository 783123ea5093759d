/*
 * Gathers every TrailRenderer under this object, inactive children included, at Start and switches
 * them all off; setEnabled then turns them all on or off together.
 */
using UnityEngine;
namespace Pro.Effects
{
    //控制模型尾巴拖影
    public class TrailRendererControler : MonoBehaviour
    {
        protected Transform m_transform;
        private TrailRenderer[] m_psms;
        void Start()
        {
            m_transform = base.transform;
            m_psms = GetComponentsInChildren<TrailRenderer>(true);

            setEnabled(false);
        }
        void Update()
        {

        }
        /// <summary>
        /// Relies on Start having filled m_psms, so it should not be called earlier.
        /// </summary>
        public virtual void setEnabled(bool isEnabled)
        {
            for (int i = 0; i < m_psms.Length; i++)
            {
                TrailRenderer psm = m_psms[i];
                psm.enabled = isEnabled;
            }
        }
    }
}
