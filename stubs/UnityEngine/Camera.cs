// Stand-in for the engine: a camera that holds its settings and renders nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public RenderingPath renderingPath;
		public bool allowHDR;
		public bool useOcclusionCulling;
		public bool allowMSAA;
		public int cullingMask;
		public float depth;
		public float farClipPlane;
		public float nearClipPlane;
		public RenderTexture targetTexture;

		/// <summary>
		/// The enabled camera on an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in GameObject.All)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (gameObject.activeSelf && gameObject.tag == "MainCamera" && camera && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		/// <summary>
		/// Projects for a camera that looks along +z with a vertical field of view of 60 degrees
		/// and the screen's aspect; z is the distance along that axis.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			float halfHeight = local.z * (float)Math.Tan(Math.PI / 6);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / halfWidth / 2f, 0.5f + local.y / halfHeight / 2f, local.z);
		}
	}
}
