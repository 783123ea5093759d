/*
 * A pickup box that spins while shown and hides for a refresh period after a vehicle takes a prop
 * from it. At play-mode setup it finds its RandomBox parent and its first child, adds a
 * PropCollider to that child if it has none, and subscribes to its contacts. The RandomBox decides
 * what is handed out and supplies the spin speed and the refresh time. While the box is hidden,
 * the update counts down and shows it again when the count reaches zero.
 */
using CYBEVIK.Util.Debuger;
namespace Pro.Prop
{
    using Drive;
    using Masters;
    using UnityEngine;
    using CYBEVIK;
    using CYBEVIK.App;
    using CYBEVIK.Math;
    using CYBEVIK.Struct.Base;

    [ExecuteInEditMode]
    public class BoxInst : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 专属的道具，如果为空，则跟随整体随机获得
        /// </summary>
        [SerializeField][Tooltip("专属的道具，如果为空，则跟随整体随机获得")] public WeaponType m_exclusiveProp = WeaponType.Empty;

        protected RandomBox m_randomBox;
        protected Transform m_propView;
        protected float m_nextShowTick;
        protected bool m_hideMesh = false;
        protected bool m_isShown = true;
        protected Vector3 m_eulerAngle = Vector3.zero;
        /// <summary>
        /// Starts at -1 so that the first update, whose truncated angle is near 0, writes the
        /// rotation.
        /// </summary>
        protected int m_lastAngleY = -1;

        protected override System.Collections.IEnumerator OnInitContacts()
        {
            if (!Application.isPlaying)
            {
                yield break;
            }

            base.OnInitContacts().MoveNext();
            this.m_randomBox = this.m_transform.GetComponentInParent<RandomBox>();
            this.m_propView = this.m_transform.GetChild(0);
            var propCollider = this.m_propView.GetComponent<PropCollider>();

            if(propCollider == null)
            {
                propCollider = this.m_propView.gameObject.AddComponent<PropCollider>();
            }

            propCollider.OnCollided += this.onCollidedBy;
            this.setShown(true);
            
            // Random(0,1000)/1000 gives a start angle between 0 and 1 degree, which the
            // whole-degree truncation drops at first.
            m_eulerAngle.y = CYBEVIK_Math.Random(0f, 1000f) / 1000f;
            yield return null;
        }

        protected override void OnUpdate()
        {
            if (this.m_isShown)
            {
                this.m_eulerAngle.y += this.m_randomBox.m_rotateSpeed * CYBEVIK_App.deltaTime;
                // The angle is cut to whole degrees, so the transform is only written when it
                // crosses an integer; e.g. 30 degrees per second at 60 fps rotates on every other
                // frame in 1 degree steps.
                int angleY = (int)this.m_eulerAngle.y;

                if (this.m_lastAngleY != angleY)
                {
                    this.m_lastAngleY = angleY;
                    this.m_transform.localRotation = CYBEVIK_TransformUtil.GetQ_Y(angleY);
                }
            }
            else
            {
                this.m_nextShowTick -= CYBEVIK_App.deltaTime;

                if (this.m_nextShowTick <= 0)
                {
                    this.m_nextShowTick = 0;
                    this.setShown(true);
                }
            }
        }

        public void setShown(bool shown)
        {
            // Returning early on no change avoids extra SetActive calls. m_isShown starts true, so
            // the setShown(true) in setup changes nothing.
            if (this.m_isShown == shown)
            {
                return;
            }
            this.m_isShown = shown;
            if (this.m_propView != null)
            {
                this.m_propView.gameObject.SetActive(this.m_isShown);
            }            
        }

        protected void onCollidedBy(Collider collider)
        {
            // The box hides only when the RandomBox reports that the vehicle accepted a prop, so a
            // refused pickup leaves it shown.
            if(this.m_randomBox != null && this.m_randomBox.gotProp(collider, this.m_exclusiveProp))
            {
                this.setShown(false);
                // The countdown is read from the parent's m_refreshTime on each pickup, so a
                // change there applies from the next hide.
                this.m_nextShowTick = this.m_randomBox.m_refreshTime;
            }
        }
    }
}
