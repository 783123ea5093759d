/*
 * Per-object inspector values for a directional light's shadow projection: an aspect ratio and an
 * orthographic size, held without logic.
 */
using UnityEngine;

/// <summary>
/// 方向光投照阴影的相关参数
/// 注意，这里和世界雾，因为雾影响的是整体场景，而这里的shadowParam只能影响其挂载物体
/// 的部分区域，这也是用时要注意的。
/// </summary>
public class ShadowParams : MonoBehaviour {
	[Tooltip("纵横比")]
	[SerializeField]
	public float m_aspectRatio = 1.0f;

	[SerializeField]
	[Tooltip("投影尺寸")]
	public float m_orthographicSize = 2.0f;
}
