using UnityEngine;

namespace Pro.Effects
{
	public class NitroControler : MonoBehaviour
	{
		protected Transform m_transform;

		protected Animator m_animator;

		//状态机名
		static public int nitro_idle  = Animator.StringToHash("nitro_idle");
		static public int nitro_increase  = Animator.StringToHash("nitro_increase");
		static public int nitro_flash  = Animator.StringToHash("nitro_flash");
		
		//记录当前状态机（也就是记录当前应该播放那种状态下的动画）和对应的ID
		protected int m_state = -1;

		// 当前氮气值
		private float m_Nitro;

		// 满载时氮气值
		private float m_NitroFull;


		//当前氮气值
		public float Nitro{
			get { return m_Nitro; }
			set { m_Nitro = value; }

		}

		public float NitroFull{
			get { return m_NitroFull; }
			set { m_NitroFull = value; }
		}
			

		public virtual void Start()
		{
			m_transform=transform;
			m_animator=GetComponentInChildren<Animator>();

			//获得默认动画的状态
			//shortNameHash表示此动画的名称的哈希值
			m_state=m_animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
		}
		public virtual void FixedUpdate () {
			AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);

			// While in the increase state the clip is scrubbed to the nitro fraction each physics
			// step instead of playing freely. For example, 40 of 100 plays it from 40% of its length.
			if(nitro_increase==m_state){
				float percent=nitroPercent();

				float totalTime=stateInfo.length;
				if(totalTime>0){
					m_animator.Play(nitro_increase,0,percent);
				}
			}
		}

		public float nitroPercent(){
			// A zero or negative full value yields 0 to avoid dividing by zero.
			if(NitroFull>0){
				return m_Nitro/NitroFull;
			}

			return 0f;
		}

		public bool isFull(){
			return m_Nitro>=NitroFull;
		}

		//设置当前要播放的动画（状态机）
		public virtual void SetState(int stateName)
		{
			// Re-entering the current state is skipped so the animation is not restarted. Unknown
			// state hashes are ignored.
			if (m_state == stateName || m_animator == null || !m_animator.HasState(0, stateName)) {
				return;
			}

			//执行动画的播放，参数应该是一个状态
			m_animator.Play(stateName);

			//记录当前：状态机状态
			m_state=stateName;
		}
	}
}
