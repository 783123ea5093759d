/*
 * Manages tail flame levels, one per child transform listed at init, each with its particle
 * multipliers collected, inactive ones included. setActiveByID keeps exactly one level active and
 * remembers it. Speed, lifetime, colour, overlay reset and Emit then act only on that level's
 * multipliers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.Effects;

namespace Pro.Effects {
	/// <summary>
	/// 尾焰的控制，负责显示不同等级的尾焰效果
	/// </summary>
	public class TailFlameControler : CYBEVIK_BehaviourBase
	{
		List<Transform> m_psHolders;
		List<CYBEVIK_ParticleSystemMultiplier[]> m_psms;

		//切换到第几个尾焰
		int m_activeID = 0;

		protected override IEnumerator OnInitContacts()
		{
			yield return base.OnInitContacts();
			m_psHolders = new List<Transform> ();
			CYBEVIK_NodeUtil.ListChildren (this.transform, true, m_psHolders);

			m_psms = new List<CYBEVIK_ParticleSystemMultiplier[]> ();
			for (int i = 0; i < m_psHolders.Count; i++) {
				Transform psh = m_psHolders[i];
				// Passing true includes multipliers on inactive objects, so the levels hidden by
				// setActiveByID are still found.
				m_psms.Add (psh.GetComponentsInChildren<CYBEVIK_ParticleSystemMultiplier>(true));
			}

			setActiveByID (0);
			yield return null;
		}

		protected override void OnUpdate () {
			
		}


		public virtual void setActiveByID(int id){
			//数组越界保护
			if(id < 0 || id >= m_psHolders.Count){
				return;
			}

			//记录active状态
			m_activeID = id;

			//只让指定的物体处于激活状态，其余物体处于非激活状态
			for (int i = 0; i < m_psHolders.Count; i++) {
				m_psHolders [i].gameObject.SetActive (id == i);
			}
		}

		/// <summary>
		/// The value is clamped to 0.01..1; for example, 1.5 becomes 1 and 0 becomes 0.01.
		/// </summary>
		public virtual void changeSpeed(float speedPercent){
			if (!validID()) {
				return;
			}

			//限制：0.01~1
			speedPercent = Mathf.Clamp (speedPercent, 0.01f, 1f);

            foreach (var ps in m_psms[m_activeID]) {
				ps.ValueParams.startSpeed = speedPercent;
				ps.applyOverlay ();
			}
		}

		public virtual void changeStartLifeTime(float startTime){
			if (!validID()) {
				return;
			}

			//限制：0.01~1
			startTime = Mathf.Clamp (startTime, 0.01f, 1f);

            foreach (var ps in m_psms[m_activeID]) {
				ps.ValueParams.startLifetime = startTime;
				ps.applyOverlay();
			}
		}

		//设置指定颜色，将会设置粒子系和其子粒子系的颜色
		public virtual void setStartColor(Color color){
			if(!validID()){
				return;
			}

			foreach (var ps in m_psms[m_activeID]) {
				ps.setStartColor (color);
			}
		}

		public virtual void resetOverlay(){
			if (!validID()) {
				return;
			}

			foreach (var ps in m_psms[m_activeID]) {
				ps.resetOverlay();
			}
		}

		bool validID(){
            // This guard protects m_psms indexing for calls made before initialisation has built
            // the lists.
            return m_psms != null && m_activeID >= 0 && m_activeID < m_psms.Count;
		}

        public void Emit(float percent){
            foreach (var item in m_psms[m_activeID])
            {
                item.Emit(percent);
            }
        }
	}
}
