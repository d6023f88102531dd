// Stand-in for the Unity engine's Rect (x, y, width, height) and RectOffset (edge sizes of a GUIStyle).
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class RectOffset
	{
		public int top;
		public int bottom;
	}
}
