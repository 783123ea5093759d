using System;
namespace CYBEVIK.Struct.Alg.FSM
{
    /// <summary>
    /// 状态机运行状态
    /// </summary>
	public class CYBEVIK_State<StateEnum>
	{
		/// <summary>
		/// Each callback is optional; a state with none of them set does nothing.
		/// </summary>
		public Action OnOpen;
		public Action OnClose;
		public Action OnUpdate;

		private StateEnum m_ID;

		public CYBEVIK_State(StateEnum id)
		{
			m_ID = id;
		}

		public StateEnum getID()
		{
			return m_ID;
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		public void Open() 
		{
			if (OnOpen != null)
			{
				OnOpen();
			}
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public void Close() 
		{
			if (OnClose != null)
			{
				OnClose();
			}
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update() 
		{
			if (OnUpdate != null)
			{
				OnUpdate();
			}
		}
	}

}
