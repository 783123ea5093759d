namespace CYBEVIK.Struct.Base
{

	
	/// <summary>
	/// 用数组表达的栈
	/// </summary>
	public class CYBEVIK_Stack<T> {

		
		/// <summary>
		/// 数组存储
		/// </summary>
		private CYBEVIK_Array<T> m_stack;

		/// <summary>
		/// 构造函数
		/// </summary>
		public CYBEVIK_Stack()
		{
            // The field is always null in a fresh instance, so the check always passes.
            if (m_stack == null)
            {
                m_stack = new CYBEVIK_Array<T>(); 
            }
		}

		/// <summary>
		/// 入栈
		/// </summary>
		/// <param name="obj">要加入的数据</param>
		public void push(T obj)
		{
			m_stack.addElement(obj);
		}

		/// <summary>
		/// 出栈
		/// </summary>
		/// <returns>出栈的数据</returns>
		public T pop()
        {
            // The top of the stack is the last array slot, so push and pop only ever touch the
            // end.
            int len = m_stack.size() - 1;
            if (len < 0)
            {
                return default(T);
            }
            T temp = m_stack.elementAt(len);
            // elementAt and removeElementAt both run on the same index, so the returned item is
            // the one removed.
            m_stack.removeElementAt(len);
            return temp;
        }
		
		/// <summary>
		/// 返回栈顶元素
		/// </summary>
		/// <returns></returns>
		public T peek()
		{
			int len = m_stack.size()-1;
			if (len < 0)
			{
                return default(T);
			}
            T temp = m_stack.elementAt(len);
            return temp;
		}

		/// <summary>
		/// 栈是否为空
		/// </summary>
		/// <returns>true or false</returns>
		public bool isEmpty()
		{
			return m_stack.size() == 0;
		}

		/// <summary>
		/// 返回栈的大小
		/// </summary>
		/// <returns></returns>
		public int getSize()
		{
			return m_stack.size();
		}

		/// <summary>
		/// 清空栈数据
		/// </summary>
		 public virtual void clear()
		{
			if (m_stack != null)
			{
				m_stack.clear();
			}
		}

		/// <summary>
		/// 销毁栈数据
		/// </summary>
		public void destroy()
		{
			if (m_stack != null)
			{
				m_stack.destroy();
				m_stack = null;
			}
		}
	}
}
