/*
 * Merges the renderable meshes on this object and its descendants into new child objects, one per
 * first shared material, or a single one when m_allInOneMesh is set. Combine first gathers each
 * MeshFilter that has a mesh, a MeshRenderer and a shared material, and groups these by that
 * material. It bakes each group into one mesh using world transforms and attaches the result under
 * a new "__combined" child. It can then strip the source filters and renderers, unloads
 * unreferenced assets and raises AfterCombined. OnInitSelf calls Combine when m_autoCombine is
 * set, and the subclass overrides both Combine and releaseRes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CYBEVIK.Util.Debuger;

using UnityEngine;

namespace CYBEVIK.Util
{
    /** Combines meshes to reduce overhead in the scene. */
    public class CYBEVIK_CombineMeshes : CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase
    {

        /// <summary>
        /// Raised once at the end of Combine, after the source components are removed and unused
        /// assets are unloaded; a null value means no handler runs.
        /// </summary>
        [NonSerialized]
        [Tooltip("合并后事件")]
        public Action AfterCombined;

        /// <summary>
        /// When true, Combine merges every material group into the group whose key the dictionary
        /// enumerates first, so all meshes end up with that key's material array.
        /// </summary>
        [NonSerialized]
        [Tooltip("是否强制将所有网格合并到一起，材质不同会发生贴图错误")]
        public bool m_allInOneMesh;

        [Tooltip("是否进行自动合并")]
        [SerializeField]
        public bool m_autoCombine = true;

        [SerializeField]
        [Tooltip("合并完成以后是否移除被合并的单元的MeshFilter")]
        public bool m_removeCombinededMeshFilter = true;

        [Tooltip("合并完成以后是否移除被合并的单元的MeshRenderer")]
        [SerializeField]
        public bool m_removeCombinededMeshRenderer = true;

        /// <summary>
        /// Passed straight to Mesh.CombineMeshes: true folds all instances into one submesh, and
        /// false keeps one submesh per instance.
        /// </summary>
        [NonSerialized]
        [Tooltip("是合并分子网格，当使用多重材质时不能合并")]
        public bool m_mergeSubMeshes = true;


        protected override IEnumerator OnInitSelf()
        {
            //combine Transforms and meshes
            if (m_autoCombine)
            {
                // Combine runs before the single yield, so the merged objects already exist when
                // the coroutine's first step returns.
                Combine();
            }
            yield return null;
        }

        protected override void OnUpdate()
        {

        }



        /// <summary>拼接网格</summary>
        /// <param name="assetsCreated">拼接后的材质数据，存储与此处，留作释放</param>
        /// <returns>新创建的拼接完成的游戏对象</returns>
        public virtual GameObject Combine(List<UnityEngine.Object> assetsCreated = null)
        {

            // Captured before the "__combined" holder is created, so the cleanup loop below only
            // walks the original filters and never the new ones; the array also includes a filter
            // on this object itself.
            MeshFilter[] filters = this.m_transform.GetComponentsInChildren<MeshFilter>();

            // combine groups filters by their renderer's first shared material, and
            // combinedMaterialsSource keeps the full sharedMaterials array of the first renderer
            // seen for each key, which becomes the merged renderer's material array.
            Dictionary<Material, List<MeshFilter>> combine = new Dictionary<Material, List<MeshFilter>>();
            Dictionary<Material, Material[]> combinedMaterialsSource = new Dictionary<Material, Material[]>();

            for (int i = 0; i < filters.Length; i++)
            {

                MeshFilter filter = filters[i];
                if (filter == null || filter.mesh == null) continue; //when pre Mesh is null can't be combine

                MeshRenderer r = filter.GetComponent<MeshRenderer>();
                if (r == null) continue; //when target has no Mesh Render

                Material material = r.sharedMaterial;
                if (material == null) continue; //whem  material of MeshFilter is null

                List<MeshFilter> combinerTargets;

                //开始将特定材质的网格分成一组，准备合并
                if (combine.ContainsKey(material))
                {

                    combinerTargets = combine[material];
                } else
                {
                    combinerTargets = new List<MeshFilter>();
                    combine.Add(material, combinerTargets);
                    combinedMaterialsSource.Add(material, r.sharedMaterials);
                }

                combinerTargets.Add(filter);
            }


            GameObject obj = new GameObject("__combined");
            Transform objTransform = obj.transform;
            objTransform.SetParent(this.m_transform);
            int id = 0;

            // Example: three filters using material A and two using B give two groups; with
            // m_allInOneMesh the five filters become one group under the first enumerated key, and
            // only that key's material array is used.
            if (m_allInOneMesh && combine.Count > 0)
            {
                Material combined = null;
                List<MeshFilter> addedFilterTarget = new List<MeshFilter>();
                foreach (var item in combine)
                {
                    if (combined == null)
                    {
                        combined = item.Key;
                    }
                    var filterTargets = item.Value;
                    foreach (var filter in filterTargets)
                    {
                        addedFilterTarget.Add(filter);
                    }
                }
                combine.Clear();
                combine.Add(combined, addedFilterTarget);
            }

            //循环将拼接好的拼接队列，按材质合并成大建
            foreach (var item in combine)
            {
                var filterTargets = item.Value;
                if (filterTargets.Count == 0) continue;

                List<CombineInstance> combineInstanceGroup = new List<CombineInstance>();
                for (int i = 0; i < filterTargets.Count; i++)
                {
                    var mesh = filterTargets[i].sharedMesh;
                    CombineInstance cb = new CombineInstance();
                    cb.mesh = mesh;
                    // The world matrix bakes each child's placement into the vertices. The holder
                    // keeps its world pose at identity when parented here, so they land where the
                    // children were.
                    cb.transform = filterTargets[i].transform.localToWorldMatrix;
                    combineInstanceGroup.Add(cb);
                }



                Mesh combineMesh = new Mesh();
                // If merging throws, the error is logged and the empty Mesh is still assigned to a
                // new child, so that group can end up with no geometry.
                try
                {
                    combineMesh.CombineMeshes(combineInstanceGroup.ToArray(), this.m_mergeSubMeshes);
                } catch (Exception exp)
                {
                    CYBEVIK_Debug.LogError("Error occured in Combining " + this.name + " \n " + exp.Message);
                }


            
                //保存生成好的模型
                GameObject submeshObj = new GameObject("__combined_" + id);
                // Children are numbered __combined_0, __combined_1 and so on, in dictionary
                // enumeration order.
                id++;
                Transform submeshTransform = submeshObj.transform;
                submeshTransform.SetParent(objTransform);

                MeshFilter meshFilter = submeshObj.AddComponent<MeshFilter>();
                meshFilter.sharedMesh = combineMesh;


                MeshRenderer meshRenderer = submeshObj.AddComponent<MeshRenderer>();
                meshRenderer.sharedMaterials = combinedMaterialsSource[item.Key];

                // The merged child takes this object's layer, so layer-based culling and raycasts
                // treat it the same way.
                submeshObj.layer = this.gameObject.layer;

            }


            //清除被合并的网格及面片
            if (m_removeCombinededMeshFilter)
            {
                // Walks every filter captured at the start, including those skipped during
                // grouping for lacking a mesh, renderer or material. Renderers are only removed
                // inside this branch, so with m_removeCombinededMeshFilter false both kinds of
                // component stay.
                for (int i = 0; i < filters.Length; i++)
                {

                    MeshFilter f = filters[i];
                    if (f == null) continue; //when pre Mesh is null can't be combine

                    if (m_removeCombinededMeshRenderer)
                    {
                        MeshRenderer r = f.GetComponent<MeshRenderer>();
                        if (r != null)
                        {
                            DestroyImmediate(r);
                        }
                    }

                    DestroyImmediate(filters[i]);
                }
            }
            
            combine.Clear();

            //清除缓冲
            Resources.UnloadUnusedAssets();

            if (AfterCombined != null)
            {
                AfterCombined();
            }

            // Returns the "__combined" holder, which stays parented under this object.
            return obj;
        }






        /// <summary>
        /// Strips MeshFilter and MeshRenderer from gameObj and its descendants only where the set
        /// is complete: a filter with a mesh, a renderer and a shared material. Other objects keep
        /// their components, and a null gameObj does nothing.
        /// </summary>
        public static void ClearMeshComponenets(GameObject gameObj)
        {
            if (gameObj == null) return;
            {
                MeshFilter[] meshFilters = gameObj.GetComponentsInChildren<MeshFilter>();
                foreach (MeshFilter filter in meshFilters)
                {
                    if (filter != null && filter.mesh != null)
                    {
                        MeshRenderer r = filter.GetComponent<MeshRenderer>();
                        if (r != null)
                        {
                            Material material = r.sharedMaterial;
                            if (material != null)
                            {
                                DestroyImmediate(filter);
                                DestroyImmediate(r);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Empty hook; CYBEVIK_CombineObjects overrides it to destroy the materials it cloned.
        /// </summary>
        public virtual void releaseRes()
        {


        }
    }
}
