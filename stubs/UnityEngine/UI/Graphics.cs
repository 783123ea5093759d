// Stand-in for UnityEngine.UI graphics: Graphic, MaskableGraphic, Text, Image, RawImage (Unity engine). Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Filled = 3 }
        public enum FillMethod { Vertical = 1 }
        public enum OriginVertical { Bottom, Top }

        public Sprite sprite;
        /// <summary>
        /// Defaults to 0, which names no member here; in Unity, Image.Type 0 is Simple.
        /// </summary>
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
