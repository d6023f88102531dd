/*
 * Drives the menu scenes through Harness and EngineHost as a player would, finding each control by
 * the text line GUIHost writes for the screen and clicking the centre printed in that line. Line
 * finds a line by its prefix, Centre parses the last "(x, y)" in it, and ClickOn joins the two
 * with Harness.Click. Each test loads its scene from a clean engine and ends by asserting that
 * EngineHost caught no exceptions.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SpaceHostCostToCost.Tests
{
	// The menu scenes, reached and played as the example does.
	public class MenuTests
	{
		// The screen line that starts with head, e.g. "Button \"High\"".
		static string Line(string head)
		{
			// If several lines share the prefix, the first one wins; if none matches, the failure
			// message lists the whole screen.
			string line = GUIHost.screenLines.FirstOrDefault(l => l.StartsWith(head));
			Assert.True(line != null, head + " is not on the screen:\n" + string.Join("\n", GUIHost.screenLines));
			return line;
		}

		// The centre the screen shows for the line that starts with head.
		static Vector2 Centre(string head)
		{
			string line = Line(head);
			// The last '(' is used so the quoted text can't confuse it. For "TextField \"20\" at
			// (870, 616) red" it keeps "870, 616" and drops " red"; the invariant culture keeps
			// the decimal point fixed whatever the machine's locale.
			string[] xy = line.Substring(line.LastIndexOf('(') + 1).Split(')')[0].Split(',');
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		}

		static void ClickOn(string head)
		{
			Vector2 at = Centre(head);
			Harness.Click(at.x, at.y);
		}

		/// <summary>
		/// Press is Harness.Click without moving the mouse: the key is down for one frame and up
		/// for the next.
		/// </summary>
		static void Press(KeyCode key)
		{
			EngineHost.PressKey(key);
			EngineHost.Frame();
			EngineHost.ReleaseKey(key);
			EngineHost.Frame();
		}

		[Fact]
		public void MainMenuHighlightsAndOpensEachScene()
		{
			string[] options = { "Single Player", "Multi Player", "How To Play", "Credits", "Exit" };
			string[] scenes = { "Lobby", "MultiplayerLobby", "HowToPlay", "CreditsScene" };
			// The splash screen is reloaded on each pass because the click leaves it. Exit comes
			// last and has no scene, so it alone is checked through quitRequested.
			for (int i = 0; i < options.Length; i++)
			{
				Harness.Load("Splash Screen");
				EngineHost.Frames(2);
				foreach (string option in options)
				{
					// An option that isn't hovered ends at its centre's ")", with no colour after
					// it.
					Assert.EndsWith(")", Line("GUIText \"" + option + "\""));
				}
				Vector2 at = Centre("GUIText \"" + options[i] + "\"");
				EngineHost.MoveMouse(at.x, at.y);
				EngineHost.Frame();
				Assert.EndsWith("magenta", Line("GUIText \"" + options[i] + "\""));
				// Only the hovered option turns magenta.
				Assert.Single(GUIHost.screenLines, l => l.EndsWith("magenta"));
				ClickOn("GUIText \"" + options[i] + "\"");
				if (i < scenes.Length)
				{
					Assert.Equal(scenes[i], EngineHost.currentScene);
				}
				else
				{
					Assert.True(EngineHost.quitRequested);
				}
			}
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void LobbySetsTheMapSettings()
		{
			Harness.Load("Lobby");
			EngineHost.Frames(2);
			MapSettings settings = MapSettings.GetInstance();
			ClickOn("TextField");
			// "\b" is a backspace. The test expects a red "2" to leave the count at 8, "20" to be
			// applied, a red "65" to keep 20, and letters to bring back "8" with a count of 8.
			string[] typed = { "\b\b2", "0", "\b\b65", "\b\bab" };
			string[] shown = { "TextField \"2\" at (870, 616) red", "TextField \"20\" at (870, 616)", "TextField \"65\" at (870, 616) red", "TextField \"8\" at (870, 616)" };
			int[] counts = { 8, 20, 20, 8 };
			for (int i = 0; i < typed.Length; i++)
			{
				EngineHost.TypeText(typed[i]);
				EngineHost.Frames(2);
				Assert.Equal(shown[i], Line("TextField"));
				Assert.Equal(counts[i], settings.planetCount);
				// The map bounds follow the planet count at twice its value, so 20 planets give
				// (40, 40).
				Assert.Equal(new Vector2(counts[i] * 2, counts[i] * 2), settings.mapBounds);
				// Start Game is gray exactly while the field is red.
				Assert.Equal(shown[i].EndsWith("red"), Line("GUIText \"Start Game\"").EndsWith("gray"));
			}
			string[] areas = { "High\" at (870, 506)", "Low\" at (870, 438)", "Medium\" at (870, 472)" };
			float[] bounds = { 20, 12, 16 };
			for (int i = 0; i < areas.Length; i++)
			{
				// This click lands where each area's button is later expected to show once chosen
				// (870, 540). The chosen area then fixes the bounds: High 20, Low 12, Medium 16.
				Harness.Click(870, 540);
				ClickOn("Button \"" + areas[i]);
				Assert.Equal(new Vector2(bounds[i], bounds[i]), settings.mapBounds);
				Line("Button \"" + areas[i].Split('"')[0] + "\" at (870, 540)");
			}
			ClickOn("Button \"toolSelect\"");
			Assert.True(settings.useToolTip);
			ClickOn("Button \"toolClicked\"");
			Assert.False(settings.useToolTip);

			// a player added and removed while a race list is open
			Harness.Click(397, 603);
			ClickOn("Button \"Add Player\"");
			ClickOn("Button \"Remove Player\"");
			ClickOn("Button \"Defensive\"");
			// Seven Add clicks take the count from 2 towards 9, but it stops at 8, which leaves
			// seven "Computer" rows.
			for (int i = 3; i <= 9; i++)
			{
				ClickOn("Button \"Add Player\"");
				Assert.Equal(System.Math.Min(i, 8), settings.clientCount);
			}
			Assert.Equal(7, GUIHost.screenLines.Count(l => l.StartsWith("GUIText \"Computer\"")));
			// Removing goes down to 2 and no further, leaving one Computer row.
			for (int i = 7; i >= 1; i--)
			{
				ClickOn("Button \"Remove Player\"");
				Assert.Equal(System.Math.Max(i, 2), settings.clientCount);
			}
			Assert.Single(GUIHost.screenLines, l => l.StartsWith("GUIText \"Computer\""));

			Harness.Click(397, 603);
			ClickOn("Button \"Aggresive\"");
			Assert.Equal(AIType.AGGRESIVE, settings.aiTypes[1]);
			EngineHost.Frame();
			// The chosen race shows as "Aggressive" even though its button reads "Aggresive".
			Line("GUIText \"Aggressive\" at (543, 607)");
			Harness.Click(397, 637);
			ClickOn("Button \"The Beliebers\"");
			Assert.Equal(FactionType.BELIEBER, settings.factionTypes[0]);
			EngineHost.Frame();
			Line("GUIText \"The Beliebers\" at (543, 641)");
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void ASecondLobbyStartsTheTwoPlayersItShows()
		{
			Harness.Load("Lobby");
			EngineHost.Frames(2);
			ClickOn("Button \"Add Player\"");
			ClickOn("GUIText \"Menu\"");
			Assert.Equal("Splash Screen", EngineHost.currentScene);
			ClickOn("GUIText \"Single Player\"");
			Assert.Equal("Lobby", EngineHost.currentScene);
			EngineHost.Frame();
			// The Add Player click in the first lobby doesn't carry over: the new lobby shows one
			// computer, and the game starts with two factions.
			Assert.Single(GUIHost.screenLines, l => l.StartsWith("GUIText \"Computer\""));
			ClickOn("GUIText \"Start Game\"");
			Assert.Equal("Space1", EngineHost.currentScene);
			Assert.Equal(2, EngineHost.AllComponents().OfType<SinglePlayerGameController>().Single().factions.Count);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void HowToPlayTurnsFourPagesThenEscReturns()
		{
			Harness.Load("HowToPlay");
			EngineHost.Frame();
			Line("Texture \"tutorialpictures0\"");
			// Space goes forward one page at a time. The fourth press stays on page 3, the last
			// page.
			foreach (int page in new[] { 1, 2, 3, 3 })
			{
				Press(KeyCode.Space);
				Line("Texture \"tutorialpictures" + page + "\"");
			}
			Press(KeyCode.Escape);
			Assert.Equal("Splash Screen", EngineHost.currentScene);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void CreditsScrollThenReturnWhileTheWhaleSwims()
		{
			Harness.Load("CreditsScene");
			EngineHost.Frame();
			Transform whale = GameObject.Find("Whale").transform;
			Vector3 whaleAt = whale.position;
			string credits = Line("GUITexture \"credits\"");
			EngineHost.Frames(10);
			Assert.NotEqual(credits, Line("GUITexture \"credits\""));
			Assert.True((whale.position - whaleAt).magnitude > 1f);
			// Counting starts at 11, the frames already run since the load. The scene is expected
			// to return to the menu after 1900 to 2100 frames.
			int frames = 11;
			while (EngineHost.currentScene == "CreditsScene" && frames < 3000)
			{
				EngineHost.Frame();
				frames++;
			}
			Assert.Equal("Splash Screen", EngineHost.currentScene);
			Assert.InRange(frames, 1900, 2100);
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
