/*
 * Drives whole games frame by frame through Harness and EngineHost, then checks the result through
 * game state, object layers, material colours and the lines GUIHost.screenLines records for drawn
 * GUI elements. Most tests load "Space1", let it run, act by clicking screen points or pressing
 * keys, and step frames again. SendHomeFleetToSeven and FramesUntil are the shared setup and
 * polling helpers. Map calls GalaxyMap.getInstance on every use instead of caching it, so a
 * reloaded scene is read through whatever instance that returns. Several tests finish by requiring
 * EngineHost.exceptions to be empty after all their frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace SpaceHostCostToCost.Tests
{
	// Single-player game view: AI opponents, fog of war, HUD, lasers and planet sounds in "Space1".
	public class GameViewTests
	{
		static GalaxyMap Map
		{
			get { return GalaxyMap.getInstance(); }
		}

		/// <summary>
		/// Projects the planet's world position through the main camera and clicks that screen
		/// point, so the click lands on the planet wherever the map placed it.
		/// </summary>
		static void ClickPlanet(int i)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(Map.planets[i].transform.position);
			Harness.Click(p.x, p.y);
		}

		// Seed 1: home 0 touches 4 and 5; the fleet sent to 7 flies past 4, meets the AI's fleets and takes 7.
		static void SendHomeFleetToSeven()
		{
			Harness.Load("Space1");
			EngineHost.Frames(300);
			ClickPlanet(0);
			ClickPlanet(7);
		}

		/// <summary>
		/// Steps at most 3000 frames, calling eachFrame after each one, and stops as soon as done
		/// holds. done is checked before the first frame, so a condition that already holds runs no
		/// frames. The final Assert makes a condition still unmet at the cap fail the test.
		/// </summary>
		static void FramesUntil(Func<bool> done, Action eachFrame = null)
		{
			for (int i = 0; i < 3000 && !done(); i++)
			{
				EngineHost.Frame();
				if (eachFrame != null)
				{
					eachFrame();
				}
			}
			Assert.True(done());
		}

		/// <summary>
		/// Counts screenLines entries that start with the prefix. Callers include the element kind
		/// and opening quote, so "Label \"Defense: " matches only that label.
		/// </summary>
		static int Count(string start)
		{
			return GUIHost.screenLines.Count(l => l.StartsWith(start));
		}

		/// <summary>
		/// Reads the private routeVisual field by reflection and returns the first colour its
		/// LineRenderer was given through SetColors.
		/// </summary>
		static Color RouteColor(int a, int b)
		{
			FieldInfo visual = typeof(Route).GetField("routeVisual", BindingFlags.NonPublic | BindingFlags.Instance);
			return ((LineRenderer)visual.GetValue(Map.mapRouteList[a, b])).startColor;
		}

		[Fact]
		public void AiOfEachLobbyChoiceDevelopsAndTakesPlanets()
		{
			// optionY holds the screen y clicked for each of the three choices after the click at
			// (397, 603). The assert expects choice i to arrive as ai_strategy i.
			float[] optionY = { 599, 565, 531 };
			for (int choice = 0; choice < 3; choice++)
			{
				Harness.Load("Lobby", 3);
				EngineHost.Frame();
				Harness.Click(397, 603);
				Harness.Click(533, optionY[choice]);
				Harness.Click(870, 76);
				EngineHost.Frames(1000);
				AIClient ai = (AIClient)GameObject.Find("GameController").GetComponent<GameController>().clients[1];
				Assert.Equal(choice, ai.ai_strategy);
				// After 1000 frames, player 1 must own at least one planet whose Buildings child
				// has a child.
				Assert.Contains(Map.planets, p => p.Faction.playerIndex == 1 && p.transform.FindChild("Buildings").childCount > 0);
				string bar = GUIHost.screenLines.Single(l => l.StartsWith("Texture \"playerlist1\""));
				// Split on '(' and ',' leaves the x of "at (x, y)" at index 1, e.g. "Texture
				// \"playerlist1\" at (400, 736)" gives 400. That x must be past 352, where the HUD
				// test finds this bar at the start.
				float centre = float.Parse(bar.Split('(', ',')[1]);
				Assert.True(centre > 352, bar);
				Assert.Empty(EngineHost.exceptions);
			}
		}

		[Fact]
		public void FogLiftsOnCaptureAndWhereAFleetLooks()
		{
			SendHomeFleetToSeven();
			Assert.Equal(11, Map.planets[0].gameObject.layer);
			Assert.Equal(new[] { 10, 10 }, new[] { Map.planets[4].gameObject.layer, Map.planets[5].gameObject.layer });
			Assert.True(Fog.SEMI_FOG == Map.planets[4].renderer.material.color);
			Assert.Equal(9, Map.planets[6].gameObject.layer);
			Assert.True(Fog.FULL_FOG == Map.planets[6].renderer.material.color);
			// Records planet 4's layer every frame, so the asserts below can see that it reached
			// 11 while the fleet passed and ended on 10.
			List<int> passedLayers = new List<int>();
			bool enemySeen = false;
			FramesUntil(() => Map.planets[7].Faction.playerIndex == 0, () =>
			{
				passedLayers.Add(Map.planets[4].gameObject.layer);
				foreach (Ship ship in EngineHost.AllComponents().OfType<Ship>())
				{
					// A ship counts as an enemy sighting only when it sits under a Fleet owned by
					// player 1 and is on layer 11 in some frame.
					enemySeen |= ship.transform.parent != null && ship.transform.parent.GetComponent<Fleet>().faction.playerIndex == 1 && ship.gameObject.layer == 11;
				}
			});
			Assert.Contains(11, passedLayers);
			Assert.Equal(10, passedLayers.Last());
			Assert.True(enemySeen);
			Assert.Equal(new[] { 10, 10 }, new[] { Map.planets[6].gameObject.layer, Map.mapRouteList[7, 6].RouteObject.layer });
			// After the capture, route 7-6 and planet 6 change colour over frames. Fifty frames
			// in, the red channel must be inside a middle band. Sixty frames later it must reach
			// its end range, the same 0.48 to 0.5 band the mask test reaches with SEMI_FOG.
			EngineHost.Frames(50);
			Assert.InRange(RouteColor(7, 6).r, 0.2f, 0.9f);
			Assert.InRange(Map.planets[6].renderer.material.color.r, 0.15f, 0.45f);
			EngineHost.Frames(60);
			Assert.InRange(RouteColor(7, 6).r, 0.97f, 1f);
			Assert.InRange(Map.planets[6].renderer.material.color.r, 0.48f, 0.5f);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void HudShowsControlBarStatsLabelsBarsSlotsMarkerAndSlider()
		{
			Harness.Load("Space1");
			EngineHost.MoveMouse(512, 384);
			EngineHost.Frames(2);
			Assert.Contains("Texture \"playerlist0\" at (288, 736)", GUIHost.screenLines);
			Assert.Contains("Texture \"playerlist1\" at (352, 736)", GUIHost.screenLines);
			Assert.Contains("Texture \"playerlist8\" at (576, 736)", GUIHost.screenLines);
			Assert.Contains("Label \"Defense: 100/100\" at (939, 44)", GUIHost.screenLines);
			Assert.Equal(1, Count("Label \"Population: "));
			List<int> shown = new List<int>();
			// Four press-and-release cycles of V, with one frame while the key is down and one
			// after, must show the defense label 0, 1, 0, 1 times.
			for (int i = 0; i < 4; i++)
			{
				EngineHost.PressKey(KeyCode.V);
				EngineHost.Frame();
				EngineHost.ReleaseKey(KeyCode.V);
				EngineHost.Frame();
				shown.Add(Count("Label \"Defense: "));
			}
			Assert.Equal(new[] { 0, 1, 0, 1 }, shown);
			// The "(P:" GUIText lines with ids appear while L is held: 8 with the key down and
			// none once it is released.
			EngineHost.PressKey(KeyCode.L);
			EngineHost.Frame();
			Assert.Equal(8, GUIHost.screenLines.Count(l => l.StartsWith("GUIText \"(P:") && l.Contains("id: ")));
			EngineHost.ReleaseKey(KeyCode.L);
			EngineHost.Frame();
			Assert.Equal(0, Count("GUIText \"(P:"));
			Assert.Equal(1, Count("Texture \"healthBarBackground\""));
			Assert.Equal(new[] { 1, 3 }, new[] { Count("Texture \"fullSlotTexture\""), Count("Texture \"emptySlotTexture\"") });
			Assert.Equal(0, Count("Texture \"planetSelectIcon\""));
			Harness.Click(512, 384);
			Assert.Contains("Texture \"planetSelectIcon\" at (512, 384)", GUIHost.screenLines);
			// Dragging from x 135 to x 200 with the mouse held moves the slider at (135, 718) to
			// 82.5, and the text field beside it shows "82%".
			EngineHost.MoveMouse(135, 718);
			EngineHost.PressKey(KeyCode.Mouse0);
			EngineHost.Frame();
			EngineHost.MoveMouse(200, 718);
			EngineHost.Frame();
			EngineHost.ReleaseKey(KeyCode.Mouse0);
			EngineHost.Frame();
			Assert.Contains("Slider 82.5 at (135, 718)", GUIHost.screenLines);
			Assert.Contains("TextField \"82%\" at (51, 703)", GUIHost.screenLines);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void LasersFlyBetweenPassingFleetsAndVanishOnArrival()
		{
			SendHomeFleetToSeven();
			// Maps each laser seen with a target to its last distance from that target. A value of
			// -1 marks a laser that has gone and was already counted.
			Dictionary<Effect, float> lastDistance = new Dictionary<Effect, float>();
			int arrived = 0;
			// The loop ends once at least one laser has arrived and every laser ever seen compares
			// equal to null.
			FramesUntil(() => arrived > 0 && lastDistance.Keys.All(l => l == null), () =>
			{
				foreach (Effect laser in lastDistance.Keys.ToArray())
				{
					// A key that now equals null has gone. It counts as an arrival if its last
					// distance was under 0.2, and setting -1 stops it from being counted twice.
					if (laser == null && lastDistance[laser] >= 0)
					{
						arrived += lastDistance[laser] < 0.2f ? 1 : 0;
						lastDistance[laser] = -1;
					}
				}
				foreach (Effect laser in EngineHost.AllComponents().OfType<Effect>().Where(l => l.target != null))
				{
					float distance = (laser.target.position - laser.transform.position).magnitude;
					// Distance may only shrink, with 0.05 of slack per frame, so a laser that
					// moves away from its target fails the test.
					Assert.True(!lastDistance.ContainsKey(laser) || distance < lastDistance[laser] + 0.05f);
					lastDistance[laser] = distance;
				}
			});
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void CapturingAPlanetPlaysGainAndLosingItPlaysLose()
		{
			SendHomeFleetToSeven();
			SoundManager sounds = Camera.main.GetComponent<SoundManager>();
			FramesUntil(() => Map.planets[7].Faction.playerIndex == 0);
			Assert.True(sounds.gainplanet.isPlaying && !sounds.loseplanet.isPlaying);
			// Waits for player 1 to take planet 7 back, after which the loss sound must be
			// playing.
			FramesUntil(() => Map.planets[7].Faction.playerIndex == 1);
			Assert.True(sounds.loseplanet.isPlaying);
		}

		// Planets 0, 1 the AI's, 2 and 3 neutral, 4 the enemy's; routes 0-1, 1-2, 0-3, 3-4. Taking 2 makes 0 and 1 safe,
		// 3 borders the enemy: the safe count weighs more than an enemy neighbour for Defensive, less for Aggressive.
		[Fact]
		public void AiTargetsThePlanetOfHighestInfluence()
		{
			EngineHost.Reset();
			int[] owners = { 1, 1, -1, -1, 0 };
			Planet[] planets = new Planet[5];
			for (int i = 0; i < 5; i++)
			{
				planets[i] = new GameObject("Planet" + i).AddComponent<Planet>();
				planets[i].id = i;
				planets[i].Faction = new Faction(owners[i]);
			}
			// Only planet 0 gets resources, and both expected move lists start with 0, the planet
			// selected before the target.
			planets[0].resources = new PlanetResources(0, 0, 50);
			float[,] routes = new float[5, 5];
			foreach (int[] r in new[] { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 0, 3 }, new[] { 3, 4 } })
			{
				// Each listed pair sets both directions to 1, which keeps the route table
				// symmetric.
				routes[r[0], r[1]] = routes[r[1], r[0]] = 1;
			}
			foreach (AIType type in new[] { AIType.DEFENSIVE, AIType.AGGRESIVE })
			{
				AIClient ai = new AIClient(routes, planets, type);
				ai.faction = new Faction(1);
				List<int> moves = new List<int>();
				// Both the select and the deselect event log the planet id, so a move from 0 to 2
				// records {0, 2}.
				ai.PlayerPlanetSelect += p => moves.Add(p.id);
				ai.PlayerPlanetDeselect += (p, fleets) => moves.Add(p.id);
				ai.doAIMove();
				Assert.Equal(type == AIType.DEFENSIVE ? new[] { 0, 2 } : new[] { 0, 3 }, moves);
			}
		}

		// A second game in the process, with more planets: the first game's fog must not act on it.
		[Fact]
		public void FogStateFollowsOwnershipAndSight()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Harness.Load("Space1");
			// The indices up to 11 used below depend on this second game having 12 planets.
			MapSettings.GetInstance().planetCount = 12;
			EngineHost.Frames(2);
			ArrayList factions = GameObject.Find("GameController").GetComponent<GameController>().factions;
			// near is the first planet joined to 0. next is a planet joined to near that is still
			// on layer 9. far is a planet from 8 to 11 on layer 9 with no route to near. First
			// throws if no such planet exists.
			int near = Enumerable.Range(1, 11).First(i => Map.mapRoutes[0, i] > 0);
			int next = Enumerable.Range(1, 11).First(i => Map.mapRoutes[near, i] > 0 && Map.planets[i].gameObject.layer == 9);
			int far = Enumerable.Range(8, 4).First(i => Map.mapRoutes[near, i] == 0 && Map.planets[i].gameObject.layer == 9);
			Planet taken = Map.planets[near];
			// No frames run between these Faction changes, so the layer and collider asserts
			// expect each change to act immediately.
			taken.Faction = (Faction)factions[0];
			Assert.Equal(new[] { 11, 10, 10 }, new[] { taken.gameObject.layer, Map.planets[next].gameObject.layer, Map.mapRouteList[near, next].RouteObject.layer });
			Assert.True(taken.GetComponentInChildren<BoxCollider>().enabled);
			taken.Faction = (Faction)factions[1];
			Assert.Equal(10, taken.gameObject.layer);
			Assert.False(taken.GetComponentInChildren<BoxCollider>().enabled);

			// A player-0 scout and a lone fighter are placed one unit from far. Moving only the
			// scout away to (500, 500, 0) must put both far and the fighter back on layer 9.
			Vector3 nearFar = Map.planets[far].transform.position + new Vector3(1, 0, 0);
			Fleet scout = FleetFactory.getInstance().buildStandard(nearFar, (Faction)factions[0]);
			Ship enemy = ShipFactory.getInstance().buildFighter();
			enemy.transform.position = nearFar;
			EngineHost.Frames(2);
			Assert.Equal(new[] { 11, 11 }, new[] { Map.planets[far].gameObject.layer, enemy.gameObject.layer });
			scout.transform.position = new Vector3(500, 500, 0);
			EngineHost.Frames(2);
			Assert.Equal(new[] { 9, 9 }, new[] { Map.planets[far].gameObject.layer, enemy.gameObject.layer });
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void ColorAnimationBlendsTheMaskOnlyWhenAsked()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			GameObject planet = Map.planets[2].gameObject;
			Renderer halo = Map.planets[2].halo.renderer;
			Assert.Equal(0.05f, halo.material.color.r, 3);
			// Only after the Advance call with true, and over the frames that follow, must the
			// planet's and halo's red channels move. The halo ends near half the planet's value.
			ColorAnimatorUtil.DescendingSetNextColorMask(planet, Fog.SEMI_FOG);
			ColorAnimatorUtil.DescendingColorAnimatorAdvance(planet, 1f, true);
			EngineHost.Frames(25);
			Assert.InRange(planet.renderer.material.color.r, 0.25f, 0.35f);
			Assert.InRange(halo.material.color.r, 0.12f, 0.18f);
			EngineHost.Frames(30);
			Assert.InRange(planet.renderer.material.color.r, 0.49f, 0.5f);
			Assert.InRange(halo.material.color.r, 0.245f, 0.25f);
			// Advancing instantly with false must return the planet to white and set the halo's
			// red channel to 0.5.
			ColorAnimatorUtil.DescendingColorAnimatorAdvanceInstantly(planet, false);
			Assert.True(Color.white == planet.renderer.material.color);
			Assert.Equal(0.5f, halo.material.color.r, 3);
		}
	}
}
