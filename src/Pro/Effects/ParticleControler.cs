/*
 * Gives a group of particle systems single play, pause and stop calls. Start collects every
 * ParticleSystem on this object and its children and stops them, so nothing plays until play is
 * called. Each call touches only systems not already in the requested state.
 */
using UnityEngine;

namespace Pro.Effects
{
	/// <summary>
	/// 粒子特效的统一控制类，提供一套统一播放的API
	/// </summary>
	public class ParticleControler : MonoBehaviour
	{
		protected Transform m_transform;
        protected ParticleSystem[] m_psms;

		public virtual void Start(){
			m_transform=transform;
            m_psms = GetComponentsInChildren<ParticleSystem>();
			stop();
		}

		public virtual void Update(){

		}

		//播放粒子特效
		public virtual void play(){
            foreach(var psm in m_psms){
                if(!psm.isPlaying){
                    psm.Play();
                }
            }
		}
		//暂停特效
		public virtual void pause(){
            foreach (var psm in m_psms)
            {
                if (!psm.isPaused)
                {
                    psm.Pause();
                }
            }
		}

		//停止特效，和暂停不同，这里会将粒子系统停止
		public virtual void stop(){
            foreach(var psm in m_psms){
                if(!psm.isStopped){
                    psm.Stop();
                }
            }
		}
	}
}
