// Stand-in for the Unity engine: renderers (nothing is drawn; materials, positions and colours are kept as data).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool enabledValue = true;
		Material sharedValue;
		bool ownsMaterial;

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

		public Material sharedMaterial
		{
			get
			{
				return sharedValue;
			}
			set
			{
				sharedValue = value;
				ownsMaterial = false;
			}
		}

		// Like Unity: the first use makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					Material source = sharedValue ?? Material.DefaultMaterial;
					sharedValue = new Material(source);
					sharedValue.name = source.name + " (Instance)";
					ownsMaterial = true;
				}
				return sharedValue;
			}
			set
			{
				sharedValue = value;
				ownsMaterial = true;
			}
		}

		internal override void AfterCopy()
		{
			ownsMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };
		Color startColorValue = Color.white;
		Color endColorValue = Color.white;
		float startWidthValue = 1f;
		float endWidthValue = 1f;

		public Color startColor
		{
			get
			{
				return startColorValue;
			}
		}

		public Color endColor
		{
			get
			{
				return endColorValue;
			}
		}

		public float startWidth
		{
			get
			{
				return startWidthValue;
			}
		}

		public float endWidth
		{
			get
			{
				return endWidthValue;
			}
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}

		public void SetPosition(int index, Vector3 position)
		{
			while (positions.Count <= index)
			{
				positions.Add(Vector3.zero);
			}
			positions[index] = position;
		}

		public void SetVertexCount(int count)
		{
			while (positions.Count < count)
			{
				positions.Add(Vector3.zero);
			}
			if (positions.Count > count)
			{
				positions.RemoveRange(count, positions.Count - count);
			}
		}

		public void SetColors(Color start, Color end)
		{
			startColorValue = start;
			endColorValue = end;
		}

		public void SetWidth(float start, float end)
		{
			startWidthValue = start;
			endWidthValue = end;
		}

		internal override void AfterCopy()
		{
			base.AfterCopy();
			positions = new List<Vector3>(positions);
		}
	}
}
