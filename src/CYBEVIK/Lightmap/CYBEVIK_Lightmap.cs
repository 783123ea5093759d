/*
 * Captures per-renderer lightmap assignments together with lightmap textures and fog settings in a
 * ScriptableObject, and writes them back at runtime. RestoreLightmapInfoToScene installs the fog
 * values and the lightmap texture array. RestoreLightmapInfoToGoNode then reassigns each
 * renderer's lightmap index and scale-offset by matching renderer names against the saved entries.
 * The saved indices point into LightmapSettings.lightmaps, so they only line up after the
 * scene-level restore has installed the matching array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Lightmap
{
    [System.Serializable]
    public class CYBEVIK_LightmapData
    {
        public string renderName;

        public int lightmapIndex;
        public Vector4 lightmapScaleOffset;

        public int realtimeLightmapIndex;
        public Vector4 realtimeLightmapScaleOffset;

        public CYBEVIK_LightmapData(UnityEngine.Renderer render)
        {
            renderName = render.name;

            lightmapIndex = render.lightmapIndex;
            lightmapScaleOffset = render.lightmapScaleOffset;

            realtimeLightmapIndex = render.realtimeLightmapIndex;
            realtimeLightmapScaleOffset = render.realtimeLightmapScaleOffset;
        }
    }

    public class CYBEVIK_LightmapDataHolder : ScriptableObject
    {
        public Texture2D[] lightmapFar;
        public Texture2D[] lightmapNear;

        public Color fogColor;
        public float fogDensity;

        public List<CYBEVIK_LightmapData> content = new List<CYBEVIK_LightmapData>();
    }


    public class CYBEVIK_Lightmap
    {
        public static void RestoreLightmapInfoToScene(CYBEVIK_LightmapDataHolder dataHolder)
        {

            if (dataHolder == null)
            {
                return;
            }

            RenderSettings.fogColor = dataHolder.fogColor;
            RenderSettings.fogDensity = dataHolder.fogDensity;

            // Array length follows lightmapFar; lightmapNear must have at least as many entries or
            // the loop throws.
            LightmapData[] datas = new LightmapData[dataHolder.lightmapFar.Length];

            for (int i = 0; i < dataHolder.lightmapFar.Length; ++i)
            {
                LightmapData tmp = new LightmapData();
                tmp.lightmapNear = dataHolder.lightmapNear[i];
                tmp.lightmapFar = dataHolder.lightmapFar[i];

                datas[i] = tmp;
            }

            LightmapSettings.lightmaps = datas;
        }

        public static void RestoreLightmapInfoToGoNode(GameObject cybevik_GoNode, CYBEVIK_LightmapDataHolder dataHolder)
        {
            if (cybevik_GoNode == null || dataHolder == null)
            {
                return;
            }

            Renderer[] renderers = cybevik_GoNode.GetComponentsInChildren<Renderer>();

            foreach (var renderer in renderers)
            {
                var renderName = renderer.name;

                // Matching is by renderer name only, so when several entries share a name the
                // first in the list is used for every renderer with that name.
                var da = dataHolder.content.Find(o=>o.renderName == renderName);

                // Renderers without a saved entry keep their current lightmap settings.
                if (da == null)
                {
                    continue;
                }

                renderer.lightmapIndex = da.lightmapIndex;
                renderer.lightmapScaleOffset = da.lightmapScaleOffset;
                renderer.realtimeLightmapIndex = da.realtimeLightmapIndex;
                renderer.realtimeLightmapScaleOffset = da.realtimeLightmapScaleOffset;
            }
        }
    }

}
