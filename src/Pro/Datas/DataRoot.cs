/*
 * A data root reached through a singleton that is found when first needed. Initialisation moves
 * the base coroutine only to its first yield, loads the data, lets it initialise and then has the
 * pack data read from the server.
 */
using System.Collections;
using UnityEngine;
using CYBEVIK.Data;
using CYBEVIK.Struct.Base;

namespace Pro.Datas
	{
	/// <summary>
	/// 数据根节点
	/// </summary>
	public class DataRoot : CYBEVIK_DataHolderExtern<RootData>
		{
		//静态属性
		public static DataRoot M_Inst = null;
        public static DataRoot Inst
            {
            get
                {
                // The lookup is repeated on each access until it returns a component; after that
                // the result is cached.
                if (M_Inst== null)
					{
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<DataRoot>("Datas", CYBEVIK_NodeUtil.TopRoot);
					}
                return M_Inst;
				}
            }
		/// <summary>
		/// 初始化组建
		/// </summary>
		/// <returns></returns>
		protected override IEnumerator OnInitContacts()
			{
			//基类的依赖先加载
			base.OnInitContacts().MoveNext();
			//读数据
			SetupData();
            // Checked after SetupData because both of the following steps need m_data.
            if (m_data != null)
                {
                m_data.InitData();
                }
            //读玩家奖包数据
            if (m_data != null && m_data.m_PackData!=null)
                {
                m_data.m_PackData.readFromServer();
                }
            yield return null;
			}
		}
	}
