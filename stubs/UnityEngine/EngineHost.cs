// Stand-in for the Unity engine: the host's controls (scenes, the frame loop, input, the screen) in place of the Unity player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static string pendingLevel;
		internal static int sceneViewCount;

		// Exceptions thrown by scripts (each was also printed, and the frame went on).
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static string loadingScene { get; private set; }

		public static string currentScene { get; private set; }

		public static bool quitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build)
		{
			int i = SceneIndex(name);
			if (i >= 0)
			{
				scenes[i] = new KeyValuePair<string, Action>(name, build);
			}
			else
			{
				scenes.Add(new KeyValuePair<string, Action>(name, build));
			}
		}

		static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++)
			{
				if (scenes[i].Key == name)
				{
					return i;
				}
			}
			return -1;
		}

		// Destroys what DontDestroyOnLoad did not keep, builds the scene, then sends OnLevelWasLoaded(level).
		public static void LoadScene(string name)
		{
			int level = SceneIndex(name);
			if (level < 0)
			{
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been registered with EngineHost.RegisterScene");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.transform.parentValue == null && !go.keptOnLoad)
				{
					Object.Destroy(go);
				}
			}
			Compact();
			currentScene = name;
			loadingScene = name;
			sceneViewCount = 0;
			try
			{
				scenes[level].Value();
			}
			finally
			{
				loadingScene = null;
			}
			SendMessageToAll("OnLevelWasLoaded", level);
		}

		// One frame in Unity's order: Start, triggers, mouse messages, Update, OnGUI, network, LoadLevel, input edges.
		public static void Frame()
		{
			Compact();
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (c is MonoBehaviour && !c.started && Runs(c))
				{
					c.started = true;
					Messages.Send(c, "Start");
				}
			}
			Physics.UpdateTriggers();
			GUIElement element = GUIHost.ElementUnderMouse();
			if (element != null)
			{
				Messages.SendToObject(element.gameObject, "OnMouseOver");
				if (Input.GetMouseButtonDown(0) && element != null)
				{
					Messages.SendToObject(element.gameObject, "OnMouseDown");
				}
			}
			foreach (Component c in components.ToArray())
			{
				if (c.started && Runs(c))
				{
					Messages.Send(c, "Update");
				}
			}
			GUIHost.RunOnGUI(CallAllOnGUI);
			Network.ProcessMessages();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			Input.EndFrame();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		static bool Runs(Component c)
		{
			return !c.destroyed && c is MonoBehaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy;
		}

		static void CallAllOnGUI()
		{
			foreach (Component c in components.ToArray())
			{
				if (c.started && Runs(c))
				{
					Messages.Send(c, "OnGUI");
				}
			}
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.Release(key);
		}

		// Mouse coordinates: pixels, origin bottom-left.
		public static void MoveMouse(float x, float y)
		{
			Input.MoveMouse(x, y);
		}

		// Goes into Input.inputString for the next frame; '\b' is a backspace.
		public static void TypeText(string text)
		{
			Input.Type(text);
		}

		public static void PrintScreen()
		{
			foreach (string line in GUIHost.screenLines)
			{
				Console.WriteLine(line);
			}
		}

		// For tests: every object goes (kept ones too), input and time start over; registered scenes stay.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.transform.parentValue == null)
				{
					Object.Destroy(go);
				}
			}
			objects.Clear();
			components.Clear();
			Input.Reset();
			Time.Reset();
			Physics.Reset();
			Network.Reset();
			GUIHost.screenLines.Clear();
			exceptions.Clear();
			quitRequested = false;
			pendingLevel = null;
			currentScene = null;
			loadingScene = null;
		}

		public static void SendMessageToAll(string method, params object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed && c is MonoBehaviour && c.gameObject.activeInHierarchy)
				{
					Messages.Send(c, method, args);
				}
			}
		}

		// Live components on active objects, in the order they were made.
		public static IEnumerable<Component> AllComponents()
		{
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (!c.destroyed && c.gameObject.activeInHierarchy)
				{
					yield return c;
				}
			}
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.destroyed);
		}
	}
}
