/*
 * Looks up skill icon sprites by name in a serialized array. Each hit is cached in a dictionary,
 * so later lookups skip the linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSuit : MonoBehaviour {

    [Tooltip("所有技能图标")]
    [SerializeField]
    private Sprite[] m_all_icons;

    [System.NonSerialized]
    [Tooltip("所有技能和套装")]
    private Dictionary<string, Sprite> m_allIcons = new Dictionary<string, Sprite>();


    public static SkillSuit M_Inst;
    public static SkillSuit Inst
    {
        get 
        {
            // Found on first use as the first SkillSuit among the children of TopRoot, then
            // reused.
            if (M_Inst == null)
            {
                M_Inst = CYBEVIK.Struct.Base.CYBEVIK_NodeUtil.TopRoot.GetComponentInChildren<SkillSuit>();
            }
            return M_Inst;
        }
    }

    public Sprite GetSprite(string iconName)
    {
        Sprite icon = null;
        if (iconName == null) return null;
        m_allIcons.TryGetValue(iconName, out icon);

        // Names that are not in the array are never cached, so every lookup for them scans the
        // whole array again and returns null.
        if (icon == null)
        {
            for (int i = 0; i < m_all_icons.Length; i++)
            {
                if (iconName.Equals(m_all_icons[i].name))
                {
                    icon = m_all_icons[i];
                    break;
                }
            }

            if (icon != null)
            {
                m_allIcons.Add(iconName, icon);
            }
        }
        return icon;
    }
}
