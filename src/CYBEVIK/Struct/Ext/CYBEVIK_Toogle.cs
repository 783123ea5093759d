/*
 * A reference-counted on/off switch. Each MarkOn adds a mark and switches on at the first one, and
 * each MarkOff removes a mark. It switches off only when no marks remain and CouldClose, if set,
 * agrees, and OnToogle fires only on an actual change of state.
 */
using System;
using UnityEngine;

namespace CYBEVIK.Struct.Ext
{
    public class CYBEVIK_Toogle
    {
        //当前状态
        private ToogleState m_currentState;
        public ToogleState State { get { return m_currentState; } }

        //Off or On
        public Action<bool> OnToogle;

        //标记
        private CYBEVIK_Tick m_markTick = new CYBEVIK_Tick();

        /// <summary>
        /// Consulted only when closing. Returning false keeps the state On even with no marks left,
        /// until a later CheckClose succeeds.
        /// </summary>
        public Func<bool> CouldClose;

        //----------------------加减标记---------------------
        public bool MarkOn()
        {
            m_markTick.Increase();
            // Going from 0 marks to 1 switches the state On and returns true. Further marks only
            // add to the count, so a second MarkOn returns false.
            if (m_markTick >= 1 && m_currentState != ToogleState.On)
            {
                m_currentState = ToogleState.On;
                if (OnToogle!=null) OnToogle(true);
                return true;
            }
            return false;
        }

        public bool MarkOff()
        {
            m_markTick.Decrease();
            return CheckClose();
        }

        public bool CheckClose()
        {
            // Two MarkOn calls need two MarkOff calls before closing. The first MarkOff leaves a
            // count of 1 and returns false.
            if (m_currentState == ToogleState.Off || m_markTick > 0)
                return false;
            bool canClose = true;
            if (CouldClose != null) canClose = CouldClose();
            if (canClose)
            {
                m_currentState = ToogleState.Off;
                if (OnToogle != null) OnToogle(false);
                return true;
            }
            return false;
        }
    }
}
