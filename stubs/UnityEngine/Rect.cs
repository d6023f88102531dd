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

		public float xMin
		{
			get
			{
				return x;
			}
		}

		public float yMin
		{
			get
			{
				return y;
			}
		}

		public float xMax
		{
			get
			{
				return x + width;
			}
		}

		public float yMax
		{
			get
			{
				return y + height;
			}
		}

		public Vector2 center
		{
			get
			{
				return new Vector2(x + width / 2f, y + height / 2f);
			}
		}

		// The min edges are inside, the max edges are not.
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}
}
