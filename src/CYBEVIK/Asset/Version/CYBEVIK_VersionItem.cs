/*
 * Holds one asset entry of a version table: a CRC string and the names it depends on, with a text
 * form for saving and equality decided by CRC alone.
 */
using UnityEngine;
namespace CYBEVIK.Asset.Version
{
    public class  CYBEVIK_VersionItem
    {
        public  string CRC;

        public string[] m_dependList;

        public CYBEVIK_VersionItem(string crc,string [] dependList)
        {
            CRC=crc;
            m_dependList=dependList;
        }

        /// <summary>
        /// Builds "crc-&gt;dep1,dep2" with a comma only between entries, e.g. CRC "ab" with deps
        /// {"x","y"} gives "ab-&gt;x,y"; a null or empty list yields just the CRC.
        /// </summary>
        public string toText()
        {
            string result=CRC;
            if(m_dependList!=null && m_dependList.Length>0) 
            {
                result+="->";
                for(int i=0;i<m_dependList.Length;i++) 
                {
                    result+=m_dependList[i];
                    if(i<m_dependList.Length-1) result+=",";
                }
            }
            return result;
        }

        public override bool Equals(System.Object obj)
        {
            if(obj!=null&& obj is CYBEVIK_VersionItem)
            {
                CYBEVIK_VersionItem item=(CYBEVIK_VersionItem)obj;
                // Only CRC is compared, so items with equal CRC but different dependency lists
                // count as equal.
                return  item.CRC.Equals(CRC);
            }

            return obj==this;
        }
      
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
