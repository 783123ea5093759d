// Stand-in for Loop.ScrollRect.LoopScrollRect and LoopVerticalScrollRect (LoopScrollRect UI library).
using UnityEngine;

namespace Loop.ScrollRect
{
    /// <summary>
    /// A ScrollRect whose cells are copies of prefabSource under content. RefillCells makes one cell
    /// per index from offset to totalCount and sends each "ScrollCellIndex" with its index;
    /// RefreshCells sends the indexes again to the cells there are. No layout or recycling.
    /// </summary>
    public abstract class LoopScrollRect : UnityEngine.UI.ScrollRect
    {
        public GameObject prefabSource;
        public int totalCount;
        int firstIndex;

        public void RefillCells(int offset = 0)
        {
            ClearCells();
            firstIndex = offset;
            for (int i = offset; i < totalCount; i++)
            {
                GameObject cell = Instantiate(prefabSource);
                cell.SetActive(true);
                cell.transform.SetParent(content, false);
                cell.SendMessage("ScrollCellIndex", i, SendMessageOptions.DontRequireReceiver);
            }
        }

        public void RefreshCells()
        {
            for (int i = 0; i < content.childCount; i++)
                content.GetChild(i).gameObject.SendMessage("ScrollCellIndex", firstIndex + i, SendMessageOptions.DontRequireReceiver);
        }

        void ClearCells()
        {
            for (int i = content.childCount - 1; i >= 0; i--)
            {
                GameObject cell = content.GetChild(i).gameObject;
                cell.transform.SetParent(null);
                Destroy(cell);
            }
        }
    }

    public class LoopVerticalScrollRect : LoopScrollRect
    {
    }
}
