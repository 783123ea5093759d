/*
 * Emits a burst of sparks at the first contact point of a collision, facing back against the given
 * direction, with a particle count drawn from CYBEVIK_Math.Random(5,30).
 */
using UnityEngine;

using CYBEVIK.Math;

namespace Pro.Effects
{
	public class SparkControler : MonoBehaviour {
		protected Transform m_transform;
		protected ParticleSystem m_ps;

		public virtual void Start()
	    {
			m_transform = transform;
			m_ps = m_transform.GetComponent<ParticleSystem>();
	    }

	    public virtual void Update()
	    {

		    
	    }

	    /// <summary>
	    /// 在碰撞点位置产生火花
	    /// </summary>
	    /// <param name="collision">碰撞信息</param>
	    /// <param name="direction">碰撞方向</param>
	    public virtual void startAt(Collision collision, Vector3 direction){
		    if (collision == null || direction == Vector3.zero) {
			    return;
		    }

		    //避免碰撞点太异常
		    if(collision.contacts != null && collision.contacts.Length > 0)
		    {
				direction = -direction;

				var lookRot1 = CYBEVIK_Math.LookRotation(direction);
				var lookRot2 = CYBEVIK_Math.LookRotation(direction, Vector3.up);
				// The rotation is halfway between a look rotation with default up and one with
				// world up. The direction was negated first, so the sparks face away from the
				// impact direction.
				var lookRot = Quaternion.Slerp (lookRot1, lookRot2, 0.5f);

                m_transform.position = collision.contacts[0].point;
				m_transform.rotation = lookRot;

			    m_ps.Emit((int)CYBEVIK_Math.Random(5,30));
		    }
	    }


	    public virtual void stop(){
	    }
	}
}
