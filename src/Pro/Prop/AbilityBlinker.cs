/*
 * Fans up to five blink icons around a shared parent to show abilities that just fired. init must
 * run first to build the icon pool. Each show call then assigns icons in order and spreads them
 * symmetrically around zero degrees.
 */
using UnityEngine;
namespace Pro.Prop
{
    public class AbilityBlinker
    {
        AbilityBlinkerIcon[] m_icons;

        float m_angle = 20;

        public AbilityBlinker()
        {

        }

        public void init(Transform parentTransform)
        {
            m_icons = new AbilityBlinkerIcon[5];
            for(int i=0;i< m_icons.Length;i++)
            {
                m_icons[i] = new AbilityBlinkerIcon();
                m_icons[i].init(parentTransform);
            }
        }

        /// <summary>
        /// Icons sit 20 degrees apart. For example, three abilities give an offset of 40 and a
        /// start of -20, so the icons sit at -20, 0 and 20 degrees. Abilities past the fifth get no
        /// icon.
        /// </summary>
        public void show(params AbilityBase[] abilities)
        {
            int iCount = Mathf.Min(abilities.Length, m_icons.Length);
            float fOffsetAngle = (iCount-1)*m_angle;
            float fStartAngle = -fOffsetAngle * 0.5f;

            for (int i = 0; i < iCount; i++)
            {
                AbilityBase ability = abilities[i];
                AbilityBlinkerIcon icon = m_icons[i];
                icon.show(ability, fStartAngle);
                fStartAngle += m_angle;
            }

        }
    }
}
