/*
 * Caches a camera's transform and its position in static fields each frame. This lets InDistance
 * compare positions without a camera reference. Start registers the camera on this object, and
 * Update refreshes the position.
 */
using UnityEngine;

namespace CYBEVIK.Cameras
{
	public class CYBEVIK_MainCamera : MonoBehaviour 
	{
		public static Camera MainCamera;
		private static Transform M_Transform;
		private static Vector3 M_Position;

		public static void UpdatePosition(Camera camera)
		{
			// A null or unchanged camera keeps the cached transform. Only the position is
			// refreshed.
			if (camera != null && camera != MainCamera) {
				MainCamera = camera;
				M_Transform = MainCamera.transform;
			}

			if (M_Transform != null) {
				M_Position = M_Transform.position;
			}
		}

		public static void UpdatePosition()
		{
			UpdatePosition (null);
		}
			
		public void Start()
		{
			UpdatePosition (this.GetComponent<Camera>());
		}

		public void Update()
		{
			UpdatePosition ();
		}

		public static bool InDistance(Vector3 position, float distance)
		{
			// Strict comparison: with the camera at the origin, the point (3,4,0) against a
			// distance of 5 gives 5 < 5, which is false. Before any camera registers, the zero
			// vector is used.
			return (M_Position - position).magnitude < distance;
		}
	}
}
