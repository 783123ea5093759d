// Stand-in for UnityEngine.Transform, RectTransform and Space (Unity engine): hierarchy and real pose math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_lp, m_ls = Vector3.one;
        Quaternion m_lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => m_lp; set => m_lp = value; }
        public Quaternion localRotation { get => m_lr; set => m_lr = value; }
        public Vector3 localScale { get => m_ls; set => m_ls = value; }
        public Vector3 localEulerAngles { get => m_lr.eulerAngles; set => m_lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent is null ? m_lp : m_parent.TransformPoint(m_lp);
            set => m_lp = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent is null ? m_lr : m_parent.rotation * m_lr;
            set => m_lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        internal Vector3 LossyScale => m_parent is null ? m_ls : Mul(m_parent.LossyScale, m_ls);

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }

        static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            Vector3 axis = Vector3.Cross(a, b);
            if (axis.sqrMagnitude < 1e-12f) axis = Vector3.Dot(a, b) >= 0 ? a : Vector3.Cross(a, Mathf.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
            return Quaternion.AngleAxis(Vector3.Angle(a, b), axis);
        }
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = m_lr * Mul(m_ls, p) + m_lp;
            return m_parent is null ? w : m_parent.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent is not null) p = m_parent.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(m_lr) * (p - m_lp), m_ls);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(m_lp, m_lr, m_ls);
                return m_parent is null ? m : m_parent.localToWorldMatrix * m;
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_lr = m_lr * q; else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) m_lr = m_lr * q; else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // Hierarchy.
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_parent is not null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) =>
            (uint)index < (uint)m_children.Count ? m_children[index] : throw new UnityException("Transform child out of bounds");
        /// <summary>
        /// A transform with no parent always reports 0 in this stub, whereas Unity gives a root
        /// object's index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => m_parent is null ? 0 : m_parent.m_children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // Setting the index on a transform with no parent does nothing in this stub, whereas
            // Unity reorders that object among the scene's root objects.
            if (m_parent is null) return;
            var list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (var t = p; t is not null; t = t.m_parent)
                if (t == this) { Debug.LogError("Cannot make a transform a child of itself or its children."); return; }
            bool was = m_go.activeInHierarchy;
            SetParentCore(p, worldPositionStays);
            if (was != m_go.activeInHierarchy) EngineHost.Refresh(m_go);
        }
        // Re-links without lifecycle messages (callers refresh).
        internal void SetParentCore(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, ws = LossyScale;
            Quaternion wr = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            m_ls = p is null ? ws : Div(ws, p.LossyScale);
        }

        // Path "a/b/c" below this transform; inactive children are found too.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.m_children) if (c.m_go.m_name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_children.Count; i++) yield return m_children[i];
        }

        internal virtual void CopyFrom(Transform s) { m_lp = s.m_lp; m_lr = s.m_lr; m_ls = s.m_ls; }

        // AddComponent<RectTransform> swaps the Transform for a RectTransform in place.
        internal void BecomeRect()
        {
            var r = new RectTransform { m_go = m_go, m_parent = m_parent };
            r.CopyFrom(this);
            if (m_parent is not null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = r;
            r.m_children.AddRange(m_children);
            foreach (var c in m_children) c.m_parent = r;
            m_children.Clear();
            m_go.m_components[0] = r;
            m_go.m_transform = r;
            m_destroyed = true;
        }
    }

    // Holds the rect values; positions follow Unity's anchor math against the parent rect (no layout).
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f), m_pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        internal RectTransform() { }

        public Vector2 anchorMin { get => m_anchorMin; set { var a = anchoredPosition; m_anchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => m_anchorMax; set { var a = anchoredPosition; m_anchorMax = value; anchoredPosition = a; } }
        public Vector2 pivot { get => m_pivot; set { var a = anchoredPosition; m_pivot = value; anchoredPosition = a; } }

        Vector2 ParentSize => m_parent is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 AnchorRef()
        {
            if (!(m_parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            return new Vector2(r.x + Mathf.Lerp(m_anchorMin.x, m_anchorMax.x, m_pivot.x) * r.width,
                r.y + Mathf.Lerp(m_anchorMin.y, m_anchorMax.y, m_pivot.y) * r.height);
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorRef(); return new Vector2(localPosition.x - a.x, localPosition.y - a.y); }
            set { Vector2 a = AnchorRef(); localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize, s = sizeDelta;
                float w = s.x + (m_anchorMax.x - m_anchorMin.x) * ps.x, h = s.y + (m_anchorMax.y - m_anchorMin.y) * ps.y;
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }

        static Vector2 Mul(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public Vector2 offsetMin
        {
            get => anchoredPosition - Mul(sizeDelta, m_pivot);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Mul(d, Vector2.one - m_pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Mul(sizeDelta, Vector2.one - m_pivot);
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Mul(d, m_pivot); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 ps = ParentSize, s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size - ps.x * (m_anchorMax.x - m_anchorMin.x);
            else s.y = size - ps.y * (m_anchorMax.y - m_anchorMin.y);
            sizeDelta = s;
        }

        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { m_anchorMin = r.m_anchorMin; m_anchorMax = r.m_anchorMax; m_pivot = r.m_pivot; sizeDelta = r.sizeDelta; }
        }
    }
}
