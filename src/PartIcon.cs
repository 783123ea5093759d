/*
 * Maps a numeric part id to an icon sprite from one of six arrays filled in the inspector. The
 * sprites are reached through a static instance, which is found by GameObject name on first use
 * unless it has been assigned.
 */
using UnityEngine;

public class PartIcon : MonoBehaviour
{
    [SerializeField]
    [Tooltip("前轮图标，需对应id")]
    protected Sprite[] m_front;

    [SerializeField]
    [Tooltip("后轮图标，需对应id")]
    protected Sprite[] m_rear;

    [SerializeField]
    [Tooltip("电池图标，需对应id")]
    protected Sprite[] m_battery;

    [SerializeField]
    [Tooltip("马达图标，需对应id")]
    protected Sprite[] m_motor;

    [SerializeField]
    [Tooltip("车壳图标，需对应id")]
    protected Sprite[] m_shell;

	[SerializeField]
    [Tooltip("车壳图标，需对应id")]
    protected Sprite[] m_money;

    private static PartIcon m_instance;

    public static PartIcon Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = GameObject.Find("PartIcon").GetComponent<PartIcon>();
            }
            return m_instance;
        }

        set
        {
            m_instance = value;
        }
    }

    public Sprite GetSprite(int id)
    {
        // The thousands digit picks the array and the rest picks the index, both counted from 1:
        // id 2003 gives first 1 and second 2, so the result is m_rear[2].
        int first = id / 1000 - 1;
        int second = id % 1000 - 1;

        if (first == 0 && second < m_front.Length)
        {
            return m_front[second];
        }

        if (first == 1 && second < m_rear.Length)
        {
            return m_rear[second];
        }

        if (first == 2 && second < m_battery.Length)
        {
            return m_battery[second];
        }

        if (first == 3 && second < m_motor.Length)
        {
            return m_motor[second];
        }

        if (first == 4 && second < m_shell.Length)
        {
            return m_shell[second];
        }

		if (first == 5 && second < m_money.Length)
        {
            return m_money[second];
        }

        // Reached when the category is outside 0 to 5 or the index is past the end of its array.
        return null;
    }
}
