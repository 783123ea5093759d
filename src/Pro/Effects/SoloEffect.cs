/*
 * Base for pooled effects: it adds frame time to a tick each update and, once isFinished is true,
 * hands itself to EffectsMaster for storage. getReady reuses an instance by caching its transform
 * and GameObject, moving it, resetting the tick and activating it. Subclasses can add finish
 * conditions by overriding isFinished.
 */
using System.Collections;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Data;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using Pro.Masters;
using UnityEngine;

namespace Pro.Effects
{
	/// <summary>
	/// 炮弹爆炸后的特效
	/// </summary>
	public class SoloEffect : CYBEVIK_Behaviour
	{
		[System.NonSerialized]
		[Tooltip("当前特效类型")]
		public EffectType m_ItemType;

		//特效的持续时间
		[SerializeField]
		[Tooltip("存在指定时长(秒)后，自动回收，-1则不会自动回收")]
		private float m_lifeTime = 2.0f;

		//被存储前的欲显示持续时间
		[System.NonSerialized]
		[Tooltip("存在时长计数")]
		private float m_lifeTimeTick = 0.0f;

		//现将gameobject直接本节点下，这样均可方便使用
		[System.NonSerialized]
		[Tooltip("当前节点游戏对象")]
		public GameObject m_gameobject;
		
		//重设数据数据，如果没有挂载到物体上则挂一次
		protected virtual void resetParams()
		{
			if (m_transform == null) {
				m_transform = transform;
            }
			if (m_gameobject == null) {
				m_gameobject = this.gameObject;
			}
		}

        //从底层开始背初始化，背一次
        protected override IEnumerator OnInitContacts()
        {
            yield return base.OnInitContacts();
			resetParams ();
			yield return null;
        }

		protected virtual bool isFinished()
		{

			// For example, lifetime 2 finishes on the first frame the tick exceeds 2 seconds; 0 or
			// -1 never finishes by time.
			if(m_lifeTime > 0 && m_lifeTimeTick > m_lifeTime){
				//计时完成
				return true;
			}
            
			//特效时间尚未结束
			return false;
		}

		protected override void OnUpdate()
		{
			m_lifeTimeTick += CYBEVIK_App.deltaTime;
			if (isFinished())
			{
				//登记到回收队列
				EffectsMaster.M_Inst.Store(this);
			}
		}

		//Update相关
		protected override void OnFixedUpdate()
		{
			
		}

		//获取对象后重生
		public void getReady(Vector3 pos){
			//私有参数改造
			resetParams ();
			m_transform.position = pos;
			m_lifeTimeTick = 0;
			m_gameobject.SetActive (true);
		}

		//重新设置参数
		public virtual	void setData(CYBEVIK_Data data){
        	
        }

		//拟定会被对象池使用的方法：取得数据，为存储做准备
		public virtual	CYBEVIK_Data getData()
        {
			return null;
        }
	}
}
