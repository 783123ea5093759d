/*
 * On first init, refreshes every Curvy spline under this object, then the first Curvy generator
 * found, then each input-path, volume-building and mesh-creating module in that order. Each spline
 * syncs with its child hierarchy before it refreshes. Every refresh is logged as a warning.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Util.Curcy
{
    public class CYBEVIK_CurvyIniter : CYBEVIK_FirstIniter
    {
        public CYBEVIK_CurvyIniter() :base()
        { }

        public override void doFistInit()
        {
            base.doFistInit();
            // GetComponentsInChildren without includeInactive skips splines on inactive objects.
            CurvySpline[] cSplines = gameObject.GetComponentsInChildren<CurvySpline>();
            foreach (CurvySpline spline in cSplines)
            {
                if (spline != null) {
                    CYBEVIK_Debug.LogWarning("refresh " + spline);
                    spline.SyncSplineFromHierarchy();
                    spline.Refresh();
                }
            }

            // Only the first generator found is refreshed here. The typed calls below still reach
            // matching modules under any generator.
            CurvyGenerator cGe = gameObject.GetComponentInChildren<CurvyGenerator>();
            if (cGe != null)
            {
                CYBEVIK_Debug.LogWarning("refresh " + cGe);
                cGe.Refresh(true);
            }

            refresh<InputSplinePath>();
            refresh<BuildVolumeMesh>();
            refresh<CreateMesh>();
        }

        /// <summary>
        /// Refreshes every active component of module type T under this object.
        /// </summary>
        public void refresh<T>()where T: CGModule
        {
            T[] cSplines = gameObject.GetComponentsInChildren<T>();
            foreach (T spline in cSplines)
            {
                if (spline != null)
                {
                    CYBEVIK_Debug.LogWarning("refresh " + spline);
                    spline.Refresh();
                }
            }
        }
    }
}
