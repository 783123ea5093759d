/*
 * Treats every Animator under a GameObject, inactive ones included, as one unit. Init collects
 * them and must be called before any query or setter, because the array is null until then.
 * Queries such as IsPlayAnimation, ContainsParameter and Info read only the first Animator, on
 * layer 0. The SetBool, SetInteger and SetFloat setters check that this first Animator has the
 * parameter, then write the value to every collected Animator. PlayAnim is an empty coroutine for
 * derived classes to override, and thisG and thisT lazily cache the object and its transform.
 */
using UnityEngine;
using System.Collections;
using CYBEVIK.Asset;

namespace CYBEVIK.Anim
{
    /// <summary>
    /// Animator 控制
    /// </summary>
    public class CYBEVIK_Animator : MonoBehaviour
    {
        /// <summary>
        /// Filled by Init; index 0 is the first Animator found by GetComponentsInChildren, which is
        /// the object's own Animator when it has one.
        /// </summary>
        protected Animator[] thisAnims;

        private GameObject mThisG;
        public GameObject thisG
        {
            get
            {
                if (mThisG == null) mThisG = gameObject;
                return mThisG;
            }
        }
        private Transform mThisT;
        public Transform thisT
        {
            get
            {
                if (mThisT == null) mThisT = transform;
                return mThisT;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Passing true includes Animators on inactive children, so they also receive parameter
            // changes.
            thisAnims = gameObject.GetComponentsInChildren<Animator>(true);
        }

        /// <summary>
        /// 设置为父节点
        /// </summary>
        public void SetParent(Transform parent)
        {
            // The object keeps its local scale; only its position and rotation are reset relative
            // to the new parent.
            thisT.parent = parent;
            thisT.localPosition = Vector3.zero;
            thisT.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        public virtual IEnumerator PlayAnim(string stateName)
        {
            // The base version ends at once without touching any Animator.
            yield break;
        }

        /// <summary>
        /// 是否播放状态动画
        /// </summary>
        public bool IsPlayAnimation(string stateName)
        {
            // No Animator collected means nothing can be playing.
            if (thisAnims.Length == 0)
            {
                return false;
            }
            // Without a controller, the state queries below have no states to test.
            if (thisAnims[0].runtimeAnimatorController == null)//未加载任何动画资源 false
            {
                return false;
            }
            // During a transition this returns true only while the current state is not yet
            // stateName; outside a transition it returns whether the current state is stateName.
            if (thisAnims[0].IsInTransition(0))
            {
                return !thisAnims[0].GetCurrentAnimatorStateInfo(0).IsName(stateName);
            }
            return thisAnims[0].GetCurrentAnimatorStateInfo(0).IsName(stateName);
        }

        /// <summary>
        /// 是否包含参数
        /// </summary>
        public bool ContainsParameter(string parameterName)
        {
            if (thisAnims.Length == 0)//未加载任何动画资源 false
            {
                return false;
            }
            // Matching is an exact, case-sensitive name comparison against the first Animator's
            // parameters only.
            foreach (AnimatorControllerParameter param in thisAnims[0].parameters)
            {
                if (param.name == parameterName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 信息
        /// </summary>
        public string Info()
        {
            if (thisAnims.Length == 0)
            {
                return string.Empty;
            }
            string text = string.Empty;
            // Lists every clip active on layer 0; with clips Run and Walk, text becomes "0 Run ;1
            // Walk ;".
            for (int i = 0; i < thisAnims[0].GetCurrentAnimatorClipInfo(0).Length; i++)
            {
                text += i + " " + thisAnims[0].GetCurrentAnimatorClipInfo(0)[i].clip.name + " ;";
            }
            // Reports whether layer 0 is in states named Idle and Attack, followed by the clip
            // list.
            return "Idle:" + thisAnims[0].GetCurrentAnimatorStateInfo(0).IsName("Idle") + "    Attack:" + thisAnims[0].GetCurrentAnimatorStateInfo(0).IsName("Attack") + " " + text;
        }


        /// <summary>
        /// 动画参数 Bool
        /// </summary>
        public void SetBool(string param, bool value)
        {
            // The check uses only the first Animator, so if it lacks the parameter no Animator is
            // written, even ones that have it.
            if (ContainsParameter(param))
            {
                foreach (Animator anim in thisAnims)
                {
                    anim.SetBool(param, value);
                }
            }
        }

        /// <summary>
        /// 动画参数 Integer
        /// </summary>
        public void SetInteger(string param, int value)
        {
            if (ContainsParameter(param))
            {
                foreach (Animator anim in thisAnims)
                {
                    anim.SetInteger(param, value);
                }
            }
        }

        /// <summary>
        /// 动画参数 Float
        /// </summary>
        public void SetFloat(string param, float value)
        {
            if (ContainsParameter(param))
            {
                foreach (Animator anim in thisAnims)
                {
                    anim.SetFloat(param, value);
                }
            }
        }
    }
}
