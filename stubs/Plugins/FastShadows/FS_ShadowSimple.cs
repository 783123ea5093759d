// Stand-in for FS_ShadowSimple (Fast Shadows).
using UnityEngine;

/// <summary>The blob-shadow component: looked up by SetShadowPos, nothing else read; draws nothing here.</summary>
public class FS_ShadowSimple : MonoBehaviour
{
}
