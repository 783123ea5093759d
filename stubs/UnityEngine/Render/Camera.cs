// Stand-in for UnityEngine.Camera (Unity engine).
using System;

namespace UnityEngine
{
    // Draws nothing. A perspective camera looking along its transform's forward, full-screen viewport:
    // the point conversions are real projection math from its transform, field of view and Screen size.
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        // The first enabled camera tagged "MainCamera" on an active object, or null.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float Aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
        float TanHalfFov => (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);

        // x, y in 0..1 across the view (0,0 bottom left), z the distance along the view direction.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = Quaternion.Inverse(t.rotation) * (position - t.position);
            float sy = d.z * TanHalfFov, sx = sy * Aspect;
            return new Vector3(0.5f + 0.5f * d.x / sx, 0.5f + 0.5f * d.y / sy, d.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        // From the near plane through the screen point (pixels, (0,0) bottom left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = Screen.width > 0 ? position.x / Screen.width : 0.5f, vy = Screen.height > 0 ? position.y / Screen.height : 0.5f;
            float tan = TanHalfFov;
            Vector3 local = new Vector3((2f * vx - 1f) * tan * Aspect, (2f * vy - 1f) * tan, 1f);
            Transform t = transform;
            return new Ray(t.position + t.rotation * (local * nearClipPlane), t.rotation * local);
        }

        public void Render() { }
    }
}
