/*
 * Drives one active ability. setAbility binds the ability and an optional cooldown image, Update
 * fills the image as the cooldown runs and ticks the ability, and tryActive fires the ability once
 * the cooldown is full.
 */
using UnityEngine;

using CYBEVIK.App;

using Pro.Datas;
using Pro.Drive;
using Pro.Prop;
using Pro.Masters;

public class AbilityController : MonoBehaviour
{
	#region ==== data
	protected Ability_Active m_ability;
	protected float m_coolDownTime;
	protected float m_coolDownTick;
	
	protected UnityEngine.UI.Image m_image;
	#endregion

	public new void setAbility(Ability_Active ability, UnityEngine.UI.Image uiImage)
	{
		m_ability = ability;
		m_image = uiImage;
		if (m_ability == null) {
			if (m_image != null) {
				m_image.enabled = false;
			}
			m_coolDownTime = float.MaxValue;
		}
		else {
			m_coolDownTime = m_ability.getCoolDownTime();
			if (m_image != null) {
				m_image.enabled = true;
				m_image.sprite = SkillSuit.Inst.GetSprite(ability.getData().m_abilityIcon);	
			}
		}
		// Starting at zero means a newly set ability begins fully on cooldown.
		m_coolDownTick = 0f;
	}

	protected void Update()
	{
		// operation
		if (m_ability == null)	return;
		if (m_coolDownTick < m_coolDownTime) {
			m_coolDownTick += CYBEVIK_App.deltaTime;
			m_coolDownTick = Mathf.Clamp(m_coolDownTick, 0f, m_coolDownTime);
		}
		float fill = 0f;
		if (m_coolDownTime > 0) {
			// Fill is the elapsed fraction, e.g. 1 s of a 4 s cooldown gives 0.25.
			fill = m_coolDownTick/m_coolDownTime;
		}
		if (m_image != null && m_image.fillAmount != fill) {
			m_image.fillAmount = fill;
		}

		m_ability.OnUpdate();
	}

	public void tryActive()
	{
        // A zero cooldown never passes this check, so such an ability cannot be fired from here.
        if (m_ability != null && m_coolDownTime > 0) {
			if (m_coolDownTick >= m_coolDownTime) {
				m_coolDownTick = 0;
				m_ability.Active();
			}
		}
	}
}
