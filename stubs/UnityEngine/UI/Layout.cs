// Stand-in for UnityEngine.UI layout components (LayoutElement, LayoutGroup, HorizontalLayoutGroup) and UnityEngine.RectOffset (Unity engine). Values are held; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
    }
}

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1f;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
}
