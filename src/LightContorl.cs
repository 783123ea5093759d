/*
 * Darkens the garage lighting for a timed effect and then restores it. Start records the starting
 * shadow ambient color, shadow contrast and global ambient intensity. BeforePlayTexiao jumps to a
 * dark state, PlayTexiao tweens back to the recorded values, and StopTexiao cancels the tweens and
 * snaps everything back. Start must have run before any of these three is called, because they all
 * use what it found and recorded.
 */
using UnityEngine;
using Pro.UI;
public class LightContorl : MonoBehaviour {
	private UnifiedShaderControl m_shadow;
	private Color m_init_color;
	private float m_init_light_shadow;
	private GameObject m_lights;
	private float m_startLightIntensity;
	private int m_light_tween_id;
	private int m_shadow_tween_id;
	// Use this for initialization
	void Start () {
		m_lights = Pro.UI.Menu.Inst.m_transform.Find("Enviroment/light").gameObject;
		if(m_lights == null)
		{
			Debug.LogError("Enviroment/light is null");
		}

		var shadow_trans = Pro.UI.Menu.Inst.m_transform.Find("VehicleShow/garageShadow");

		if(shadow_trans == null)
		{
			Debug.LogError("VehilceShow/garageShadow is null");
		}
		m_shadow = shadow_trans.GetComponent<UnifiedShaderControl>();

		if(m_shadow == null)
		{
			Debug.LogError("shadow control is null");
		}
	
		m_init_color = m_shadow.ambientColor;

		m_init_light_shadow = m_shadow.lightShadowsContrast;

		// This captured intensity is what PlayTexiao fades back to and what StopTexiao restores.
		m_startLightIntensity = RenderSettings.ambientIntensity;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BeforePlayTexiao(float lightIntensity, Color shadowColor)
	{
		m_shadow.ambientColor = shadowColor;
		// Zero contrast removes the light shadows while the scene is dark; PlayTexiao and
		// StopTexiao both put the recorded contrast back.
		m_shadow.lightShadowsContrast = 0f;
		m_lights.SetActive(false);
		RenderSettings.ambientIntensity = lightIntensity;
	}
	public void PlayTexiao(float lightIntensity, float lightTime, Color shadowColor)
	{   
		m_shadow.lightShadowsContrast = m_init_light_shadow;
		m_lights.SetActive(true);
		// Both tweens run on this GameObject over the same lightTime, and their ids are stored so
		// StopTexiao can cancel them mid-fade. For example, with lightIntensity 0.2, a recorded
		// intensity of 1.0 and lightTime 2, ambient intensity goes from 0.2 to 1.0 over 2 seconds.
		m_light_tween_id = LeanTween.value(this.gameObject, delegate(float temp) {
			RenderSettings.ambientIntensity = temp;
		}, lightIntensity, m_startLightIntensity, lightTime).id;
		m_shadow_tween_id = LeanTween.value( this.gameObject, delegate(Color col) {
			m_shadow.ambientColor = col;
		}, shadowColor, m_init_color, lightTime).id;
	}

	public void StopTexiao()
	{
		LeanTween.cancel(m_light_tween_id);
		LeanTween.cancel(m_shadow_tween_id);
		RenderSettings.ambientIntensity = m_startLightIntensity;
		m_shadow.ambientColor = m_init_color;
		m_shadow.lightShadowsContrast = m_init_light_shadow;
		m_lights.SetActive(true);
	}
	/// <summary>
	/// Sets flat white ambient light at intensity 0.6 and changes no instance state, so a later
	/// StopTexiao still resets intensity to the value Start recorded, not to 0.6.
	/// </summary>
	public static void configLight()
	{
		RenderSettings.ambientLight = Color.white;
		RenderSettings.ambientIntensity = 0.6f;
		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
	}
}
