/*
 * Shared base for passive abilities that hand the vehicle something; setGotTime stores the real
 * time since startup of the last grant.
 */
using UnityEngine;
using CYBEVIK;
namespace Pro.Prop
{
    public abstract class GotSomething : Ability_Passive
    {
        protected GotSomething()
        {

        }

        float m_lastGotTime = 0f;

        protected void setGotTime()
        {
            m_lastGotTime = CYBEVIK.App.CYBEVIK_App.realtimeSinceStartup;
        }
    }
}
