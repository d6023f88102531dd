// Stand-in for the Unity engine's Ray (origin and unit direction) and Plane (unit normal and distance from the origin).
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 rayOrigin;
		private Vector3 rayDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			rayOrigin = origin;
			rayDirection = direction.normalized;
		}

		public Vector3 origin
		{
			get
			{
				return rayOrigin;
			}
			set
			{
				rayOrigin = value;
			}
		}

		public Vector3 direction
		{
			get
			{
				return rayDirection;
			}
			set
			{
				rayDirection = value.normalized;
			}
		}

		public Vector3 GetPoint(float distance)
		{
			return rayOrigin + rayDirection * distance;
		}
	}

	public struct Plane
	{
		private Vector3 planeNormal;
		private float planeDistance;

		// The plane through inPoint facing inNormal.
		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			planeNormal = inNormal.normalized;
			planeDistance = -Vector3.Dot(planeNormal, inPoint);
		}

		// enter: distance along the ray to the plane (0 when parallel, negative when behind); true only ahead of the origin.
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, planeNormal);
			if (System.Math.Abs(along) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = -(Vector3.Dot(ray.origin, planeNormal) + planeDistance) / along;
			return enter > 0f;
		}
	}
}
