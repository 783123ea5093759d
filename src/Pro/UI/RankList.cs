/*
 * Declares a UIList specialised for RankListItem and RankListItemData, adding no members of its
 * own.
 */
using CYBEVIK.UserInterface;
using Pro.UI;

namespace Pro.UI
{
    public class RankList : UIList<RankListItem, RankListItemData>
    {
    }
}
