/*
 * A reusable blink icon. init builds a rotatable "blink" root under the parent and loads the blink
 * effect prefab beneath it. show turns that root to the given angle, swaps in the ability's sprite
 * and restarts the "raise" animation. init must be called before show or setSprite.
 */
using UnityEngine;
using CYBEVIK.Math;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using CYBEVIK.Data;
using CYBEVIK.App;
namespace Pro.Prop
{
	public class AbilityBlinkerIcon
	{
        Transform m_blinkRoot;
        GameObject m_blinkGO;
        SpriteRenderer m_blinkRender;
        Animator m_nimator;

        public AbilityBlinkerIcon()
        {

        }


        public void init(Transform parentTransform)
        {
            GameObject goRoot = new GameObject("blink");
            m_blinkRoot = goRoot.transform;
            m_blinkRoot.SetParent(parentTransform);
            m_blinkRoot.localPosition = CYBEVIK_TransformUtil.Vector3_zero;
            m_blinkRoot.localRotation = CYBEVIK_TransformUtil.Quaternion_zero;
            m_blinkGO = CYBEVIK_Resource.LoadGameObject("effects/AbilityIconBlink", m_blinkRoot);
            m_blinkGO.transform.localPosition = CYBEVIK_TransformUtil.Vector3_zero;
            m_blinkGO.transform.localRotation = CYBEVIK_TransformUtil.Quaternion_zero;

            m_blinkRender = m_blinkGO.GetComponent<SpriteRenderer>();
            m_nimator = m_blinkGO.GetComponent<Animator>();
            // The Animator is stopped here so the effect stays idle until show plays it.
            m_nimator.Stop();

            m_blinkGO.transform.localScale = 1f * CYBEVIK_TransformUtil.Vector3_one;
        }

        public void setSprite(Sprite sprite)
        {
            m_blinkRender.sprite = sprite;
        }

        public void show(AbilityBase ability, float angle)
        {
            // Rotating the root about the forward axis swings the prefab around the parent, which
            // is how AbilityBlinker fans the icons out.
            m_blinkRoot.localRotation = Quaternion.AngleAxis(angle,CYBEVIK_TransformUtil.Vector3_forward);

            m_nimator.Stop();
            setSprite(SkillSuit.Inst.GetSprite(ability.getData().m_abilityIcon));

            // Rebind resets the Animator to its default state, so "raise" replays from the start
            // even if an earlier blink was still running.
            m_nimator.Rebind();
            m_nimator.Play("raise");
        }
    }

}
