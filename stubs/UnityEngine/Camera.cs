// Stand-in for the Unity engine (UnityEngine): Camera, for screen-to-world mapping (nothing is rendered).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A camera looking along its transform's forward (Z) axis over the whole screen.
	/// Screen points are pixels from the bottom-left corner; their z is the distance along forward.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Orthographic (parallel) projection instead of perspective.
		/// </summary>
		public bool orthographic;

		/// <summary>
		/// Half the view's height in world units, for orthographic cameras.
		/// </summary>
		public float orthographicSize = 5f;

		/// <summary>
		/// Vertical view angle in degrees, for perspective cameras.
		/// </summary>
		public float fieldOfView = 60f;

		/// <summary>
		/// Distance of the near plane.
		/// </summary>
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// Distance of the far plane.
		/// </summary>
		public float farClipPlane = 1000f;

		/// <summary>
		/// Layers the camera shows (all by default).
		/// </summary>
		public int cullingMask = -1;

		/// <summary>
		/// The far plane's distance (Unity 3's name for farClipPlane).
		/// </summary>
		public float far
		{
			get { return farClipPlane; }
			set { farClipPlane = value; }
		}

		/// <summary>
		/// Width over height of the screen.
		/// </summary>
		public float aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}

		/// <summary>
		/// The first enabled camera on an active object tagged "MainCamera", or null.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Enabled())
				{
					if (camera.gameObject.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Every enabled camera on an active object.
		/// </summary>
		public static Camera[] allCameras
		{
			get { return Enabled().ToArray(); }
		}

		/// <summary>
		/// Number of enabled cameras on active objects.
		/// </summary>
		public static int allCamerasCount
		{
			get { return Enabled().Count; }
		}

		/// <summary>
		/// The world point under the screen point, at distance position.z along forward.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic
				? orthographicSize
				: position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float sx = (position.x / Screen.width - 0.5f) * 2f;
			float sy = (position.y / Screen.height - 0.5f) * 2f;
			Quaternion rotation = transform.rotation;
			return transform.position
				+ rotation * Vector3.right * (sx * halfHeight * aspect)
				+ rotation * Vector3.up * (sy * halfHeight)
				+ rotation * Vector3.forward * position.z;
		}

		/// <summary>
		/// The ray from the near plane through the screen point: along forward for orthographic cameras,
		/// away from the camera's position for perspective ones.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		private static List<Camera> Enabled()
		{
			List<Camera> cameras = new List<Camera>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Camera)))
			{
				Camera camera = (Camera)found;
				if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy)
				{
					cameras.Add(camera);
				}
			}
			return cameras;
		}
	}
}
