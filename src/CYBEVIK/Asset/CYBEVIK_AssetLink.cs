using System;
using UnityEngine;

namespace CYBEVIK.Asset
{
    /// <summary>
    /// One named asset of a CYBEVIK_AssetLinker.
    /// </summary>
    [Serializable]
    public class CYBEVIK_AssetLink
    {
        [SerializeField, TooltipAttribute("资源名称")] public string m_name;
        [SerializeField, TooltipAttribute("资源")] public UnityEngine.Object m_asset;
    }
}
