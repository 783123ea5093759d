// Stand-in for FluffyUnderware.Curvy.Generator CurvyGenerator, CGModule and CGModuleOutputSlot (Curvy Splines).
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>The generator object; its modules are its children.</summary>
    public class CurvyGenerator : MonoBehaviour
    {
        /// <summary>Refreshes every module under it, in hierarchy order.</summary>
        public void Refresh(bool forceUpdate)
        {
            foreach (CGModule module in GetComponentsInChildren<CGModule>(true)) module.Refresh();
        }
    }

    /// <summary>A generator module: initialized by its first Refresh.</summary>
    public class CGModule : MonoBehaviour
    {
        private bool m_initialized;

        public bool IsInitialized { get { return m_initialized; } }

        public CurvyGenerator Generator { get { return GetComponentInParent<CurvyGenerator>(); } }

        public void Refresh()
        {
            OnRefresh();
            m_initialized = true;
        }

        /// <summary>The module's own work (nothing for the modules whose output is only drawn).</summary>
        protected virtual void OnRefresh()
        {
        }

        /// <summary>The module's output, built by a first Refresh if none ran yet.</summary>
        internal virtual object OutputData()
        {
            return null;
        }
    }

    /// <summary>A module's output, read through the module (so it is never stale or copied).</summary>
    public class CGModuleOutputSlot
    {
        private readonly CGModule m_module;

        internal CGModuleOutputSlot(CGModule module)
        {
            m_module = module;
        }

        public bool HasData { get { return m_module.OutputData() != null; } }

        public T GetData<T>() where T : class
        {
            return m_module.OutputData() as T;
        }
    }
}
