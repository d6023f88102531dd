/*
 * Plays "Space1" by reaching into the game's singletons (GalaxyMap, ShipPlanetRouter,
 * FleetFactory, ShipFactory, ShipPlanetConflictResolve), sometimes through input and sometimes by
 * calling them directly. Input means clicks at a planet's screen point, held keys and right-button
 * drags. The helpers turn planets into screen points, wait until the router no longer lists a
 * fleet, and build standing fleets of fighters. Each test starts from Harness.Load, so the
 * singletons are fresh and the seed is fixed, and a planet's id indexes both the planets array and
 * mapRoutes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace SpaceHostCostToCost.Tests
{
	// A single-player game in "Space1", played through EngineHost as the example does.
	public class SinglePlayerTests
	{
		/// <summary>
		/// Read fresh on every use, so after a new game it returns the new map's array.
		/// </summary>
		static Planet[] Planets { get { return GalaxyMap.getInstance().planets; } }

		/// <summary>
		/// The cost of one fighter as the tests reckon it (pop, build mats, ship mats). With 7 pop
		/// and 100 ship mats, pop limits the fleet to 2, leaving (1, 0, 80).
		/// </summary>
		static PlanetResources Fighter { get { return new PlanetResources(3, 0, 10); } }

		static Vector3 OnScreen(Planet p)
		{
			return Camera.main.WorldToScreenPoint(p.transform.position);
		}

		static void ClickPlanet(Planet p)
		{
			Vector3 s = OnScreen(p);
			Harness.Click(s.x, s.y);
		}

		/// <summary>
		/// The extra frame after the release lets the game see the key go up.
		/// </summary>
		static void Hold(KeyCode key, int frames)
		{
			EngineHost.PressKey(key);
			EngineHost.Frames(frames);
			EngineHost.ReleaseKey(key);
			EngineHost.Frame();
		}

		// Holds the right button on p, drags 100 pixels out at angle (degrees) and lets go.
		static void RightDrag(Planet p, float angle)
		{
			Vector3 at = OnScreen(p);
			EngineHost.MoveMouse(at.x, at.y);
			EngineHost.PressKey(KeyCode.Mouse1);
			EngineHost.Frame();
			EngineHost.MoveMouse(at.x + 100 * Mathf.Cos(angle * Mathf.Deg2Rad), at.y + 100 * Mathf.Sin(angle * Mathf.Deg2Rad));
			EngineHost.Frame();
			EngineHost.ReleaseKey(KeyCode.Mouse1);
			EngineHost.Frame();
		}

		/// <summary>
		/// Takes the first neutral planet that has a route to p. It throws if there is none.
		/// </summary>
		static Planet NeutralNeighbour(Planet p)
		{
			return Planets.First(n => GalaxyMap.getInstance().mapRoutes[p.id, n.id] > 0 && n.Faction.playerIndex == -1);
		}

		/// <summary>
		/// Gives up after 3000 frames, so a fleet that never lands doesn't hang the test; callers
		/// check the outcome themselves.
		/// </summary>
		static void Land(Fleet f)
		{
			for (int i = 0; i < 3000 && ShipPlanetRouter.getInstance().fleets.Contains(f); i++)
			{
				EngineHost.Frame();
			}
		}

		/// <summary>
		/// Two clicks, each followed by two frames, lead from the splash screen through the lobby
		/// into Space1.
		/// </summary>
		static void StartFromMenu()
		{
			Harness.Click(512, 287);
			EngineHost.Frames(2);
			Harness.Click(870, 76);
			EngineHost.Frames(2);
		}

		/// <summary>
		/// The fleet isn't put on the planet; callers push it or resolve it themselves.
		/// </summary>
		static Fleet StandingFleet(Planet home, int fighters)
		{
			Fleet f = FleetFactory.getInstance().buildStandard(home.transform.position, home.Faction);
			for (int i = 0; i < fighters; i++)
			{
				f.ships.Add(ShipFactory.getInstance().buildFighter());
			}
			return f;
		}

		/// <summary>
		/// Each resource is compared to two decimal places.
		/// </summary>
		static void AssertClose(PlanetResources expected, PlanetResources actual)
		{
			Assert.Equal(expected.pop, actual.pop, 2);
			Assert.Equal(expected.buildMats, actual.buildMats, 2);
			Assert.Equal(expected.shipMats, actual.shipMats, 2);
		}

		[Fact]
		public void StartGameMakesAGalaxyWithHomesRoutesAndLabels()
		{
			Harness.Load("Splash Screen");
			EngineHost.Frames(2);
			StartFromMenu();
			Assert.Equal("Space1", EngineHost.currentScene);
			MapSettings settings = MapSettings.GetInstance();
			GalaxyMap map = GalaxyMap.getInstance();
			Assert.Equal(settings.planetCount, map.planets.Length);
			// The private degree table is read by reflection, and each entry must equal the number
			// of routes counted for that planet.
			int[] degrees = (int[])typeof(GalaxyMap).GetField("degrees", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
			for (int i = 0; i < map.planets.Length; i++)
			{
				Assert.Equal(i, map.planets[i].id);
				// The first clientCount planets are the players' homes, one per player in order;
				// the rest are neutral (-1).
				Assert.Equal(i < settings.clientCount ? i : -1, map.planets[i].Faction.playerIndex);
				int degree = 0;
				for (int j = 0; j < map.planets.Length; j++)
				{
					if (map.mapRoutes[i, j] > 0)
					{
						// a route is as long as the planets stand apart
						Assert.Equal(Vector3.Distance(map.planets[i].transform.position, map.planets[j].transform.position), map.mapRoutes[i, j], 3);
						degree++;
						LineRenderer line = map.mapRouteList[i, j].RouteObject.GetComponent<LineRenderer>();
						// Each route's line is drawn from the lower id to the higher, whichever of
						// [i, j] or [j, i] is read.
						Assert.Equal(map.planets[System.Math.Min(i, j)].transform.position, line.GetPosition(0));
						Assert.Equal(map.planets[System.Math.Max(i, j)].transform.position, line.GetPosition(1));
					}
				}
				Assert.Equal(degree, degrees[i]);
			}
			// A breadth-first search from planet 0 must reach every planet, so the route graph is
			// connected.
			HashSet<int> reached = new HashSet<int> { 0 };
			Queue<int> open = new Queue<int>(reached);
			while (open.Count > 0)
			{
				int u = open.Dequeue();
				for (int v = 0; v < map.planets.Length; v++)
				{
					if (map.mapRoutes[u, v] > 0 && reached.Add(v))
					{
						open.Enqueue(v);
					}
				}
			}
			Assert.Equal(map.planets.Length, reached.Count);
			EngineHost.PressKey(KeyCode.L);
			EngineHost.Frame();
			foreach (Planet p in map.planets)
			{
				Assert.Contains(GUIHost.screenLines, l => l.Contains("id: " + p.id + "\""));
			}
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void OwnedPlanetsGrowToTheirMaxAndRepairNeutralOnesStay()
		{
			Harness.Load("Space1");
			EngineHost.Frame();
			Planet home = Planets[0];
			// 1% more growth per population: 50 grows the base rates by half
			home.resources = new PlanetResources(50, 0, 0);
			EngineHost.Frame();
			// After one frame from zero, build mats equal the base rate times 1.5 times the frame
			// time.
			Assert.Equal(home.growthRates.buildMats * 1.5f * Time.deltaTime, home.resources.buildMats, 4);
			// Starting one below the maximum, 100 frames fill the planet up to its maximum without
			// going past it, and defence repairs above 50.
			home.resources = home.maxResources - new PlanetResources(1, 1, 1);
			home.DefenseRating = 50;
			EngineHost.Frames(100);
			AssertClose(home.maxResources, home.resources);
			Assert.True(home.DefenseRating > 50);
			Assert.True(Planets[1].resources.pop > 0);
			foreach (Planet p in Planets.Where(p => p.Faction.playerIndex == -1))
			{
				AssertClose(new PlanetResources(0, 0, 0), p.resources);
				Assert.Equal(0, p.DefenseRating);
			}
		}

		[Fact]
		public void ClickingOwnPlanetThenTargetSendsAPaidFleetOrTheSlotFleets()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Planet home = Planets[0];
			Planet target = NeutralNeighbour(home);
			// With 30 pop and 45 ship mats, ship mats limit the fleet to four fighters: they cost
			// 12 pop and 40 ship mats, leaving 5 ship mats.
			home.resources = new PlanetResources(30, 0, 45);
			ClickPlanet(home);
			ClickPlanet(target);
			ArrayList fleets = ShipPlanetRouter.getInstance().fleets;
			Fleet sent = fleets.Cast<Fleet>().Single(f => f.faction.playerIndex == 0);
			Assert.Equal(4, sent.ships.Count);
			Assert.True(home.resources.shipMats < 7);
			Assert.Equal(new[] { target }, sent.planetRoute.ToArray());

			ClickPlanet(home);
			// With slot key 1 held, the target click is expected to send that slot's standing
			// fleet, a FlagShipFleet, instead of buying a new one.
			EngineHost.PressKey(KeyCode.Alpha1);
			ClickPlanet(target);
			EngineHost.ReleaseKey(KeyCode.Alpha1);
			Assert.Empty(home.standingFleets);
			Assert.Contains(fleets.Cast<Fleet>(), f => f is FlagShipFleet);

			// Holding 0 for a frame is expected to set the time scale to 2.
			Hold(KeyCode.Alpha0, 1);
			Assert.Equal(2f, Time.timeScale);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void FleetsCaptureNeutralPlanetsAndFailOnHomes()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			ShipPlanetRouter router = ShipPlanetRouter.getInstance();
			Planet home = Planets[0];
			Planet target = NeutralNeighbour(home);
			home.resources = new PlanetResources(30, 0, 45);
			// A null slot list makes the router pay for a new fleet from the planet's resources.
			// The same 30/45 start gives four fighters, three of which are expected to stand on
			// the captured planet.
			router.Route(new[] { home }, target, null);
			Fleet fleet = (Fleet)router.fleets[router.fleets.Count - 1];
			Land(fleet);
			Assert.Equal(0, target.Faction.playerIndex);
			// The halo takes up to 150 frames to show the new owner's colour.
			EngineHost.Frames(150);
			Assert.Equal(FactionColorSettings.GetFactionColor(0), target.halo.renderer.material.color);
			Assert.Same(fleet, target.standingFleets[0]);
			Assert.Equal(3, fleet.ships.Count);

			Planet enemy = Planets[1];
			float defence = enemy.DefenseRating;
			// Slot 1 sends the standing fleet against the other player's home. It is expected to
			// be destroyed, which Unity's == reports as null, while the home stays player 1's and
			// loses more than 5 defence.
			router.Route(new[] { target }, enemy, new ArrayList { 1 });
			Land(fleet);
			Assert.True(fleet == null);
			Assert.Equal(1, enemy.Faction.playerIndex);
			Assert.True(enemy.DefenseRating < defence - 5);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void FWithTwoSlotKeysMergesTheStandingFleets()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Planet home = Planets[0];
			home.PushFleet(StandingFleet(home, 2));
			ClickPlanet(home);
			EngineHost.PressKey(KeyCode.Alpha1);
			EngineHost.PressKey(KeyCode.Alpha2);
			// F with slots 1 and 2 held merges their fleets into one of 3 ships. The later
			// MergeFleets over slots 1 to 3 adds 1 + 2 more, for 6.
			Hold(KeyCode.F, 1);
			EngineHost.ReleaseKey(KeyCode.Alpha1);
			EngineHost.ReleaseKey(KeyCode.Alpha2);
			Assert.Single(home.standingFleets);
			Assert.Equal(3, ((Fleet)home.standingFleets[0]).ships.Count);
			home.PushFleet(StandingFleet(home, 1));
			home.PushFleet(StandingFleet(home, 2));
			home.MergeFleets(new ArrayList { 1, 2, 3 });
			Assert.Single(home.standingFleets);
			Assert.Equal(6, ((Fleet)home.standingFleets[0]).ships.Count);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void RightDragInEachDirectionBuildsThatBuildingWhenAffordable()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Planet home = Planets[0];
			PlanetResources growth = home.growthRates, max = home.maxResources;
			float repair = home.DefenseRepairRate;
			// Sector k's type and building. Even k means storage and odd k means factory, so k = 3
			// (157.5 degrees) builds a ship-mat factory.
			DevType[] dev = { DevType.BUILD_MAT, DevType.POPULATION, DevType.POPULATION, DevType.SHIP_MAT, DevType.SHIP_MAT, DevType.DEFENSE, DevType.DEFENSE, DevType.BUILD_MAT };
			for (int k = 0; k < 9; k++)
			{
				// The ninth drag repeats the first direction with no resources. It must build
				// nothing, which leaves stage 1 and eight buildings.
				home.resources = k < 8 ? home.maxResources : new PlanetResources(0, 0, 0);
				RightDrag(home, 22.5f + 45 * (k % 8));
				if (k < 8)
				{
					BuildingType b = k == 0 || k == 2 || k == 4 || k == 6 ? BuildingType.STORAGE : BuildingType.FACTORY;
					Assert.Equal(1, home.dev.GetDevelopmentStage(dev[k], b));
					Assert.True(home.resources.buildMats < home.maxResources.buildMats - 9);
				}
			}
			Assert.Equal(1, home.dev.GetDevelopmentStage(DevType.BUILD_MAT, BuildingType.STORAGE));
			Assert.Equal(8, home.transform.FindChild("Buildings").childCount);
			Assert.True(home.growthRates.pop > growth.pop && home.maxResources.shipMats > max.shipMats);
			Assert.True(home.DefenseRepairRate > repair);
			// a planet the player does not own gets no building, however rich
			Planet neutral = NeutralNeighbour(home);
			neutral.resources = neutral.maxResources;
			RightDrag(neutral, 22.5f);
			Assert.Equal(0, neutral.transform.FindChild("Buildings").childCount);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void CameraPansWithinTheMapZoomsRotatesAndTogglesTheAngledView()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Transform cam = Camera.main.transform;
			Vector3 start = cam.position;
			Vector3 up = cam.up;
			Hold(KeyCode.W, 10);
			Assert.True(Vector3.Distance(start, cam.position) > 1);
			foreach (KeyCode k in new[] { KeyCode.A, KeyCode.S, KeyCode.D })
			{
				// A thousand frames push the camera to the edge, and a hundred more must move it
				// less than 1, within 20 of the centre.
				Hold(k, 1000);
				Vector3 edge = cam.position;
				Hold(k, 100);
				Assert.True(Vector3.Distance(edge, cam.position) < 1);
				Assert.True(System.Math.Abs(edge.x) < 20 && System.Math.Abs(edge.y) < 20);
			}
			float z = cam.position.z;
			Hold(KeyCode.KeypadMinus, 3);
			Assert.True(cam.position.z < z - 1);
			Hold(KeyCode.KeypadPlus, 3);
			Assert.True(System.Math.Abs(cam.position.z - z) < 0.5f);
			Hold(KeyCode.Q, 10);
			// A dot product below 0.996 means the camera has rolled more than about 5 degrees;
			// above 0.99985 means it is back within about 1 degree.
			Assert.True(Vector3.Dot(up, cam.up) < 0.996f);
			Hold(KeyCode.E, 10);
			Assert.True(Vector3.Dot(up, cam.up) > 0.99985f);
			Hold(KeyCode.C, 1);
			Assert.True(cam.forward.z < 0.9f);
			EngineHost.Frames(20);
			Hold(KeyCode.C, 1);
			Assert.True(Vector3.Dot(up, cam.up) > 0.99985f);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void AllPlanetsOfOneFactionEndTheGameAndANewGameIsFresh()
		{
			Harness.Load("Splash Screen");
			EngineHost.Frames(2);
			StartFromMenu();
			GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
			// The old array is kept so the new game's map can be shown to be a different one.
			Planet[] old = Planets;
			foreach (Planet p in old)
			{
				p.Faction = (Faction)controller.factions[0];
			}
			EngineHost.Frames(2);
			Assert.Equal("Victory", EngineHost.currentScene);
			Harness.Click(512, 307);
			EngineHost.Frames(2);
			StartFromMenu();
			Assert.Equal("Space1", EngineHost.currentScene);
			Assert.NotSame(old, Planets);
			Assert.Equal(1, Planets[1].Faction.playerIndex);
			Assert.Equal(-1, Planets[2].Faction.playerIndex);
			Planets[0].resources = new PlanetResources(30, 0, 45);
			ShipPlanetRouter.getInstance().Route(new[] { Planets[0] }, NeutralNeighbour(Planets[0]), null);
			EngineHost.Frames(300);
			// The controller is looked up again because the new game's scene has its own.
			controller = GameObject.Find("GameController").GetComponent<GameController>();
			foreach (Planet p in Planets)
			{
				p.Faction = (Faction)controller.factions[1];
			}
			EngineHost.Frames(2);
			Assert.Equal("Loser", EngineHost.currentScene);
			Assert.Empty(EngineHost.exceptions);
		}

		[Fact]
		public void ShortestPathFollowsRouteLengthsNotHops()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			float[,] routes = GalaxyMap.getInstance().mapRoutes;
			// Clearing the routes leaves 0-2-3 at a length of 2 against a direct 0-3 of 5, so the
			// fleet goes by way of 2. A direct 1.5 then wins, and planet 4, which has no routes,
			// adds no fleet.
			System.Array.Clear(routes, 0, routes.Length);
			routes[0, 2] = routes[2, 0] = 1;
			routes[2, 3] = routes[3, 2] = 1;
			routes[0, 3] = routes[3, 0] = 5;
			ShipPlanetRouter router = ShipPlanetRouter.getInstance();
			router.Route(new[] { Planets[0] }, Planets[3], new ArrayList { 1 });
			Fleet f = (Fleet)router.fleets[0];
			Assert.Equal(new[] { Planets[2], Planets[3] }, f.planetRoute.ToArray());
			routes[0, 3] = routes[3, 0] = 1.5f;
			// Exactly enough for one fighter.
			Planets[0].resources = new PlanetResources(3, 0, 10);
			router.Route(new[] { Planets[0] }, Planets[3], null);
			Assert.Equal(new[] { Planets[3] }, ((Fleet)router.fleets[1]).planetRoute.ToArray());
			router.Route(new[] { Planets[0] }, Planets[4], null);
			Assert.Equal(2, router.fleets.Count);
		}

		[Fact]
		public void AFleetHasAsManyFightersAsTheSourcePaysFor()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			ShipPlanetRouter router = ShipPlanetRouter.getInstance();
			Planet home = Planets[0];
			// Each case is pop, build mats, ship mats and the fighters expected. Holding 2 pop
			// pays for none, so no fleet is added and the resources stay as they were.
			foreach (float[] r in new[] { new float[] { 7, 0, 100, 2 }, new float[] { 2, 9, 9, 0 } })
			{
				home.resources = new PlanetResources(r[0], r[1], r[2]);
				int before = router.fleets.Count;
				router.Route(new[] { home }, NeutralNeighbour(home), null);
				Assert.Equal(r[3] > 0 ? before + 1 : before, router.fleets.Count);
				if (r[3] > 0)
				{
					Assert.Equal((int)r[3], ((Fleet)router.fleets[before]).ships.Count);
				}
				AssertClose(new PlanetResources(r[0], r[1], r[2]) - Fighter * r[3], home.resources);
			}
		}

		[Fact]
		public void EachShipSpendsItsAttackOnDefenceUntilThePlanetFalls()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Planet planet = Planets[3];
			Faction attacker = Planets[0].Faction;
			planet.DefenseRating = 10;
			// Defence 10 against five fighters: the planet is expected to fall to the attacker
			// with one ship left standing.
			ShipPlanetConflictResolve.getInstance().Resolve(StandingFleet(Planets[0], 5), planet);
			Assert.Same(attacker, planet.Faction);
			Assert.Single(((Fleet)planet.standingFleets[0]).ships);
		}

		[Fact]
		public void AFleetWithoutAFreeSlotIsScrappedForTwoThirdsOfItsCost()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Planet planet = Planets[3];
			for (int i = 0; i < planet.fleetSlots; i++)
			{
				planet.PushFleet(StandingFleet(planet, 1));
			}
			Fleet extra = StandingFleet(planet, 2);
			planet.PushFleet(extra);
			Assert.True(extra == null);
			Assert.Equal(planet.fleetSlots, planet.standingFleets.Count);
			// The planet starts neutral and empty, so the refund of 1.32 fighters' worth gives
			// 3.96 pop and 13.2 ship mats.
			AssertClose(Fighter * 1.32f, planet.resources);
		}

		[Fact]
		public void DevelopmentStopsAtItsCap()
		{
			Harness.Load("Space1");
			EngineHost.Frame();
			Planet home = Planets[0];
			for (int i = 0; i < 5; i++)
			{
				// Each try gets the same fresh resources. The fifth try, past stage 4, must leave
				// them untouched and add no fifth building.
				home.resources = new PlanetResources(10, 20, 0);
				home.DevelopPlanet(DevType.POPULATION, BuildingType.FACTORY);
			}
			Assert.Equal(4, home.dev.GetDevelopmentStage(DevType.POPULATION, BuildingType.FACTORY));
			AssertClose(new PlanetResources(10, 20, 0), home.resources);
			Assert.Equal(4, home.transform.FindChild("Buildings").childCount);
		}
	}
}
