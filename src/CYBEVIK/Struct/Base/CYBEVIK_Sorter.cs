/*
 * Sorts a CYBEVIK_Array of CYBEVIK_Order items by getOrder() in ascending order, in place on the
 * array's own backing store. The constructor and setArray capture that store and the length
 * through updateData. Every sort method calls updateData again first, so it sorts the current
 * contents and does nothing when the array is null or empty. sort() uses the median-of-three
 * quicksort; bubble, insertion, merge, shell and two other quicksort variants are kept as
 * protected alternatives. isSorted reads the store captured by the last updateData call without
 * refreshing it.
 */
using System;

namespace CYBEVIK.Struct.Base
{

	/// <summary>
	/// 排序类 索引有一样的 不能正确的索引
	/// </summary>
	public class CYBEVIK_Sorter<T> where T:CYBEVIK_Order
	{

		/// <summary>
		/// 排序类，传入一个动态数组
		/// </summary>
		public CYBEVIK_Sorter(CYBEVIK_Array<T> array)
		{
			this.m_array = array;
			updateData();
		}

		public void setArray(CYBEVIK_Array<T> array)
		{
			this.m_array = array;
			updateData();
		}

		/// <summary>
		/// Refreshes m_datas and m_length from the array. It returns false for a null array, a null
		/// store or a zero length, and every sort uses false as its signal to return without
		/// sorting.
		/// </summary>
		private bool updateData()
		{
			if (m_array != null)
			{
				// Sorting works in place on the array's own backing store, so the source
				// CYBEVIK_Array is reordered.
				this.m_datas = m_array.getAllData();
				this.m_length = m_array.size();

				if (m_datas != null && m_length > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 动态数组
		/// </summary>
		protected CYBEVIK_Array<T> m_array;

		/// <summary>
		/// 数据
		/// </summary>
		private T[] m_datas;

		/// <summary>
		/// 数据个数
		/// </summary>
		private int m_length;

		/// <summary>
		/// 默认是快速排序
		/// </summary>
		public void sort()
		{
			quickSort2();
		}

		/// <summary>
		/// 冒泡排序
		/// </summary>
		protected void bubbleSort()
		{
			if (!updateData())
				return;
			// Pass i keeps the smallest order seen so far in temp1 and swaps it into slot i
			// whenever a later item is smaller. After pass i, slot i holds the minimum of slots i
			// onward.
			for (int i = 0; i < m_length; i++)
			{
				T temp1 = m_datas[i];
				for (int j = i + 1; j < m_length; j++)
				{
					T temp2 = m_datas[j];
					if (temp1.getOrder() > temp2.getOrder())
					{
						m_datas[j] = temp1;
						m_datas[i] = temp2;

						temp1 = temp2;
					}
				}
			}
		}

		/// <summary>
		/// 插入法排序
		/// </summary>
		protected void insertSort()
		{
			if (!updateData())
				return;
			// Binary-searches the sorted prefix [0, i) between the exclusive bounds upperBound
			// (-1) and lowerBound (i), then shifts the block up one place and drops the item in.
			// Example: prefix orders 1,3,5 with item order 4 at i 3 probes index 1 (3 < 4) and
			// index 2 (5 > 4), stops with curIndex 2, and the array becomes 1,3,4,5.
			for (int i = 1; i < m_length; i++)
			{
				T temp1 = m_datas[i];
				T temp2;

				int order1 = temp1.getOrder();
				
				int upperBound = -1;
				int lowerBound = i;
				
				int curIndex = (upperBound + lowerBound) / 2;
				while (true)
				{
					temp2 = m_datas[curIndex];
					int order2 = temp2.getOrder();
					
					if (order2 > order1)
					{
						lowerBound = curIndex;
						int nextIndex = (upperBound + lowerBound) / 2;
						// No index is left strictly between the bounds, so curIndex stays at
						// lowerBound, the first known larger item.
						if (nextIndex == lowerBound || nextIndex <= upperBound)
						{
							break;
						}
						curIndex = nextIndex;
					}
					else if (order2 < order1)
					{
						upperBound = curIndex;
						curIndex = (upperBound + lowerBound) / 2;
						// No slot is left between the bounds, so the item goes at lowerBound,
						// right after the last known smaller item.
						if (curIndex == upperBound || curIndex >= lowerBound)
						{
							curIndex = lowerBound;
							break;
						}
					}
					else
					{
						// An equal order ends the search, and the item is inserted in front of the
						// matching one.
						break;
					}
				}
				// curIndex equal to i means no prefix item is larger, so the item stays where it
				// is.
				if (curIndex != i)
				{
					Array.Copy(m_datas, curIndex, m_datas, curIndex + 1, i - curIndex);
					m_datas[curIndex] = temp1;
				}
			}
		}

        /// <summary>
        /// 归并排序
        /// </summary> 
        protected void mergeSort()
        {
            if (!updateData())
                return;
            // A single workspace sized to the whole length is allocated once and shared by every
            // merge; each merge fills it from index 0.
            T[] workSpace = new T[m_length];
            recMergeSort(workSpace, 0, m_length - 1);
        }

        /// <summary>
        /// 递归的归并排序
        /// </summary>
        private void recMergeSort(T[] workSpace, int lowerBound, int upperBound)
        {
            // A one-item range ends the recursion. updateData guarantees a length of at least 1,
            // so the first range is never empty.
            if (lowerBound == upperBound)
                return;

            int mid = (lowerBound + upperBound) / 2;
            recMergeSort(workSpace, lowerBound, mid);
            recMergeSort(workSpace, mid + 1, upperBound);
            merge(workSpace, lowerBound, mid + 1, upperBound);
        }

        /// <summary>
        /// 合并
        /// </summary>
        private void merge(T[] workSpace,int lowPtr, int highPtr, int upperBound)
        {
            int j = 0;
            int lowerBound = lowPtr;
            int mid = highPtr - 1;
            int n = upperBound - lowerBound + 1;

            while (lowPtr <= mid && highPtr <= upperBound)
            {
                // On equal orders the right run's item is written first.
                if (m_datas[lowPtr].getOrder() < m_datas[highPtr].getOrder())
                    workSpace[j++] = m_datas[lowPtr++];
                else
                    workSpace[j++] = m_datas[highPtr++];
            }

            while (lowPtr <= mid)
                workSpace[j++] = m_datas[lowPtr++];

            while (highPtr <= upperBound)
                workSpace[j++] = m_datas[highPtr++];

            // Copies the n merged items back to their own range; for example, lowerBound 4 and
            // upperBound 7 copy 4 items into slots 4 to 7.
            Array.Copy(workSpace, 0, m_datas, lowerBound, n);
        }

        /// <summary>
        /// 希尔排序
        /// </summary>
        protected void shellSort()
        {
            if (!updateData())
                return;

            // Builds the gap sequence h = 3h + 1 up to the largest value not over m_length / 3.
            // For 20 items this gives 1, 4, 13, so the passes use gaps 13, 4 and 1.
            int h = 1;
            while (h <= m_length / 3)
            {
                h = h * 3 + 1;
            }

            while (h > 0)
            {
                // For each gap h, the i loop insertion-sorts each of the h interleaved chains i,
                // i+h, i+2h and so on. The final pass with h 1 is a plain insertion sort.
                for (int i = 0; i < h; i++)
                {
                    for (int k = i + h; k < m_length; k += h)
                    {
                        int j;
                        T temp = m_datas[k];

                        for (j = k; j >= h && temp.getOrder() < m_datas[j - h].getOrder(); j -= h)
                        {
                            m_datas[j] = m_datas[j - h];
                        }
                        m_datas[j] = temp;
                    }
                }

                // Steps back down the same sequence: (13-1)/3 is 4, (4-1)/3 is 1, and (1-1)/3 is
                // 0, which ends the loop.
                h = (h - 1) / 3;
            }
        }

        /// <summary>
        /// 快速排序1
        /// </summary>
        protected void quickSort1()
        {
            if (!updateData())
                return;
            recQuickSort1(0, m_length - 1);
        }

        /// <summary>
        /// 快速排序1的递归过程
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private void recQuickSort1(int left, int right)
        {
            if (right - left <= 0) //没有足够数量的数据项需要排序
                return;
            else //数据项的数量大于1（N>=2）
            {
                // Uses the last item as the pivot. Partitioning leaves it at its final position,
                // so the recursion excludes that index.
                T pivot = m_datas[right];//用该数据项作为划分值
                //对数据区域进行划分
                int partition = partitionIt1(left, right, pivot);
                recQuickSort1(left, partition - 1); //对左侧子区域排序
                recQuickSort1(partition + 1, right); //对右侧子区域排序
            }
        }

        /// <summary>
        /// 快速排序1的划分过程
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="pivot"></param>
        /// <returns></returns>
        private int partitionIt1(int left, int right, T pivot)
        {
            int leftPtr = left - 1; //左指针
            int rightPtr = right; //右指针
            int pivotOrder = pivot.getOrder();

            while (true)
            {
                //从左端开始
                while (m_datas[++leftPtr].getOrder() < pivotOrder)
                    ; //（不用检查数组越界，数据值发哨兵）

                while (rightPtr > 0 && m_datas[--rightPtr].getOrder() > pivotOrder)
                    ; //从右端开始（检查数组越界）
                
                if (leftPtr >= rightPtr) //区域已被划分
                    break;                 //退出外部的whlie 循环
                else //区域未划分
                    swap(leftPtr, rightPtr); //交换左、右两边元素的位置
            }
            // Moves the pivot from the right end to leftPtr, the first slot whose order is not
            // below it, so it sits between the two sides.
            swap(leftPtr, right);
            return leftPtr; //返回划分点
        }

        /// <summary>
        /// 交换数组元素
        /// </summary>
        /// <param name="dex1">数组下标</param>
        /// <param name="dex2">数组下标</param>
        void swap(int dex1, int dex2)
        {
            T temp;
            temp = m_datas[dex1];
            m_datas[dex1] = m_datas[dex2];
            m_datas[dex2] = temp;

        }

        /// <summary>
        /// 快速排序(划分算法改善)
        /// </summary>
        protected void quickSort2()
        {
            if (!updateData())
                return;
            recQuickSort2(0, m_length - 1);
        }

        /// <summary>
        /// 快速排序2的递归过程
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private void recQuickSort2(int left, int right)
        {
            // Ranges of up to three items are sorted directly. Partitioning needs the left and
            // right items as scan stops plus the pivot at right-1.
            int size = right - left + 1;
            
            // manual sort if small
            if (size <= 3)
            {
                manualSort(left, right);
            }
            else
            {
                T median = medianOf3(left, right);
                
                int partition = partitionIt2(left, right, median);
                
                recQuickSort2(left, partition - 1);
                recQuickSort2(partition + 1, right);

            }
        }

        /// <summary>
        /// 以最左端、中间、最右端作为划分枢纽
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        private T medianOf3(int left, int right)
        {
            // Puts the left, center and right items in order so that left ≤ center ≤ right, then
            // parks the median at right-1 as the pivot. Example: orders 7,2,5 at left, center and
            // right become 2,5,7, and 5 is the pivot. The sorted ends then stop both partition
            // scans.
            int center = (left + right) / 2;
            
            // order left & center
            if (m_datas[left].getOrder() > m_datas[center].getOrder())
                swap(left, center);
            
            // order left & right
            if (m_datas[left].getOrder() > m_datas[right].getOrder())
                swap(left, right);
            
            // order center & right
            
            if (m_datas[center].getOrder() > m_datas[right].getOrder())
                swap(center, right);
            
            swap(center, right - 1); // put pivot on right
            return m_datas[right - 1]; // return median value
        }

        /// <summary>
        /// 快速排序2的划分过程
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="pivot"></param>
        /// <returns></returns>
        private int partitionIt2(int left, int right, T pivot)
        {
            // The pre-increment and pre-decrement skip the left item, already ≤ pivot, and the
            // pivot slot. The left scan cannot pass the pivot at right-1 and the right scan cannot
            // pass the left item, so neither scan needs an index check.
            int leftPtr = left; // right of first elem
            int rightPtr = right - 1; // left of pivot
            int pivotOrder = pivot.getOrder();

            while (true)
            {
                // find bigger item   
                while (m_datas[++leftPtr].getOrder() < pivotOrder)
                    ; // (nops)
                // find smaller item   
                while (m_datas[--rightPtr].getOrder() > pivotOrder)
                    ; // (nops)
                if (leftPtr >= rightPtr) // if pointers cross,
                    break;                                // partition done
                else                         // not crossed, so
                    swap(leftPtr, rightPtr);  // swap elements
            }

            // Puts the pivot into leftPtr, the first slot not smaller than it, and returns that
            // final position.
            swap(leftPtr, right - 1); // restore pivot
            return leftPtr;            // return pivot location   
        }

        /// <summary>
        /// 对三个及小于三个的数据项进行手动的排序
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private void manualSort(int left, int right)
        {
            // Sorts with a fixed sequence of three compare-and-swaps. Example: 3,1,2 becomes 1,3,2
            // after the first swap, skips the second, and becomes 1,2,3 after the third.
            int size = right - left + 1;

            if (size <= 1)
                return; // 无需排序
            if (size == 2)
            { // 对两项进行排序
                if (m_datas[left].getOrder() > m_datas[right].getOrder())
                    swap(left, right);
                return;
            }
            
            // 对三项进行排序
            
            if (m_datas[left].getOrder() > m_datas[right - 1].getOrder())
                swap(left, right - 1); // left, center
            if (m_datas[left].getOrder() > m_datas[right].getOrder())
                swap(left, right); // left, right
            if (m_datas[right - 1].getOrder() > m_datas[right].getOrder())
                swap(right - 1, right); // center, right
        }

        /// <summary>
        /// 快速排序3
        /// </summary>
        protected void quickSort3()
        {
            if (!updateData())
                return;
            recQuickSort3(0, m_length - 1);
        }

        /// <summary>
        /// 快速排序3的递归过程
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private void recQuickSort3(int left, int right)
        {
            // Subranges under 10 items go to insertion sort; subranges of 10 or more are
            // partitioned around a median of three.
            int size = right - left + 1;
            
            // manual sort if small
            if (size < 10)  // insertion sort for small subrange
            {
                insertionSort(left, right);
            }
            else
            {
                // otherwise sort recursively
                T median = medianOf3(left, right);
                
                int partition = partitionIt2(left, right, median);
                
                recQuickSort3(left, partition - 1);
                recQuickSort3(partition + 1, right);
                
            }
        }

        /// <summary>
        /// 插入排序(用于快速排序3) 子序列可能会有序
        /// </summary>
        private void insertionSort(int left, int right)
        {
            int i;
            
            for (int j = left + 1; j <= right; j++)
            {
                // Every thing up until j is sorted
                T temp = m_datas[j];               // Remember data item
                // all items are bigger
                for (i = j; i > left && m_datas[i - 1].getOrder() >= temp.getOrder(); i--)
                {
                    m_datas[i] = m_datas[i - 1]; // move item right
                }
                m_datas[i] = temp;                // insert marked item
            }
        }

        /// <summary>
        /// 校验数组是否已经排序
        /// </summary>
        /// <returns></returns>
        public bool isSorted()
        {
            // Chooses the direction from the first two items: if the first is greater, it expects
            // non-increasing order, otherwise non-decreasing. So 5,3,3,1 passes and 1,3,2 fails at
            // index 2.
            if (m_length <= 1)
            {
                return true;
            }
            if (m_datas[0].getOrder() > m_datas[1].getOrder())
            {
                for (int i = 1; i < m_length; i++)
                {
                    if (m_datas[i].getOrder() > (m_datas[i - 1].getOrder()))
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = 1; i < m_length; i++)
                {
                    if (m_datas[i].getOrder() < (m_datas[i - 1].getOrder()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// Drops only this sorter's references; the array and its items are left as they are.
		/// </summary>
		public void destroy()
		{
			m_array = null;
			m_datas = null;
			m_length = 0;
		}
	}
}
