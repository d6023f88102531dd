// Stand-in for the Unity engine: runs the GUI passes of a frame and finds the GUI element under the mouse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class GUIHost
	{
		public static List<string> screenLines = new List<string>();

		internal enum Pass
		{
			Layout,
			Event,
			Repaint
		}

		internal static Pass pass = Pass.Layout;
		internal static Input.KeyEvent current;
		internal static Vector2 offset;
		internal static bool eventUsed;
		internal static bool focusClaimed;
		internal static bool typedApplied;
		internal static string focusKey;
		internal static string sliderKey;

		public static void RunOnGUI(Action callAllOnGUI)
		{
			List<Input.KeyEvent> events = Input.frameEvents == null ? new List<Input.KeyEvent>() : new List<Input.KeyEvent>(Input.frameEvents);
			typedApplied = false;
			if (sliderKey != null && !Input.GetMouseButton(0) && !events.Any(e => e.key == KeyCode.Mouse0 && !e.down))
			{
				sliderKey = null;
			}
			// Layout runs once here, before all of the frame's queued events; Unity sends a Layout
			// event to OnGUI ahead of every other event, Repaint included.
			RunPass(Pass.Layout, new Input.KeyEvent(), callAllOnGUI);
			foreach (Input.KeyEvent e in events)
			{
				RunPass(Pass.Event, e, callAllOnGUI);
			}
			RunPass(Pass.Repaint, new Input.KeyEvent(), callAllOnGUI);
		}

		static void RunPass(Pass p, Input.KeyEvent e, Action callAllOnGUI)
		{
			pass = p;
			current = e;
			offset = new Vector2(0f, 0f);
			eventUsed = false;
			focusClaimed = false;
			GUI.ResetState();
			if (p == Pass.Repaint)
			{
				screenLines.Clear();
				foreach (GUIElement element in Elements().OrderBy(el => el.transform.position.z))
				{
					string line = element.ScreenLine();
					if (line != null)
					{
						screenLines.Add(line);
					}
				}
			}
			try
			{
				if (callAllOnGUI != null)
				{
					callAllOnGUI();
				}
			}
			finally
			{
				if (IsMouse0(true))
				{
					if (!focusClaimed)
					{
						focusKey = null;
					}
				}
				else if (IsMouse0(false))
				{
					sliderKey = null;
				}
				pass = Pass.Layout;
				offset = new Vector2(0f, 0f);
			}
		}

		public static GUIElement ElementUnderMouse()
		{
			Vector3 mouse = Input.mousePosition;
			GUIElement best = null;
			float bestZ = 0f;
			foreach (GUIElement element in Elements())
			{
				if (!Holds(element.ScreenRect(), mouse.x, mouse.y))
				{
					continue;
				}
				float z = element.transform.position.z;
				if (best == null || z >= bestZ)
				{
					best = element;
					bestZ = z;
				}
			}
			return best;
		}

		static IEnumerable<GUIElement> Elements()
		{
			foreach (Component c in EngineHost.AllComponents())
			{
				GUIElement element = c as GUIElement;
				if ((object)element != null && element.enabled)
				{
					yield return element;
				}
			}
		}

		internal static bool IsMouse0(bool down)
		{
			return pass == Pass.Event && current.key == KeyCode.Mouse0 && current.down == down;
		}

		// GUI rect (origin top-left, relative to the current window) to a screen rect with origin top-left.
		internal static Rect Absolute(Rect r)
		{
			float x = Math.Min(r.x, r.x + r.width);
			float y = Math.Min(r.y, r.y + r.height);
			return new Rect(x + offset.x, y + offset.y, Math.Abs(r.width), Math.Abs(r.height));
		}

		internal static bool MouseIn(Rect absolute)
		{
			Vector3 mouse = Input.mousePosition;
			return Holds(absolute, mouse.x, Screen.height - mouse.y);
		}

		internal static float MouseGuiX()
		{
			return Input.mousePosition.x;
		}

		static bool Holds(Rect r, float x, float y)
		{
			return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}

		internal static string Key(Rect absolute)
		{
			return Round(absolute.x) + "," + Round(absolute.y) + "," + Round(absolute.width) + "," + Round(absolute.height);
		}

		internal static void Record(string line)
		{
			if (pass == Pass.Repaint)
			{
				screenLines.Add(line);
			}
		}

		internal static string Line(string kind, string text, Rect r, bool guiCoords)
		{
			return kind + " \"" + Escape(text) + "\" at " + Centre(r, guiCoords);
		}

		internal static string Centre(Rect r, bool guiCoords)
		{
			float cx = r.x + r.width / 2f;
			float cy = r.y + r.height / 2f;
			if (guiCoords)
			{
				cy = Screen.height - cy;
			}
			return "(" + Round(cx) + ", " + Round(cy) + ")";
		}

		static int Round(float v)
		{
			return (int)Math.Floor(v + 0.5f);
		}

		static string Escape(string text)
		{
			return (text ?? "").Replace("\r", "").Replace("\n", "\\n");
		}

		internal static string NameOf(Texture texture)
		{
			return texture == null ? "none" : texture.name;
		}

		// " red", " magenta" ... when the colour is not white (and, for styles, not the default black).
		internal static string ColorTag(Color c, bool skipBlack)
		{
			string[] names = { "white", "black", "red", "green", "blue", "yellow", "cyan", "magenta", "gray" };
			float[,] rgb = { { 1f, 1f, 1f }, { 0f, 0f, 0f }, { 1f, 0f, 0f }, { 0f, 1f, 0f }, { 0f, 0f, 1f }, { 1f, 0.92f, 0.016f }, { 0f, 1f, 1f }, { 1f, 0f, 1f }, { 0.5f, 0.5f, 0.5f } };
			for (int i = 0; i < names.Length; i++)
			{
				if (Math.Abs(c.r - rgb[i, 0]) < 0.01f && Math.Abs(c.g - rgb[i, 1]) < 0.01f && Math.Abs(c.b - rgb[i, 2]) < 0.01f)
				{
					if (i == 0 || (i == 1 && skipBlack))
					{
						return "";
					}
					return " " + names[i];
				}
			}
			return " #" + Byte(c.r) + Byte(c.g) + Byte(c.b);
		}

		static string Byte(float v)
		{
			return ((int)Math.Round(Math.Clamp(v, 0f, 1f) * 255f)).ToString("X2", CultureInfo.InvariantCulture);
		}
	}
}
