// Stand-in for the Unity engine: a perspective Camera (nothing is drawn, only the projection math) and the Screen size.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get
			{
				return 1024;
			}
		}

		public static int height
		{
			get
			{
				return 768;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public float aspect
		{
			get
			{
				return (float)Screen.width / Screen.height;
			}
		}

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
				{
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		float TanHalf
		{
			get
			{
				return (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			}
		}

		// Viewport (0..1 across the screen, origin bottom-left) with z the depth along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalf;
			float x = local.x / (local.z * t * aspect);
			float y = local.y / (local.z * t);
			return new Vector3((x + 1f) / 2f, (y + 1f) / 2f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = TanHalf;
			float x = (position.x / Screen.width * 2f - 1f) * t * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * t;
			Vector3 dir = transform.rotation * new Vector3(x, y, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
		}
	}
}
