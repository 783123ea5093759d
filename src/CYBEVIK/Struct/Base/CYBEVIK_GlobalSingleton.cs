/*
 * Supplies a MonoBehaviour on a generated GameObject for other code to start coroutines on. Get
 * looks the name up in a static dictionary, drops an entry whose component has been destroyed, and
 * otherwise returns the single static runner. That runner is created under the requested name only
 * when none exists. Destroy removes a named entry and destroys that component.
 */
using CYBEVIK.Util.Debuger;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// 一个全局唯一的A3D协程执行器
    /// </summary>
    public class CYBEVIK_GlobalSingleton : MonoBehaviour
    {
        /// <summary>
        /// Static singleton property
        /// </summary> 
        private static CYBEVIK_GlobalSingleton M_CoroutineRunner;

        /// <summary>
        /// singletons的集合
        /// </summary>
        private static Dictionary<string, CYBEVIK_GlobalSingleton> M_singletons = new Dictionary<string, CYBEVIK_GlobalSingleton>();

        public static CYBEVIK_GlobalSingleton Get(string name)
        {
            if (M_singletons.ContainsKey(name))
            {
                // Unity's == null is true for a destroyed component, so a stale entry is removed
                // and the lookup falls through.
                if (M_singletons[name] != null)
                {
                    return M_singletons[name];
                }
                else
                {
                    M_singletons.Remove(name);
                }
            }


            // A name not found in the dictionary receives the existing static runner without being
            // added to the dictionary.
            if (M_CoroutineRunner == null)
            {
                M_CoroutineRunner = new GameObject(name).AddComponent<CYBEVIK_GlobalSingleton>();
                M_singletons.Add(name, M_CoroutineRunner);
            }
            return M_CoroutineRunner;
        }

        public static void Destroy(string name)
        {
            if (M_singletons.ContainsKey(name))
            {
                CYBEVIK_GlobalSingleton runner = M_singletons[name] as CYBEVIK_GlobalSingleton;
                if (runner != null)
                {
                    M_singletons.Remove(name);
                    // Resolves to Unity's Object.Destroy, because the argument is a component and
                    // not a string. Only the component is destroyed, not its GameObject.
                    Destroy(runner);
                }
            }
        }

    }
}
