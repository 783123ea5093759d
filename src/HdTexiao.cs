/*
 * Plays a timed lighting effect on the vehicle showcase. Starting it darkens the scene at once
 * through the showcase's LightContorl and plays the child "fire" particles; after m_dark_time
 * seconds LightContorl fades the light back over m_lightTime. Disabling the object stops the wait,
 * the particles and any fade, and restores the lighting. The static m_is_hd is true while the
 * effect is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pro.UI;
public class HdTexiao : MonoBehaviour {

	[Tooltip("环境光强度")]
	public float m_lightIntensity;

	[Tooltip("变亮需要的时间")]
	public float m_lightTime;

	[Tooltip("环境光黑暗的时间")]
	public float m_dark_time;

	[Tooltip("阴影变暗的颜色")]
	public Color m_shadow_color;

	public static bool m_is_hd = false;

	private bool m_firstOnEnable;

	private Transform m_transform;
	private ParticleSystem m_fire;
	private LightContorl m_lightctrl;
	private Coroutine m_light_coroutine;
	// Use this for initialization
	void Start () {
		m_transform = this.transform;
		m_lightctrl = Pro.UI.Menu.Inst.m_transform.Find("VehicleShow/ShowPlat").GetComponent<LightContorl>();
		m_fire = m_transform.Find("fire").GetComponent<ParticleSystem>();
		PlayTexiao();
		m_firstOnEnable = true;
		m_is_hd = true;
	}

	IEnumerator ChangeLightIntensity()
	{
		yield return new WaitForSeconds(m_dark_time);
		m_lightctrl.PlayTexiao(m_lightIntensity, m_lightTime, m_shadow_color);
	}

	public void PlayTexiao()
	{   
		m_lightctrl.BeforePlayTexiao(m_lightIntensity, m_shadow_color);
		m_fire.Play();

		// The handle is kept so StopTexiao can cancel the wait before the fade starts.
		m_light_coroutine = StartCoroutine( ChangeLightIntensity());

	}

	public void StopTexiao()
	{
		if(m_light_coroutine != null)
		{
			StopCoroutine(m_light_coroutine);
			m_light_coroutine = null;
		}

		if(m_fire != null && m_fire.isPlaying)
		{
			m_fire.Stop();
		}

		if(m_lightctrl != null)
		{
			m_lightctrl.StopTexiao();
		}

	}

	/// <summary>
	/// On first activation OnEnable runs before Start, while m_firstOnEnable is still false, so
	/// Start plays the effect that time and OnEnable plays it only on later re-enables.
	/// </summary>
	public void OnEnable()
	{   
		if(m_firstOnEnable == true)
		{
			PlayTexiao();
			m_is_hd = true;
		}
	}

	public void OnDisable()
	{
		StopTexiao();
		m_is_hd = false;
	}
}
