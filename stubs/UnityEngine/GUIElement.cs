// Stand-in for the Unity engine: screen-space GUI elements (GUIElement, GUIText, GUITexture), placed in viewport units.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		// Rect on the screen in mouse coordinates (origin bottom-left).
		internal virtual Rect ScreenRect()
		{
			return new Rect(0f, 0f, 0f, 0f);
		}

		internal Vector2 ViewportPoint()
		{
			Vector3 p = transform.position;
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		}

		internal virtual string ScreenLine()
		{
			return null;
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public Vector2 pixelOffset;
		public Font font;
		public int fontSize;
		public Color color = Color.white;

		internal override Rect ScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				if (line.Length > longest)
				{
					longest = line.Length;
				}
			}
			// The text size is estimated here at 0.6 of the font size per character and one font
			// size per line, with 16 when fontSize is 0; Unity measures the font's real glyphs.
			float size = fontSize > 0 ? fontSize : 16f;
			float w = 0.6f * size * longest;
			float h = size * lines.Length;
			Vector2 p = ViewportPoint();
			float x = p.x + pixelOffset.x - w * ((int)anchor % 3) / 2f;
			float top = p.y + pixelOffset.y + h * ((int)anchor / 3) / 2f;
			return new Rect(x, top - h, w, h);
		}

		internal override string ScreenLine()
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			return GUIHost.Line("GUIText", text, ScreenRect(), false) + GUIHost.ColorTag(color, false);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		internal override Rect ScreenRect()
		{
			Vector2 p = ViewportPoint();
			return new Rect(p.x + pixelInset.x, p.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		internal override string ScreenLine()
		{
			return GUIHost.Line("GUITexture", GUIHost.NameOf(texture), ScreenRect(), false);
		}
	}
}
