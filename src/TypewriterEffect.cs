/*
 * Reveals a Text label's string a few characters at a time. It is driven by real time, so it keeps
 * running when game time is paused or scaled. OnStart strips fixed color tags from a copy of the
 * string and restarts the clock, and each Update shows a longer prefix of that copy. When the
 * prefix outgrows the string, the thrown exception ends typing, restores the full original text
 * with its tags, and marks the tutorial's typing as finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Pro.Datas;
using Pro.Masters;

/// <summary>
/// Simple script showing how to create a typewriter-like effect on labels.
/// </summary>
[RequireComponent(typeof(Text))]
[AddComponentMenu("Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
    /// <summary> Number of characters per second </summary>
    public int charsPerSecond = 4;

    private bool isActive;
    private float timer;
    private String words;
    private String replace_word;
    private Text mText;
    private string[] delete_word = new string[] { "<color=red>", "<color=green>", "<color=blue>", "</color>" };
    private float m_cur_time;
    private bool m_inited;

    void Start()
    {
        checkInit();
    }

    private void checkInit()
    {
        if (!m_inited)
        {
            GetComponent<Text>().text = string.Empty;
            timer = 0;
            // Kept at least 1 so that the revealed length keeps growing.
            charsPerSecond = Mathf.Max(1, charsPerSecond);
            
            //// Get text component
            mText = GetComponent<Text>() as Text;
            m_inited = true;
        }
    }

    /// <summary> Start the typing process from the beginning. </summary>
    public void OnStart(String word)
    {
        checkInit();
        words = word;
        replace_word = ReplaceWord(word);
        mText.text = string.Empty;
        timer = 0;
        isActive = true;
        m_cur_time = Time.realtimeSinceStartup;
    }

    /// <summary> 去除配置表里的颜色符</summary>
    private String ReplaceWord(String word)
    {
        String r_word = word;
        for (int i = 0; i < delete_word.Length; i++)
        {
            // Only the four exact tags listed are removed; any other rich-text tags stay in the
            // typed copy.
            if (word.Contains(delete_word[i]))
            {
                r_word = r_word.Replace(delete_word[i], string.Empty);
            }
        }
        return r_word;
    }

    private void OnStartWriter()
    {
        if (isActive)
        {
            try
            {
                //所用时间

                float cur_char_time = Time.realtimeSinceStartup - m_cur_time;
                m_cur_time = Time.realtimeSinceStartup;
                // The shown length is charsPerSecond times elapsed seconds, truncated. At 4 per
                // second after 1.3 seconds, 5 characters show.
                mText.text = replace_word.Substring(0, (int)(charsPerSecond * timer));
                timer += cur_char_time;    
            }
            catch (Exception)
            {
                OnFinish();
            }
           
        }
    }

    /// <summary>
    /// The text has finished printing.
    /// </summary>
    private void OnFinish()
    {
        isActive = false;
        timer = 0;
        mText.text = words;
        TutorialMaster.M_Inst.m_typing_finish = true;
    }

    void Update()
    {
        OnStartWriter();      
    }
}
