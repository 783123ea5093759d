/*
 * Holds the values one rank row shows; each field keeps its initial value unless it is set before
 * OnSetData reads it.
 */
using CYBEVIK.UserInterface;

namespace Pro.UI
{
    public class RankListItemData : UIItemData
    {
        //名次
        public int m_rankID = 0;
        //头像
        public int m_portraitID = 0;
        //昵称
        public string m_nickName = "超音子弹";
        //奖牌ID
        public int m_medalID = 0;
        //时间
        public string m_raceTime = "3'33'123";
    }
}
