/*
 * Merges this object's hierarchy into static batches with StaticBatchingUtility.Combine when its
 * init coroutine runs, then yields once.
 */
using System.Collections;

using UnityEngine;

namespace CYBEVIK.Util
{
    public class CYBEVIK_StaticCombine : Struct.Base.CYBEVIK_BehaviourBase
    {
        protected override IEnumerator OnInitSelf()
        {
            StaticBatchingUtility.Combine(this.gameObject);
            yield return null;
        }

        protected override void OnUpdate()
        {

        }


    }
}
