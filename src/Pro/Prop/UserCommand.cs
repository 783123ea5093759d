/*
 * A one-shot command latch that goes from Empty to Trigered to Processed and back to Empty. A
 * pressed button or a call to trigger() fires it, the consumer calls process(), and Update re-arms
 * it. A key command re-arms when its button is released, and a timed command re-arms once its
 * recover time has passed.
 */
namespace Pro.Prop
{
    using CYBEVIK.App;
    using CYBEVIK.CrossPlatformInput;
    using UnityEngine;

    public class UserCommand
    {
        protected CMD_State m_state;
        protected string m_keyName;
        /// <summary>
        /// -1 marks a command that re-arms when its key is released; the float constructor sets a
        /// time instead.
        /// </summary>
        protected float m_recoverTime = -1;
        protected float m_recoverTimeTick;

        public UserCommand(string keyName)
        {
            this.m_keyName = keyName;
        }

        /// <summary>
        /// No key name is set, so only trigger() fires this command, and it re-arms after the given
        /// time.
        /// </summary>
        public UserCommand(float recoverTime)
        {
            this.m_recoverTime = recoverTime;
        }

        /// <summary>
        /// While the command is triggered but not yet processed, Update leaves it alone, so it
        /// holds until process() is called.
        /// </summary>
        public void Update()
        {
            if (this.m_state == CMD_State.Empty)
            {
                if (this.m_keyName != null && CrossPlatformInputManager.IsButtonPressed(this.m_keyName))
                {
                    this.trigger();
                }
            }
            else if (!this.isTriggered && this.m_state == CMD_State.Processed)
            {
                if (this.m_recoverTime < 0)
                {
                    if (this.m_keyName != null && !CrossPlatformInputManager.IsButtonPressed(this.m_keyName))
                    {
                        this.setCMDState(CMD_State.Empty);
                    }
                }
                else
                {
                    this.m_recoverTimeTick += CYBEVIK_App.deltaTime;
                    // The test is strictly greater; e.g. a recover time of 0.5 at 0.25 per frame
                    // re-arms on the third frame after processing.
                    if (this.m_recoverTimeTick > this.m_recoverTime)
                    {
                        this.m_recoverTimeTick = 0;
                        this.setCMDState(CMD_State.Empty);
                    }
                }
            }
        }

        protected void setCMDState(CMD_State state)
        {
            this.m_state = state;
            if (state == CMD_State.Empty)
            {
                // Clearing the tick here makes each recovery start from zero.
                this.m_recoverTimeTick = 0;
            }
        }

        #region 封装

        public bool isTriggered
        {
            get
            {
                return this.m_state == CMD_State.Trigered;
            }
        }

        public void trigger()
        {
            if (this.m_state == CMD_State.Empty)
            {
                this.setCMDState(CMD_State.Trigered);
            }
        }

        public void process()
        {
            if (this.isTriggered)
            {
                // Only a triggered command moves to Processed, so process() on an idle command
                // does nothing.
                this.m_state = CMD_State.Processed;
            }
        }
        #endregion

    }
}
