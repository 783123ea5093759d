// Stand-in for UnityEngine.Canvas and UnityEngine.RectTransformUtility (Unity engine).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;

        public static void ForceUpdateCanvases() { }
    }

    public static class RectTransformUtility
    {
        // Without a camera the screen point is taken as a world point (screen-space overlay: world units are pixels).
        // With a camera the screen ray is intersected with the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 p = new Vector3(screenPoint.x, screenPoint.y, 0f);
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(p);
                Vector3 n = rect.forward;
                float den = Vector3.Dot(ray.direction, n);
                if (Mathf.Abs(den) < 1e-6f) return false;
                float t = Vector3.Dot(rect.position - ray.origin, n) / den;
                if (t < 0f) return false;
                p = ray.origin + ray.direction * t;
            }
            localPoint = rect.InverseTransformPoint(p);
            return true;
        }
    }
}
