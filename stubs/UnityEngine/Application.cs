// Stand-in for the Unity engine: Application (levels, quit), Time and Debug.
using System;

namespace UnityEngine
{
	public static class Application
	{
		// Takes effect at the end of the frame, as in Unity.
		public static void LoadLevel(string name)
		{
			EngineHost.pendingLevel = name;
		}

		public static void Quit()
		{
			EngineHost.quitRequested = true;
		}
	}

	public static class Time
	{
		static float scale = 1f;

		public static float timeScale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		// Every frame is 20 ms of game time, scaled.
		public static float deltaTime
		{
			get
			{
				return 0.02f * scale;
			}
		}

		internal static void Reset()
		{
			scale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}
	}
}
