/*
 * Component that holds serialized asset references so the assets are included when content is
 * packed.
 */
using UnityEngine;

namespace CYBEVIK.Asset
{
    public class CYBEVIK_ForPackAssets : MonoBehaviour
    {
        //--仅用于声明引用，当AssetHelper将所有要用到的资源预置丢到这里时
        //--那么等打包时，这些预置就会被打包，后面就碰本地或下载里去获取确实的资源体了
        [SerializeField]
        [TooltipAttribute("建立一系列Prefab引用，使得以下资源列表将被打入包裹")]
        public UnityEngine.Object[] m_assets;
    }
}
