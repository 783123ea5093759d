/*
 * Plays a light effect: it prepares the scene's light control with m_lightIntensity and
 * m_shadow_color and plays the blue_light particles. After m_dark_time seconds it has the light
 * control run its effect over m_lightTime. Disabling the object cancels the pending step, stops
 * the particles and tells the light control to stop, and enabling it again replays the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObritiaTexiao : MonoBehaviour
{
    /// <summary>
    /// 环境光强度
    /// </summary>
    [Tooltip("环境光强度")]
    public float m_lightIntensity;
    /// <summary>
    /// 变亮需要的时间
    /// </summary>
    [Tooltip("变亮需要的时间")]
    public float m_lightTime;
    /// <summary>
    /// 环境光黑暗的时间
    /// </summary>
    [Tooltip("环境光黑暗的时间")]
    public float m_dark_time;

    private bool m_firstOnEnable;
    private Transform m_transform;
    private ParticleSystem m_lightPart;
    private Coroutine m_lightRoutine;

    void Start()
    {
        m_lightctrl = Pro.UI.Menu.Inst.m_transform.Find("VehicleShow/ShowPlat").GetComponent<LightContorl>();
        m_transform = transform;
        m_lightPart = m_transform.Find("blue_light").GetComponent<ParticleSystem>();
        PlayTexiao();
        // This is set after the first play so that OnEnable, which Unity calls before Start, only
        // replays once the references exist.
        m_firstOnEnable = true;
    }
    private LightContorl m_lightctrl;
    /// <summary>
    /// 阴影变暗的颜色
    /// </summary>
    [Tooltip("阴影变暗的颜色")]
    public Color m_shadow_color;
    // Update is called once per frame
    void Update ()
    {
		
	}

    private IEnumerator ChangeLightIntensity()
    {
        yield return new WaitForSeconds(m_dark_time);
        m_lightctrl.PlayTexiao(m_lightIntensity,m_lightTime, m_shadow_color);
    }
    public void PlayTexiao()
    {
        m_lightctrl.BeforePlayTexiao(m_lightIntensity,m_shadow_color);
        m_lightPart.Play();
        m_lightRoutine = StartCoroutine(ChangeLightIntensity());
    }
    public void StopTexiao()
    {
        // Each step is guarded, so calling this before Start skips every step.
        if (m_lightRoutine != null)
        {
            StopCoroutine(m_lightRoutine);
            m_lightRoutine = null;
        }
        if(m_lightPart != null && m_lightPart.isPlaying)
        {
            m_lightPart.Stop();
        }
        if(m_lightctrl != null)
        {
            m_lightctrl.StopTexiao();
        }
        
    }

    public void OnEnable()
    {
        if (m_firstOnEnable)
        {
            PlayTexiao();
        }
    }

    public void OnDisable()
    {
        StopTexiao();
    }
}
