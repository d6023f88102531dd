// Stand-in for the Unity engine: Transform (local position/rotation/scale under a parent chain) and Space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;
		[NotCopied]
		internal Transform parentValue;
		[NotCopied]
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get
			{
				return localPositionValue;
			}
			set
			{
				localPositionValue = value;
			}
		}

		public Quaternion localRotation
		{
			get
			{
				return localRotationValue;
			}
			set
			{
				localRotationValue = value;
			}
		}

		public Vector3 localScale
		{
			get
			{
				return localScaleValue;
			}
			set
			{
				localScaleValue = value;
			}
		}

		public Vector3 position
		{
			get
			{
				return (object)parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
			}
			set
			{
				localPositionValue = (object)parentValue == null ? value : parentValue.InverseTransformPoint(value);
			}
		}

		public Quaternion rotation
		{
			get
			{
				return (object)parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
			}
			set
			{
				localRotationValue = (object)parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
			}
		}

		/// <summary>
		/// This is the product of the chain's scales taken axis by axis, ignoring rotation. Unity
		/// instead derives lossyScale from the world matrix, so a rotated child under a
		/// non-uniformly scaled parent differs. For a child turned 90° about z under a parent
		/// scaled (2, 1, 1), Unity gives (1, 2, 1) and this stub gives (2, 1, 1).
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				return (object)parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);
			}
		}

		public Vector3 up
		{
			get
			{
				return rotation * Vector3.up;
			}
		}

		public Vector3 right
		{
			get
			{
				return rotation * Vector3.right;
			}
		}

		public Vector3 forward
		{
			get
			{
				return rotation * Vector3.forward;
			}
		}

		// Reparenting keeps the world position, rotation and scale.
		public Transform parent
		{
			get
			{
				return parentValue;
			}
			set
			{
				if (ReferenceEquals(value, parentValue) || ((object)value != null && value.IsUnder(this)))
				{
					return;
				}
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if ((object)parentValue != null)
				{
					parentValue.children.Remove(this);
				}
				parentValue = value;
				if ((object)value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				localScaleValue = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if ((object)go != null)
				{
					go.AwakeTree();
				}
			}
		}

		internal Transform Root
		{
			get
			{
				Transform t = this;
				while ((object)t.parentValue != null)
				{
					t = t.parentValue;
				}
				return t;
			}
		}

		bool IsUnder(Transform other)
		{
			for (Transform t = this; (object)t != null; t = t.parentValue)
			{
				if (ReferenceEquals(t, other))
				{
					return true;
				}
			}
			return false;
		}

		public int childCount
		{
			get
			{
				return children.Count;
			}
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						found = child;
						break;
					}
				}
				if ((object)found == null)
				{
					return null;
				}
				t = found;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
			return (object)parentValue == null ? local : parentValue.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = (object)parentValue == null ? p : parentValue.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
			return new Vector3(Div(v.x, localScaleValue.x), Div(v.y, localScaleValue.y), Div(v.z, localScaleValue.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotationValue = localRotationValue * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotationValue = localRotationValue * Quaternion.AngleAxis(angle, axis);
			}
			else
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(dir, Vector3.up);
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
