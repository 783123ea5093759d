/*
 * Static helpers that change a model's look and physics at run time. ReplaceView uses GetPath to
 * resolve a source child and a target child by relative path, then copies the source's material
 * and mesh onto the target. ChangeMeshesColor overwrites the vertex colours of the meshes under a
 * transform. SetPhysicMaterial gives colliders on chosen layers a physics material. No state is
 * kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Util
	{
    /// <summary>
    /// 用于动态更改机型的处理器
    /// </summary>
    public class CYBEVIK_ModelProcessor
        {
        /// <summary>
        /// There is no state to set up; every other member of this class is static.
        /// </summary>
        public CYBEVIK_ModelProcessor()
            {
            }
        /// <summary>
        /// 将A物体下的指定资源替换到B物体
        /// </summary>
        /// <param name="_from"></param>
        /// <param name="pathFrom"></param>
        /// <param name="_to"></param>
        /// <param name="pathTo"></param>
        public static void ReplaceView(GameObject _from, string pathFrom, GameObject _to, string pathTo)
			{
            if( _from == null || _to == null)
                {
                return;
                }
            // Either null object ends the call before its transform is read.
            ReplaceView(_from.transform, pathFrom, _to.transform, pathTo);
			}
        /// <summary>
        /// 将A物体下的指定资源替换到B物体
        /// </summary>
        /// <param name="_from"></param>
        /// <param name="pathFrom"></param>
        /// <param name="_to"></param>
        /// <param name="pathTo"></param>
        public static void ReplaceView(Transform _from, string pathFrom, Transform _to, string pathTo)
            {
            Transform _fromTrans, _toTrans;
            // If either path cannot be resolved, at least one output is null and nothing is
            // copied.
            GetPath(_from, pathFrom, _to, pathTo, out _fromTrans, out _toTrans);
            if (_fromTrans != null && _toTrans != null)
                {
                MeshRenderer fromMeshRenderer = _fromTrans.GetComponent<MeshRenderer>();
                MeshRenderer toMeshRenderer = _toTrans.GetComponent<MeshRenderer>();
                if (fromMeshRenderer != null && toMeshRenderer != null)
                {
                    // Only the renderer's primary material is replaced. The source is read through
                    // sharedMaterial, so no material instance is created on it.
                    toMeshRenderer.material = fromMeshRenderer.sharedMaterial;
                    }

                MeshFilter fromMeshFilter = _fromTrans.GetComponent<MeshFilter>();
                MeshFilter toMeshFilter = _toTrans.GetComponent<MeshFilter>();
                if (fromMeshFilter != null && toMeshFilter != null)
                {
                    // sharedMesh is read so the source's mesh is not duplicated, and the target
                    // receives that same mesh.
                    toMeshFilter.mesh = fromMeshFilter.sharedMesh;
                    }
                }
            }
        protected static void GetPath(Transform _from, string pathFrom, Transform _to, string pathTo, out Transform _fromTrans, out Transform _toTrans)
            {
            _fromTrans = null;
            _toTrans = null;
            if (_from == null || _to == null)
                {
                return;
                }

            _fromTrans = _from;
            // A null or empty path means the root transform itself; Transform.Find returns null
            // when the path does not exist.
            if (pathFrom != null && pathFrom.Length > 0)
                {
                _fromTrans = _from.Find(pathFrom);
                }
            _toTrans = _to;
            if (_toTrans != null && pathTo != null && pathTo.Length > 0)
                {
                _toTrans = _to.Find(pathTo);
                }
            }
        /// <summary>
        /// 动态更改网格的顶点色
        /// !!!!!!!!!!!!
        /// 只能对静态网格体生效
        /// !!!!!!!!!!!!
        /// </summary>
        /// <param name="_tran"></param>
        /// <param name="targetColor"></param>
        public static Mesh[] ChangeMeshesColor(Transform _tran, Color targetColor)
            {
            if( _tran == null)
                {
                return null;
                }
            // Inactive children are left out, because no includeInactive argument is passed.
            MeshFilter[] mfs = _tran.GetComponentsInChildren<MeshFilter>();
            List<Mesh> meshes = new List<Mesh>();
            for (int i = 0; i < mfs.Length; i++)
                {
                MeshFilter mf = mfs[i];
                if (mf != null)
                    {
                    // The shared mesh asset is edited, so every object using it shows the new
                    // colour. A mesh used by several filters is recoloured, and listed, once per
                    // filter.
                    Mesh mesh = mf.sharedMesh;
                    if (mesh != null)
                        {
                        Color[] meshColors = mesh.colors;
                        if (meshColors.Length == 0)
                            {
                            // A mesh without vertex colours gets one colour slot per vertex, e.g.
                            // 24 vertices give 24 entries.
                            meshColors = new Color[mesh.vertices.Length];
                            }
                        for (int j = 0; j < meshColors.Length; j++)
                            {
                            meshColors[j] = targetColor;
                            }
                        mesh.colors = meshColors;
                        meshes.Add(mesh);
                        }
                    }
                }

            return meshes.ToArray();
            }
        /// <summary>
        /// 改变对象中的碰撞体的物理材质
        /// </summary>
        /// <param name="target"></param>
        /// <param name="layerMask"></param>
        /// <param name="material"></param>
        public static void SetPhysicMaterial(GameObject target, int layerMask, PhysicMaterial material)
            {
            if( target == null)
                {
                return;
                }
            Collider[] cols = target.GetComponentsInChildren<Collider>();
            foreach (Collider col in cols)
                {
                // Tests the bit for the collider's layer: layer 8 passes when the mask has 1 << 8
                // = 256 set, and a mask of -1 admits every layer.
                if ((layerMask & (1 << col.gameObject.layer)) != 0)
                    {
                    col.material = material;
                    }
                }
            }
        }
	}
