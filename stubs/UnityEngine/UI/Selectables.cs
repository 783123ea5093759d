// Stand-in for UnityEngine.UI interactive controls: Selectable, Button, Slider, InputField, ScrollRect (Unity engine).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es != null) es.Select(gameObject);
        }
    }

    // A click (OnPointerClick, as the event system sends it) invokes onClick while the button is active and interactable.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        float m_Value;

        // Clamped to [minValue, maxValue]; onValueChanged fires only when the stored value changes.
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        // Returns the character to insert for addedChar, or '\0' to drop it.
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public OnValidateInput onValidateInput;
    }

    // The view is the ScrollRect's own RectTransform; normalizedPosition maps the content's overhang
    // past the view (0 = content's left/bottom edge at the view's, 1 = right/top edge at the view's).
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool inertia = true;

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }

        void Extents(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            RectTransform view = (RectTransform)transform;
            Rect vr = view.rect, cr = content.rect;
            Vector3 offset = view.InverseTransformPoint(content.position);
            viewMin = axis == 0 ? vr.xMin : vr.yMin;
            viewSize = axis == 0 ? vr.width : vr.height;
            contentMin = (axis == 0 ? offset.x + cr.xMin : offset.y + cr.yMin);
            contentSize = axis == 0 ? cr.width : cr.height;
        }

        float GetNormalized(int axis)
        {
            if (content == null) return 0f;
            float viewMin, viewSize, contentMin, contentSize;
            Extents(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            if (contentSize <= viewSize) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        void SetNormalized(float value, int axis)
        {
            if (content == null) return;
            float viewMin, viewSize, contentMin, contentSize;
            Extents(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            float shift = viewMin - value * (contentSize - viewSize) - contentMin;
            if (Mathf.Abs(shift) < 0.001f) return;
            RectTransform view = (RectTransform)transform;
            Vector3 local = view.InverseTransformPoint(content.position);
            if (axis == 0) local.x += shift; else local.y += shift;
            content.position = view.TransformPoint(local);
        }

        // Dragging the content is not simulated (UI layout is plain); subclasses override these.
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
