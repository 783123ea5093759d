/*
 * Adds a physics-step gate to the staged base behaviour: FixedUpdate forwards to OnFixedUpdate
 * only once IsAllInited is true.
 */
using CYBEVIK.Util.Debuger;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// A3D基类 几遍和FixedUpdate争论
    /// </summary>
    public abstract class CYBEVIK_Behaviour : CYBEVIK_BehaviourBase
    {
        protected virtual void FixedUpdate()
        {
            if (!IsAllInited)
            {
                return;
            }
            OnFixedUpdate();
        }

        protected abstract void OnFixedUpdate();

    }
}
