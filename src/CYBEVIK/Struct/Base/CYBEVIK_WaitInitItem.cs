/*
 * Pairs an initializer with the init stage to wait for, and isInited reports whether that
 * initializer has reached that stage.
 */
namespace CYBEVIK.Struct.Base
{
    public class CYBEVIK_WaitInitItem
    {
        public CYBEVIK_BehaviourBase m_initer;
        public CYBEVIK_InitState m_waitProcess;

        public CYBEVIK_WaitInitItem(CYBEVIK_BehaviourBase initer, CYBEVIK_InitState waitProcess)
        {
            m_initer = initer;
            m_waitProcess = waitProcess;
        }

        public bool isInited()
        {
            // Returns true only when the initializer is present and the flag for the awaited stage
            // is set. Any other stage value, or a null initializer, gives false.
            if (m_initer != null)
            {
                if (m_waitProcess == CYBEVIK_InitState.SelfInited && m_initer.IsSelfInited)
                {
                    return true;
                }
                else if (m_waitProcess == CYBEVIK_InitState.AllInited && m_initer.IsAllInited)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
