// Stand-in for the Unity engine: colliders, rigidbodies, raycasts and trigger messages (no forces are simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Colliders are worked as spheres or boxes centred on the transform's world position, giving
	/// raycasts and trigger messages. Unlike Unity, a collider's own center offset is never added,
	/// and a box stays aligned to the world axes whatever its rotation, so rotated boxes overlap
	/// and get hit as if unrotated.
	/// </summary>
	public abstract class Collider : Component
	{
		bool enabledValue = true;
		public bool isTrigger;

		public bool enabled
		{
			get
			{
				return enabledValue;
			}
			set
			{
				enabledValue = value;
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parentValue)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null)
					{
						return rb;
					}
				}
				return null;
			}
		}

		// World-space shape: a sphere (centre, radius) or an axis-aligned box (centre, half size).
		internal abstract bool IsSphere { get; }

		internal Vector3 WorldCentre()
		{
			return transform.position;
		}

		internal abstract Vector3 WorldExtent();
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool IsSphere
		{
			get
			{
				return true;
			}
		}

		internal override Vector3 WorldExtent()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Vector3(r, r, r);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override bool IsSphere
		{
			get
			{
				return false;
			}
		}

		internal override Vector3 WorldExtent()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Vector3(Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;

		public Collider collider
		{
			get
			{
				return hitCollider;
			}
		}
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;

		struct Shape
		{
			public Collider collider;
			public bool sphere;
			public Vector3 centre;
			public Vector3 extent;
			public Rigidbody body;
		}

		static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}

		// Nearest enabled, non-trigger collider on an active object outside the Ignore Raycast layer; a collider holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude == 0f)
			{
				return false;
			}
			Vector3 dir = direction.normalized;
			float best = distance;
			bool hit = false;
			foreach (Shape s in Shapes())
			{
				if (s.collider.isTrigger || s.collider.gameObject.layer == IgnoreRaycastLayer)
				{
					continue;
				}
				float t;
				if (s.sphere ? RaySphere(origin, dir, s.centre, s.extent.x, out t) : RayBox(origin, dir, s.centre, s.extent, out t))
				{
					if (t <= best)
					{
						best = t;
						hit = true;
						// Only the collider is filled in here; Unity's RaycastHit also gives the
						// hit point, normal and distance, which this stub neither computes nor
						// exposes.
						hitInfo.hitCollider = s.collider;
					}
				}
			}
			return hit;
		}

		static List<Shape> Shapes()
		{
			List<Shape> shapes = new List<Shape>();
			foreach (Component c in EngineHost.AllComponents())
			{
				Collider col = c as Collider;
				if ((object)col != null && col.enabled)
				{
					shapes.Add(new Shape { collider = col, sphere = col.IsSphere, centre = col.WorldCentre(), extent = col.WorldExtent(), body = col.attachedRigidbody });
				}
			}
			return shapes;
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			t = 0f;
			Vector3 oc = o - c;
			float cc = Vector3.Dot(oc, oc) - r * r;
			if (cc <= 0f)
			{
				return false;
			}
			float b = Vector3.Dot(oc, d);
			float disc = b * b - cc;
			if (disc < 0f)
			{
				return false;
			}
			t = -b - (float)Math.Sqrt(disc);
			return t >= 0f;
		}

		static bool RayBox(Vector3 o, Vector3 d, Vector3 c, Vector3 h, out float t)
		{
			t = 0f;
			float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z };
			float[] dd = { d.x, d.y, d.z };
			float[] hh = { h.x, h.y, h.z };
			if (Math.Abs(oo[0]) < hh[0] && Math.Abs(oo[1]) < hh[1] && Math.Abs(oo[2]) < hh[2])
			{
				return false;
			}
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (dd[i] == 0f)
				{
					if (Math.Abs(oo[i]) > hh[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (-hh[i] - oo[i]) / dd[i];
				float t2 = (hh[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0f)
			{
				return false;
			}
			t = near;
			return true;
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.sphere && b.sphere)
			{
				float r = a.extent.x + b.extent.x;
				return (a.centre - b.centre).sqrMagnitude < r * r;
			}
			if (!a.sphere && !b.sphere)
			{
				return Math.Abs(a.centre.x - b.centre.x) < a.extent.x + b.extent.x
					&& Math.Abs(a.centre.y - b.centre.y) < a.extent.y + b.extent.y
					&& Math.Abs(a.centre.z - b.centre.z) < a.extent.z + b.extent.z;
			}
			Shape s = a.sphere ? a : b;
			Shape box = a.sphere ? b : a;
			Vector3 min = box.centre - box.extent;
			Vector3 max = box.centre + box.extent;
			Vector3 p = s.centre;
			Vector3 closest = new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
			return closest == p || (closest - p).sqrMagnitude < s.extent.x * s.extent.x;
		}

		// Once a frame: OnTriggerEnter for new overlaps, OnTriggerExit for ended ones (not when a collider went away).
		internal static void UpdateTriggers()
		{
			List<Shape> shapes = Shapes();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < shapes.Count; i++)
			{
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Shape a = shapes[i];
					Shape b = shapes[j];
					if (!a.collider.isTrigger && !b.collider.isTrigger)
					{
						continue;
					}
					if ((object)a.body == null && (object)b.body == null || ReferenceEquals(a.body, b.body))
					{
						continue;
					}
					if (Overlap(a, b))
					{
						now.Add((a.collider, b.collider));
					}
				}
			}
			HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(touching);
			HashSet<(Collider, Collider)> after = new HashSet<(Collider, Collider)>(now);
			List<(Collider, Collider)> previous = touching;
			touching = now;
			foreach ((Collider a, Collider b) in previous)
			{
				if (!after.Contains((a, b)) && !after.Contains((b, a)) && Valid(a) && Valid(b))
				{
					Send(a, b, "OnTriggerExit");
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				if (!before.Contains((a, b)) && !before.Contains((b, a)))
				{
					Send(a, b, "OnTriggerEnter");
				}
			}
		}

		static bool Valid(Collider c)
		{
			return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		}

		static void Send(Collider a, Collider b, string message)
		{
			if (Valid(a) && Valid(b))
			{
				Messages.SendToObject(a.gameObject, message, b);
			}
			if (Valid(a) && Valid(b))
			{
				Messages.SendToObject(b.gameObject, message, a);
			}
		}

		internal static void Reset()
		{
			touching = new List<(Collider, Collider)>();
		}
	}
}
