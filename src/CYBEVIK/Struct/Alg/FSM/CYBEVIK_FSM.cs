using System.Collections.Generic;
using System;

namespace CYBEVIK.Struct.Alg.FSM
{
	/// <summary>
	/// 有限状态机（支持的情况参考UnityFSM和fast）
	/// </summary>
	/// <typeparam name="StateEnum"></typeparam>
	public class CYBEVIK_FSM<StateEnum>
	{
		/// <summary>
		/// States are created on demand by StateOf, so any enum value is a valid key.
		/// </summary>
		private Dictionary<StateEnum, CYBEVIK_State<StateEnum>> m_states = new Dictionary<StateEnum, CYBEVIK_State<StateEnum>>();
		
		private CYBEVIK_State<StateEnum> m_currentState;

		public System.Action<StateEnum, StateEnum> OnChangeState;
		/// <summary>
		/// Get a specific state by passing in its ID
		/// </summary>
		/// <param name="id">The enum ID of the state you want to get</param>
		/// <returns>The reference to the state</returns>
		public CYBEVIK_State<StateEnum> StateOf(StateEnum id) 
		{
			CYBEVIK_State<StateEnum> result = null;
			// A missing id always gets a new state, so StateOf and the indexer never return null.
			m_states.TryGetValue(id, out result);
			if (result == null)
			{
				result = new CYBEVIK_State<StateEnum>(id);
				m_states.Add(id, result);
			}
			return result;
		}

		/// <summary>
		/// Get a specific state by passing in its ID
		/// </summary>
		/// <param name="id">The enum ID of the state you want</param>
		public CYBEVIK_State<StateEnum> this[StateEnum id]
		{
			get
			{
				return StateOf(id);
			}
		}

		/// <summary>
		/// Set a state by passing in its ID
		/// </summary>
		/// <param name="newStateID">The enum ID of the state you want</param>
		public void SetState(StateEnum newStateID) 
		{
			// On the first transition there is no old state, so OnChangeState receives
			// default(StateEnum) as the old id.
			StateEnum oldStateID = default(StateEnum);
			if (m_currentState != null)
			    if (m_currentState.getID().Equals(newStateID))
					return;
			if (m_currentState != null)
			{
				oldStateID = m_currentState.getID();
				// Order on a change: the old state's Close, then the new state's Open, then
				// OnChangeState.
				m_currentState.Close();
			}
			m_currentState = StateOf(newStateID);
			if (m_currentState != null)
				m_currentState.Open();

            if (OnChangeState != null)
            {
                OnChangeState(oldStateID, newStateID);
            }
		}

		/// <summary>
		/// Get the State that is currently active
		/// </summary>
		public CYBEVIK_State<StateEnum> CurrentState() 
		{
			return m_currentState;
		}

        public StateEnum CurrentStateID()
        {
            if (m_currentState != null)
            {
                return m_currentState.getID();
            }
            return default(StateEnum);
        }

		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update() 
		{
			if (m_currentState != null) 
			{
				m_currentState.Update();
			}
		}
	}
}
