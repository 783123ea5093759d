/*
 * Abstract base for progress displays: subclasses implement indicatePercent, and the OnUpdate
 * override does nothing.
 */
using UnityEngine;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    public abstract class LoadIndicator : CYBEVIK_BehaviourBase
    {
        public abstract void indicatePercent(float percent);

        protected override void OnUpdate()
        {
        
        }
    }
}
