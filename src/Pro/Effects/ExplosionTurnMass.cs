/*
 * Pooled explosion effect that plays its sound and passes each distinct rigidbody within the
 * radius to a caller-supplied callback. setExlosion stores the callback and data, takes the radius
 * from the data when given, and runs doExlosion at once. The centre is this transform's current
 * position. The effect is finished only once the base lifetime has expired and the sound has
 * stopped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CYBEVIK;
using CYBEVIK.Math;
using CYBEVIK.App;
using Pro.Masters;

namespace Pro.Effects
{
	/// <summary>
	/// 爆炸传导质量系统
	/// </summary>
    public class ExplosionTurnMass : SoloEffect
    {
        //爆炸参数
		private ExplosionData m_explosionData;

        //爆炸起源数据
        private ExplosionSource m_explosionSource;

        //爆炸后响应
        private Action<Rigidbody, ExplosionData, ExplosionSource> m_OnExploded;

		//爆炸音效组件（附加到此节点上），这个节点会托管到AudioMaster.Inst
        private AudioSource m_explisionSnd;

		//爆炸结果缓存：爆炸力会影响到的目标，每次创建并不回收，而是将元素引用归零	
		List<Rigidbody> rigidbodies = new List<Rigidbody>();

		[TooltipAttribute("爆炸半径")]
		[SerializeField]
		float m_explosionR = 10;
        

		protected override void resetParams()
		{
            base.resetParams();

			// The sound source is looked up and registered with AudioMaster only once; later pool
			// reuses find the field already set.
			if (m_explisionSnd == null) {
				m_explisionSnd = m_transform.GetComponent<AudioSource>();
				AudioMaster.Inst.registerAudioSource (m_explisionSnd);
			}
        }

		protected override bool isFinished()
		{
			//基类判定条件and音效判定条件
			bool result = base.isFinished() && !m_explisionSnd.isPlaying;
			return result;
		}

		//设置爆炸的回调函数
		public void setExlosion(Action<Rigidbody, ExplosionData, ExplosionSource> onExploded, ExplosionData explosionData, ExplosionSource explosionSource)
        {
            m_OnExploded = onExploded;

            //爆炸数据
            m_explosionData = explosionData;
            //爆炸炮弹数据
            m_explosionSource = explosionSource;
			// Without data, m_explosionR keeps its serialized or last value. The one-argument
			// overload passes null data and source on to the callback.
			if (m_explosionData != null) {
				m_explosionR = explosionData.m_explosionRadius;
			}

			doExlosion ();
        }

		public void setExlosion(Action<Rigidbody, ExplosionData, ExplosionSource>  onExploded){
			setExlosion (onExploded, null, null);
		}

		//执行爆炸
		protected virtual void doExlosion()
        {
			m_explisionSnd.enabled = true;
			//启动爆炸声
        	m_explisionSnd.Stop ();
			// Stopping before Play restarts the clip from its beginning even if an earlier
			// explosion is still sounding.
			m_explisionSnd.Play ();

			//爆炸位置
			Vector3 posExp = m_transform.position;

			//将OverlapSphere结果汇总为不重复的Rigidbody
			Collider[] listExpTrigger = Physics.OverlapSphere (posExp, m_explosionR);
			rigidbodies.Clear ();
			foreach (var collider in listExpTrigger) {
				Rigidbody r = collider.attachedRigidbody;
                // Several colliders can share one attachedRigidbody, so the Contains check gives
                // each body a single callback. Colliders without a rigidbody are skipped.
                if(r != null && !rigidbodies.Contains(r)) {
					rigidbodies.Add(r);
				}
			}

			//执行不重复的Rigidbody的爆炸回调
            foreach (Rigidbody rigidbody in rigidbodies)
            {
				//执行回调
                if (m_OnExploded != null) {
                    m_OnExploded(rigidbody, m_explosionData, m_explosionSource);
                }
            }

			//清空记录结果的列表
			rigidbodies.Clear ();
        }
    }
}
