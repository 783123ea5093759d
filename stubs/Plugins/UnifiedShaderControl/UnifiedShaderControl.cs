// Stand-in for UnifiedShaderControl (a shader-settings component from outside the project).
using UnityEngine;

/// <summary>Shared shader settings: holds the values LightContorl sets; draws nothing here.</summary>
public class UnifiedShaderControl : MonoBehaviour
{
    public Color ambientColor;
    public float lightShadowsContrast;
}
