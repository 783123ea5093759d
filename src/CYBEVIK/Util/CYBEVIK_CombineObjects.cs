/*
 * Extends the mesh combiner so that it also merges textures. Child meshes are grouped by shader,
 * and each group's main textures are packed into one atlas. Their UVs are remapped into the atlas
 * rectangles before the meshes are merged under a single cloned material. Combine does the
 * grouping and cleanup. CombineMeshes_ByType builds the atlas and splits each group into
 * containers that stay below 65536 vertices, and CombineMeshes_ByGroup merges one container's
 * slice and writes its UVs, filter and renderer. Collider meshes can also be merged per layer into
 * MeshCollider objects. Cloned materials go into m_savedMaterials, which Combine sets and
 * releaseRes destroys, so releaseRes relies on a prior Combine.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CYBEVIK.Util
{

    /// <summary>
    /// Combine Meshes & Textures
    /// </summary>
    public class CYBEVIK_CombineObjects : CYBEVIK_CombineMeshes
    {

        public static int ShaderQueue_Background = 1000;
        public static int ShaderQueue_Geometry = 2000;
        public static int ShaderQueue_AlphaTest = 2450;
        public static int ShaderQueue_Transparent = 3000;
        public static int ShaderQueue_Overlay = 4000;


        /// <summary>
        /// Points to the list that receives each material clone made by CombineMeshes_ByType.
        /// Combine sets it to the caller's list, or to m_createdMaterials when none is given, and
        /// releaseRes destroys its contents.
        /// </summary>
        private List<UnityEngine.Object> m_savedMaterials;

        [SerializeField]
        [Tooltip("是否合并到新创建的目标游戏对象，这将卸载原始对象，释放旧资源")]
        public bool m_combineToNewGO = true;

        [SerializeField]
        [Tooltip("是否单独合并碰撞体")]
        public bool m_combineColliders = true;

        private List<UnityEngine.Object> m_createdMaterials = new List<UnityEngine.Object>();



        /// <summary>
        /// Upper bound passed to Texture2D.PackTextures; when the textures don't fit within it,
        /// PackTextures scales them down.
        /// </summary>
        [SerializeField]
        [Tooltip("最大合并尺寸")]
        public int m_maxTextureSize = 1024;

        [Tooltip("合并完成以后是否循环检测清除那些不可见单元")]
        [SerializeField]
        public bool m_recursiveCleanInvisible = true;



        /// <summary>拼接贴图</summary>
        public override GameObject Combine(List<UnityEngine.Object> assetsCreated = null)
        {
            if (assetsCreated != null)
            {
                m_savedMaterials = assetsCreated;
            } else
            {
                m_savedMaterials = m_createdMaterials;
            }

            // The array includes a filter on this object itself; filter2 lets the rendering loop
            // skip it so the object's own mesh is not merged into the result.
            MeshFilter[] filters = transform.GetComponentsInChildren<MeshFilter>();
            MeshFilter filter2 = transform.GetComponent<MeshFilter>();

            GameObject targetObj = this.gameObject;
            if (m_combineToNewGO)
            {
                // A new GameObject has no parent and an identity transform, so vertices baked in
                // world space still land where the originals were. It is also not under this
                // object, so it survives the DestroyImmediate at the end.
                targetObj = new GameObject(this.gameObject.name);
            }

            //整理待合并到游戏对象
            List<GameObject> allConbinedObjs = new List<GameObject>();
            // Grouping by shader rather than by material means different materials with one shader
            // share a merged mesh. Their main textures are atlased, but every other property comes
            // from the single material cloned for the group.
            Dictionary<Shader, List<MeshFilter>> dicWaitForCombined = new Dictionary<Shader, List<MeshFilter>>();
            for (int i = 0; i < filters.Length; i++)
            {
                MeshFilter filter = filters[i];
                if (filter == null || filter.sharedMesh == null) continue; //when pre Mesh is null can't be combine
                if (filter2 != null && filter.Equals(filter2)) continue; //不进行自身拼接

                MeshRenderer r = filter.GetComponent<MeshRenderer>();
                if (r == null) continue; //when target has no Mesh Render

                Material material = r.sharedMaterial;
                // Filters whose material has no main texture stay out of rendering groups and out
                // of allConbinedObjs, so they keep their components when the originals are
                // stripped.
                if (material == null || material.mainTexture == null) continue; //whem  material of MeshFilter is null
                Shader shader = material.shader;
                List<MeshFilter> combinerTargets;
                if (dicWaitForCombined.ContainsKey(shader))
                {
                    combinerTargets = dicWaitForCombined[shader];
                } else
                {
                    combinerTargets = new List<MeshFilter>();
                    dicWaitForCombined.Add(shader, combinerTargets);
                }
                combinerTargets.Add(filter);

                GameObject go = r.gameObject;
                // Each object is listed once. This list drives component removal and the first
                // invisible-object cleanup pass.
                if (!allConbinedObjs.Contains(go))
                    allConbinedObjs.Add(go);
            }



            // Collider groups are keyed by layer and take any filter whose object has a Collider,
            // whatever its renderer or material; unlike the loop above, this one does not skip the
            // object's own filter.
            Dictionary<int, List<MeshFilter>> dicWaitForCombinedColliders = new Dictionary<int, List<MeshFilter>>();
            if (m_combineColliders)
            {
                for (int i = 0; i < filters.Length; i++)
                {
                    MeshFilter filter = filters[i];
                    if (filter == null || filter.sharedMesh == null) continue; //when pre Mesh is null can't be combine

                    Collider cld = filter.GetComponent<Collider>();
                    if (cld == null) continue; //when target has no Collider

                    //碰撞体按Layer存放，整合碰撞体不需要依赖材质
                    int key = filter.gameObject.layer;
                    List<MeshFilter> combinerTargets;
                    if (dicWaitForCombinedColliders.ContainsKey(key))
                    {
                        combinerTargets = dicWaitForCombinedColliders[key];
                    } else
                    {
                        combinerTargets = new List<MeshFilter>();
                        dicWaitForCombinedColliders.Add(key, combinerTargets);
                    }
                    combinerTargets.Add(filter);
                }
            }


            //create new object to hold the combine results
            GameObject obj = new GameObject("__combined");
            Transform objTransform = obj.transform;
            objTransform.SetParent(targetObj.transform);

            int id = 0;
            //combine by group mesh
            foreach (var item in dicWaitForCombined)
            {
                // Each shader group gets its own "__mesh_N" part, and CombineMeshes_ByType may add
                // "_extend_" children to it when the group passes the vertex limit.
                GameObject part = new GameObject("__mesh_" + id);
                id++;
                Transform partTransform = part.transform;
                partTransform.SetParent(objTransform);

                CombineMeshes_ByType(part, item.Value, true);
                part.layer = this.gameObject.layer;//应用相同的Layer
            }



            if (m_combineColliders)
            {
                id = 0;
                foreach (var item in dicWaitForCombinedColliders)
                {
                    GameObject part = new GameObject("__collider_" + id);
                    id++;
                    Transform partTransform = part.transform;
                    partTransform.SetParent(objTransform);

                    // With false, CombineMeshes_ByType clones no material and packs no textures,
                    // so each container gets a MeshFilter and a MeshCollider but no MeshRenderer.
                    CombineMeshes_ByType(part, item.Value, false);
                    //设置Layer
                    int layer = item.Key;
                    part.layer = layer;

                    //处理子对象，效果同上
                    for (var i = 0; i < partTransform.childCount; i++)
                    {
                        var child = partTransform.GetChild(i);
                        child.gameObject.layer = layer;
                    }
                }
            }


            dicWaitForCombined.Clear();


            //清除所有网格及面片
            if (m_combineToNewGO)
            {
                // Destroys the original object and all its children at once. The "__combined"
                // holder survives because it sits under the new root, and the in-place cleanup
                // below runs only when m_combineToNewGO is false.
                DestroyImmediate(this.gameObject);
            } else
            {
                if (m_removeCombinededMeshFilter)
                {
                    // i holds the count and j walks the list. Only objects that went into a
                    // rendering group are stripped, and objects that contributed only colliders
                    // keep their filters.
                    for (int i = allConbinedObjs.Count, j = 0; j < i; j++)
                    {
                        GameObject go = allConbinedObjs[j];
                        if (go == null) continue;

                        MeshFilter f = go.GetComponent<MeshFilter>();
                        if (f == null) continue; //when pre Mesh is null can't be combine

                        if (m_removeCombinededMeshRenderer)
                        {
                            MeshRenderer r = go.GetComponent<MeshRenderer>();
                            if (r != null)
                            {
                                DestroyImmediate(r);
                            }
                        }

                        DestroyImmediate(f);
                    }//end of ->清除所有网格及面片
                }

                //清除可能不可见单元
                if (m_recursiveCleanInvisible)
                {
                    // With ignoreBeVisible true, leaf objects without a Collider are destroyed
                    // outright. Each remaining entry loses its MeshRenderer, and also its
                    // MeshFilter if it has no Collider.
                    ClearInvisibleGObjs(allConbinedObjs, true);

                    List<GameObject> daughter = Struct.Base.CYBEVIK_NodeUtil.ListChildrenGO_Recursive(this.gameObject.transform);
                    // The second pass covers all descendants but, with ignoreBeVisible false,
                    // destroys only leaves that have no Collider and could not render anyway.
                    ClearInvisibleGObjs(daughter, false);
                }//end of ->清除可能不可见单元

            }

            //清除缓冲
            Resources.UnloadUnusedAssets();

            if (AfterCombined != null)
            {
                AfterCombined();
            }


            // Returns the new root when combining into a new object; otherwise it returns the
            // "__combined" holder under this object.
            if (m_combineToNewGO)
            {
                return targetObj;
            } else
            {
                return objTransform.gameObject;
            }
        }//end of ->Combine


        /// <summary>
        /// 拼接目标物体的网格与材质信息
        /// </summary>
        /// <param name="target">目标</param>
        /// <param name="meshFilters">可能包含的网格</param>
        /// <param name="materialOrCollider">是：材质 否：碰撞体</param>
        protected void CombineMeshes_ByType(GameObject target, List<MeshFilter> meshFilters, bool materialOrCollider = true)
        {
            // objNames, allMeshCombine and, in material mode, allTXID are filled in step, with one
            // entry per accepted filter, so an index refers to the same source mesh in each. In
            // collider mode allTXID stays empty.
            List<string> objNames = new List<string>();
            List<CombineInstance> allMeshCombine = new List<CombineInstance>();
            List<Texture2D> allTexture = new List<Texture2D>();
            List<int> allTXID = new List<int>();
            Shader shader = null;
            Material combinedMaterial = null;
            foreach (MeshFilter filter in meshFilters)
            {
                if (filter == null) continue; //when pre Mesh is null can't be combine
                if (filter.sharedMesh == null) continue;


                Material material = null;
                if (materialOrCollider)
                {
                    MeshRenderer r = filter.GetComponent<MeshRenderer>();
                    if (r == null) continue; //when target has no Mesh Render

                    material = r.sharedMaterial;
                    if (material == null) continue; //whem  material of MeshFilter is null

                    //创建合并后的材质
                    if (combinedMaterial == null)
                    {
                        // Only the first valid material in the group is cloned. The clone is
                        // recorded in m_savedMaterials so releaseRes can destroy it, and its main
                        // texture is replaced below by the atlas.
                        combinedMaterial = GameObject.Instantiate(material);
                        m_savedMaterials.Add(combinedMaterial);
                    }

                    if (shader == null)
                    {
                        shader = material.shader;
                    }
                }

                CombineInstance ci = new CombineInstance();
                Mesh mesh = filter.sharedMesh;
                ci.mesh = mesh;
                Transform fTrans = filter.transform;
                ci.transform = fTrans.localToWorldMatrix;

                allMeshCombine.Add(ci);
                objNames.Add(fTrans.name);


                if (materialOrCollider)
                { //材质合并独有数据保存
                  //check if the texture has added
                    Texture2D keySample = material.mainTexture as Texture2D;
                    if (keySample != null)
                    {
                        if (!allTexture.Contains(keySample))
                        {
                            allTexture.Add(keySample);
                            allTXID.Add(allTexture.Count - 1);
                        } else
                        {
                            allTXID.Add(allTexture.IndexOf(keySample));
                        }
                    } else
                        allTXID.Add(-1);
                }

            } //end of ->合并材质的网格

            //packing textures of all this shader
            Texture2D packedDummy = null;
            Rect[] packedRects = null;
            if (materialOrCollider)
            {
                // PackTextures resizes this 2x1 texture into the atlas. It returns one rect per
                // input, in input order and in 0 to 1 UV space, so a rect's index matches the
                // allTexture slot stored in allTXID. Padding is 0, and the last argument makes the
                // atlas no longer readable.
                packedDummy = new Texture2D(2, 1);

                string texNames = "--------------packing Texture------------\n";
                foreach (var item in allTexture)
                {
                    texNames += item.name + "\n";
                }
                Debuger.CYBEVIK_Debug.Log(texNames);
                int maxSize = m_maxTextureSize;
                if (allTexture.Count > 1)
                {
                    packedRects = packedDummy.PackTextures(allTexture.ToArray(), 0, maxSize, true);
                    combinedMaterial.mainTexture = packedDummy;
                } else if (allTexture.Count == 1)
                { //处理作用范围内只有一张图片的情况
                    Texture2D onlyOneTx = allTexture[0];
                    packedRects = new Rect[1];
                    packedRects[0] = new Rect(0, 0, 1, 1);
                    combinedMaterial.mainTexture = onlyOneTx;
                }//end of ->if (allTexture.Count > 1) else(只有一张贴图)处理
            }



            CombineInstance[] meshCombines = allMeshCombine.ToArray();
            string[] names = objNames.ToArray();

            // Splits the meshes into consecutive runs that each stay below 65536 vertices, the
            // range of 16-bit mesh indices. Example with counts 40000, 30000 and 10000: at i=0 the
            // next mesh would make 70000, so mesh 0 is merged into target. "_extend_1" then
            // starts, and 30000 + 10000 stays under the limit, so at the last mesh meshes 1 and 2
            // are merged into it. A single mesh above the limit still forms its own run.
            int groupStartID = 0;
            int groupCount = 0;

            int groupVertexCount = 0;
            GameObject groupTarget = target;
            GameObject extendContainer = groupTarget;
            int extendContainerCount = 1;//延长容器使用系数

            for (int i = 0; i < meshCombines.Length; i++)
            {
                var meshGroup = meshCombines[i];
                groupVertexCount += meshGroup.mesh.vertexCount;
                groupCount++;

                //如果网络顶点数超过65536限制，就将该容器中的网络合并并强迫开启下一个容器
                bool forceCombined = false;
                // The last mesh always flushes the current run, so every mesh lands in some
                // container.
                if (i == meshCombines.Length - 1)
                {
                    forceCombined = true;
                } else
                {
                    var next = meshCombines[i + 1];
                    if (groupVertexCount + next.mesh.vertexCount >= 65536)
                    {
                        forceCombined = true;
                    }
                }

                //开始合成网格
                if (forceCombined)
                {
                    CombineMeshes_ByGroup(meshCombines, names, groupStartID, groupCount, extendContainer, combinedMaterial, allTXID, packedRects, materialOrCollider);
                    if (!materialOrCollider)
                    { //添加碰撞体
                        // In collider mode the collider is added after CombineMeshes_ByGroup has
                        // given the container its merged mesh filter.
                        MeshCollider meshCollider = extendContainer.AddComponent<MeshCollider>();
                    }

                    //还有剩余网格时，启用新的容器
                    if (i < meshCombines.Length - 1)
                    {
                        groupVertexCount = 0;
                        groupStartID = i + 1;
                        groupCount = 0;
                        // Each extra container is a child of the group's target, while the first
                        // run always goes into target itself.
                        extendContainer = new GameObject(groupTarget.name + "_extend_" + extendContainerCount);
                        extendContainer.transform.SetParent(groupTarget.transform);
                        extendContainerCount++;
                    }
                }
            }
        }//end of ->CombineMeshes_ByType




        protected void CombineMeshes_ByGroup(CombineInstance[] allMeshGroups, string[] allObjectNames, int startID, int count, GameObject target, Material combinedMaterial = null, List<int> allMeshTXIDs = null, Rect[] packedRegions = null, bool materialOrCollider = true)
        {
            //stored the original uvs before packing
            List<Vector2[]> allMeshOriginalUVs = new List<Vector2[]>();

            // Reads the original UVs of the slice startID to startID+count-1 before merging, and
            // totalUV sizes the combined UV array.
            int totalUV = 0;
            for (int i = startID; i < startID + count; i++)
            {
                Mesh mesh = allMeshGroups[i].mesh;
                Vector2[] uv = mesh.uv;
                allMeshOriginalUVs.Add(uv);
                totalUV += uv.Length;
            }

            Mesh combineMesh = new Mesh();
            CombineInstance[] combinedInstance = new CombineInstance[count];
            System.Array.Copy(allMeshGroups, startID, combinedInstance, 0, count);

            // CombineMeshes appends vertices in instance order, the same order the original UVs
            // were stored in, so the per-mesh UV runs written below line up with the merged
            // vertices.
            combineMesh.CombineMeshes(combinedInstance, this.m_mergeSubMeshes);


            if (combinedMaterial != null && allMeshTXIDs != null && packedRegions != null && materialOrCollider)
            {//为Mesh烘焙新UV(目前行为是使用贴图后固有贴图的方式)
             //create uv set for combined objects

                Vector2[] combinedUVs = new Vector2[totalUV];
                int ptr = 0;
                for (int idx = 0; idx < count; idx++)
                {
                    Vector2[] origUVs = allMeshOriginalUVs[idx];
                    int packedIndex = allMeshTXIDs[idx + startID];

                    // Only meshes whose texture slot has a packed rect get their UVs remapped
                    // here.
                    if (packedIndex >= 0 && packedIndex < packedRegions.Length)
                    {
                        Rect region = packedRegions[packedIndex];

                        //process every UVs
                        foreach (var orig in origUVs)
                        {
                            // Maps each source UV into the mesh's atlas rect. Example: a rect with
                            // xMin 0.5 and xMax 1 turns u = 0.2 into 0.6. Mathf.Lerp clamps t to
                            // 0..1, so source UVs outside that range land on the rect's edge.
                            combinedUVs[ptr].x = Mathf.Lerp(region.xMin, region.xMax, orig.x);
                            combinedUVs[ptr].y = Mathf.Lerp(region.yMin, region.yMax, orig.y);
                            ptr++;
                        }
                    }
                }

                combineMesh.uv = combinedUVs;
                //end of ->create uv set for combined objects
            }


            //target create mesh filter
            MeshFilter filter = target.GetComponent<MeshFilter>();
            // Adds a filter only when target lacks one, then points it at the merged mesh.
            if (filter == null)
            {
                filter = target.AddComponent<MeshFilter>();
            }
            filter.sharedMesh = combineMesh;

            // The renderer is added only when a material, texture ids and packed rects were all
            // supplied, which happens only in material mode with at least one texture; collider
            // targets get just the filter.
            if (combinedMaterial != null && allMeshTXIDs != null && packedRegions != null)
            {
                //target create mesh renderer
                MeshRenderer renderer = target.GetComponent<MeshRenderer>();
                if (renderer == null)
                {
                    renderer = target.AddComponent<MeshRenderer>();
                }
                renderer.sharedMaterial = combinedMaterial;
            }


        }




        /// <summary>
        /// 递归清除那些看不见的交互单元
        /// </summary>
        /// <param name="children"></param>
        /// <param name="ignoreBeVisible"></param>
        protected void ClearInvisibleGObjs(List<GameObject> children, bool ignoreBeVisible = false)
        {
            if (children == null) return;

            // After each destruction the scan restarts from the end. DestroyImmediate removes the
            // child at once, so its parent's childCount drops and the parent can qualify as a leaf
            // on the next pass. The loop ends after a full pass destroys nothing.
            bool recursiveClean = true;

            while (recursiveClean)
            {
                recursiveClean = false;

                for (var i = children.Count - 1; i >= 0; i--)
                {
                    var child = children[i];
                    int childCount = child.transform.childCount;
                    bool hasCollider = child.GetComponent<Collider>() != null;
                    bool couldBeVisible = CheckCouldBeVisible(child);
                    // Only leaves without a Collider are candidates, and removing the entry before
                    // destroying it keeps the list free of destroyed objects.
                    if ((childCount == 0 && !hasCollider))
                    {
                        if (!couldBeVisible || ignoreBeVisible)
                        {
                            children.RemoveAt(i);
                            DestroyImmediate(child);

                            recursiveClean = true;
                            break;
                        }
                    }

                    //将可见的对象的渲染器及Mesh信息网格讳去
                    if (ignoreBeVisible)
                    {
                        MeshRenderer r = child.GetComponent<MeshRenderer>();
                        DestroyImmediate(r);
                        if (!hasCollider)
                        {
                            MeshFilter mf = child.GetComponent<MeshFilter>();
                            DestroyImmediate(mf);
                        }
                    }

                }//end of -->for (var i = children.Count-1; i >= 0; i--)

            }

        }//end of ->ClearInvisibleGObjs

        /// <summary>
        /// 检测场景对象及Mesh信息及材质信息是否齐全
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        protected bool CheckCouldBeVisible(GameObject target)
        {
            // Returns true only when the object has a MeshFilter with a shared mesh, a
            // MeshRenderer and a shared material; the first missing piece returns false.
            MeshFilter f = target.GetComponent<MeshFilter>();
            if (f == null || f.sharedMesh == null)
            { //when pre Mesh is null can't be combine
                return false;
            }

            MeshRenderer r = target.GetComponent<MeshRenderer>();
            if (r == null)
            { //when target has no Mesh Render
                return false;
            }

            Material material = r.sharedMaterial;
            if (material == null)
            { //whem  material of MeshFilter is null
                return false;
            }

            return true;
        }//end of ->CheckCouldBeVisible



        public override void releaseRes()
        {
            base.releaseRes();
            // Destroys every asset in m_savedMaterials, the material clones made during Combine,
            // then unloads assets left unreferenced; the list itself is not cleared.
            for (int i = 0; i < m_savedMaterials.Count; i++)
            {
                UnityEngine.Object item = m_savedMaterials[i];
                DestroyImmediate(item);
            }
            Resources.UnloadUnusedAssets();
        }
    }//end of ->public class CYBEVIK_CombineObjects : CYBEVIK_CombineMeshes

}
