// Does what the Unity player does: registers the game's scenes, loads "Splash Screen", then runs frames and
// feeds the mouse and keyboard from commands on standard input, one a line:
//   frames N | mouse X Y | click X Y [B] | press KEY | release KEY | type TEXT | screen | sleep MS | seed N | quit
// Coordinates are mouse coordinates (origin bottom-left); B 1 is the right button; in TEXT, \b deletes.
// seed N fixes the random numbers from then on, so the same map comes again.
// In a game, screen also lists the planets in front of the camera, each at its centre in mouse coordinates.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace SpaceHostCostToCost.Example
{
	public static class Program
	{
		public static void Main()
		{
			Scenes.RegisterAll();
			EngineHost.LoadScene("Splash Screen");
			string line;
			while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
			{
				string command = line.Trim();
				if (command.Length == 0 || command.StartsWith("#"))
				{
					continue;
				}
				if (command == "quit")
				{
					break;
				}
				if (!Run(line.TrimEnd('\r')))
				{
					Console.WriteLine("bad command: " + command);
				}
			}
		}

		static bool Run(string line)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int n;
			float x, y;
			KeyCode key;
			switch (words[0])
			{
			case "frames":
				if (words.Length != 2 || !int.TryParse(words[1], out n))
				{
					return false;
				}
				Frames(n);
				return true;
			case "mouse":
				if (words.Length != 3 || !Number(words[1], out x) || !Number(words[2], out y))
				{
					return false;
				}
				EngineHost.MoveMouse(x, y);
				return true;
			case "click":
				if (words.Length < 3 || words.Length > 4 || !Number(words[1], out x) || !Number(words[2], out y))
				{
					return false;
				}
				key = KeyCode.Mouse0;
				if (words.Length == 4)
				{
					if (words[3] == "1")
					{
						key = KeyCode.Mouse1;
					}
					else if (words[3] != "0")
					{
						return false;
					}
				}
				EngineHost.MoveMouse(x, y);
				EngineHost.PressKey(key);
				EngineHost.Frame();
				EngineHost.ReleaseKey(key);
				Frames(1);
				return true;
			case "press":
			case "release":
				if (words.Length != 2 || !char.IsLetter(words[1][0]) || !Enum.TryParse(words[1], out key))
				{
					return false;
				}
				if (words[0] == "press")
				{
					EngineHost.PressKey(key);
				}
				else
				{
					EngineHost.ReleaseKey(key);
				}
				return true;
			case "type":
				int at = line.IndexOf("type") + 5;
				EngineHost.TypeText(at < line.Length ? line.Substring(at).Replace("\\b", "\b") : "");
				return true;
			case "screen":
				Console.WriteLine("scene \"" + EngineHost.currentScene + "\"");
				EngineHost.PrintScreen();
				PrintPlanets();
				return true;
			case "sleep":
				if (words.Length != 2 || !int.TryParse(words[1], out n))
				{
					return false;
				}
				Sleep(n);
				return true;
			case "seed":
				if (words.Length != 2 || !int.TryParse(words[1], out n))
				{
					return false;
				}
				UnityEngine.Random.seed = n;
				return true;
			}
			return false;
		}

		// The planets of the scene's GameController (the synchronized ones in multiplayer) that are on the screen.
		static void PrintPlanets()
		{
			foreach (Component c in EngineHost.AllComponents())
			{
				IEnumerable planets = null;
				if (c is MultiPlayerGameController)
				{
					planets = ((MultiPlayerGameController)c).synchronizedPlanets;
				}
				else if (c is GameController && ((GameController)c).map != null)
				{
					planets = ((GameController)c).map.planets;
				}
				if (planets == null || Camera.main == null)
				{
					continue;
				}
				foreach (Planet planet in planets)
				{
					Vector3 at = Camera.main.WorldToScreenPoint(planet.transform.position);
					if (at.z > 0 && at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
					{
						Console.WriteLine("Planet " + planet.id + " at (" + Math.Round(at.x) + ", " + Math.Round(at.y) + ")");
					}
				}
			}
		}

		static bool Number(string word, out float value)
		{
			return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !EngineHost.quitRequested; i++)
			{
				EngineHost.Frame();
			}
		}

		// Waits in real time while keeping the game (and so the network) running, about one frame per 20 ms.
		static void Sleep(int ms)
		{
			Stopwatch clock = Stopwatch.StartNew();
			int frames = 0;
			while (clock.ElapsedMilliseconds < ms && !EngineHost.quitRequested)
			{
				EngineHost.Frame();
				frames++;
				long wait = Math.Min(frames * 20L, ms) - clock.ElapsedMilliseconds;
				if (wait > 0)
				{
					Thread.Sleep((int)wait);
				}
			}
		}
	}
}
