// Stand-in for the Unity engine: renderers (nothing is drawn; materials, positions and colours are kept as data).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material sharedValue;
		bool ownsMaterial;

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

		// Not in Unity 4: nothing is drawn, so the tests read the first colour and the positions here.
		public Color startColor { get; private set; } = Color.white;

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

		public void SetColors(Color start, Color end)
		{
			startColor = start;
		}

		internal override void AfterCopy()
		{
			base.AfterCopy();
			positions = new List<Vector3>(positions);
		}
	}
}
