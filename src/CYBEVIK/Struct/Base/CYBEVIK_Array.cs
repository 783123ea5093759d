using System;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Struct.Base
{
	/// <summary>
	/// 支持任意类型的通用自适应数组
	/// </summary>
	public class CYBEVIK_Array<T> {

		/// <summary>
		/// m_capacity is the allocated slot count and m_length the used count; slots from m_length
		/// up to m_capacity hold default(T).
		/// </summary>
		protected int m_capacity;

		protected T[] m_datas;

		protected int m_length;

		public CYBEVIK_Array()
		{
			m_capacity = 10;
			m_datas = new T[this.m_capacity];
		}

		public CYBEVIK_Array(int capacity)
		{
			m_capacity = capacity;
			m_datas = new T[this.m_capacity];
		}

		/// <summary>
		/// 追加一个元素至数组尾部
		/// </summary>
		/// <param name="element"> 元素</param>
		public virtual void addElement(T element)
		{
			// Grows the backing array first when it is full, so writing at m_length never
			// overflows.
			increaseCapacity();
			this.m_datas[m_length] = element;
			this.m_length++;
		}

		public virtual bool insertElementAt(int index, T element)
		{
			if (index < 0)
			{
				return false;
			}
			// Any index at or past the end appends, so inserting at 100 into a 3-element array
			// puts the item at index 3.
			if (index>= m_length)
			{
				addElement(element);
				return true;
			}
			increaseCapacity();
			// Shifts the tail right by one; Array.Copy handles overlapping ranges within the same
			// array.
			Array.Copy(m_datas, index, m_datas, index + 1, m_length - index);
			m_datas[index] = element;
			this.m_length++;
			return true;
		}

		public virtual bool setElementAt(T element, int index)
		{
			if (index < 0 || index >= m_length)
			{
				return false;
			}
			m_datas[index] = element;
			return true;
		}

		protected void increaseCapacity()
		{
			if (this.m_length >= m_capacity)
			{
				int num = this.m_capacity;
				// Doubling zero would stay zero, so a capacity of 0 becomes 1 first and then
				// doubles to 2.
				if (num == 0)
				{
					num++;
				}
				// Capacity doubles on each growth: 10, 20, 40 and so on.
				num *= 2;
				T[] destinationArray = new T[num];
				Array.Copy(m_datas, 0, destinationArray, 0, m_length);
				this.m_datas = destinationArray;
				this.m_capacity = num;
			}
		}

		/// <summary>
		/// 清空列表，但不销毁已有项
		/// </summary>
		public virtual void clear()
		{
			for (int i = 0; i < m_length; i++)
			{
				// Resets used slots to default so the array no longer holds references, while the
				// backing array is kept for reuse.
				this.m_datas[i] = default(T);
			}
			m_length = 0;
		}

		/// <summary>
		/// 销毁、清空列表
		/// </summary>
		public virtual void destroy()
		{
			// After destroy the backing array is gone, and any later add or lookup that touches it
			// fails.
			m_datas = null;
			m_length = 0;
		}

		/// <summary>
		/// 判断列表是否包含指定项独享
		/// </summary>
		/// <param name="element"></param>
		/// <returns> true or false</returns>
		public bool contains(T element)
		{
			for (int i = 0; i < m_length; i++)
			{
				{
					// Compares through object.Equals, so a null element stored in a
					// reference-type array is matched without throwing.
					if (object.Equals(m_datas[i], element))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 依索引获得列表对象
		/// </summary>
		/// <param name="index"> 索引 </param>
		/// <returns> 对象或者null</returns>
		public virtual T elementAt(int index)
		{
			if (index < 0 || index >= m_length)
			{
				return default(T);
			}
			return m_datas[index];
		}

		/// <summary>
		/// 返回指定对象的索引
		/// </summary>
		/// <param name="element"></param>
		/// <returns> 索引数值或者 -1</returns>
		public int indexOf(T element)
		{
			for (int i = 0; i < m_length; i++)
			{
				{
					if (object.Equals(m_datas[i], element))
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// 判断数组是否为空
		/// </summary>
		/// <returns> true or false</returns>
		public bool isEmpty()
		{
			return m_length == 0;
		}

		/// <summary>
		/// 依下标移除数据
		/// </summary>
		/// <param name="index"> 数据的下标</param>
		/// <returns> 移除的数据</returns>
		public virtual T removeElementAt(int index)
		{
			if (index < 0 || index >= m_length)
			{
				return default(T);
			}
			T temp = m_datas[index];
			// Shifts later items left one slot, so removing index 1 from [a,b,c] leaves [a,c].
			for (int i = index; i <= m_length - 2; i++)
			{
				this.m_datas[i] = m_datas[i + 1];
			}
			m_datas[m_length - 1] = default(T);
			m_length--;
			return temp;
		}

		/// <summary>
		/// 移除最后一个元素
		/// </summary>
		/// <returns></returns>
		public virtual T removeEnd()
		{
			if (m_length <= 0)
			{
				return default(T);
			}
			T temp = m_datas[m_length - 1];
			m_datas[m_length - 1] = default(T);
			m_length--;
			return temp;
		}

		/// <summary>
		/// 依下标从后面移除数据
		/// </summary>
		/// <param name="index"> </param>
		/// <returns> 移除数据的数目 </returns>
		public virtual int removeElementFrom(int index)
		{
			if (index < 0 || index >= m_length)
			{
				return -1;
			}
			int num = 0;
			// Clears from the end down to index, so for length 5 and index 2 it removes 3 items
			// and returns 3.
			for (int i = m_length - 1; i >= index; i--)
			{
				m_datas[i] = default(T);
				this.m_length--;
				num++;
			}
			return num;
		}

		/// <summary>
		/// 移除指定数据
		/// </summary>
		/// <param name="element"> 要移除的数据</param>
		/// <returns> true or false</returns>
		public virtual bool remove(T element)
		{
			int index = indexOf(element);
			if (index < 0)
			{
				return false;
			}
			// For value types the boxed result is never null, so this is true whenever the index
			// was found.
			return (removeElementAt(index) != null);
		}

		/// <summary>
		/// 返回数组的长度
		/// </summary>
		/// <returns> 数组的长度</returns>
		public virtual int size()
		{
			return m_length;
		}

		public T[] getAllData()
		{
			// Returns the live backing array, including unused slots past size(); callers must
			// bound reads by size().
			return m_datas;
		}

		public void show()
		{
			string str = string.Empty;
			for (int i = 0; i < m_length; i++)
			{
				T temp = m_datas[i];
				str += temp.ToString() + ",";
			}
			CYBEVIK_Debug.Log(str);
		}

		public void showByLines()
		{
			string str = string.Empty;
			for (int i = 0; i < m_length; i++)
			{
				T temp = m_datas[i];
				str += temp.ToString();
			}
			CYBEVIK_Debug.Log(str);
		}

	}
}
