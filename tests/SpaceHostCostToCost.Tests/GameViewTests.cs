using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace SpaceHostCostToCost.Tests
{
	public class GameViewTests
	{
		readonly ITestOutputHelper output;
		public GameViewTests(ITestOutputHelper output) { this.output = output; }

		[Fact]
		public void Explore()
		{
			Harness.Load("Space1");
			EngineHost.Frames(2);
			Harness.Load("Space1", 3);
			MapSettings.GetInstance().planetCount = 12;
			EngineHost.Frames(2);
			GalaxyMap map = GalaxyMap.getInstance();
			Dump(map);
			EngineHost.Frames(300);
			Harness.Click(512, 384);
			Vector3 t = Camera.main.WorldToScreenPoint(map.planets[4].transform.position);
			Harness.Click(t.x, t.y);
			output.WriteLine("fleets " + ShipPlanetRouter.getInstance().fleets.Count);
			for (int k = 0; k < 40; k++) { EngineHost.Frames(10); output.WriteLine(k + " p4 f" + map.planets[4].Faction.playerIndex + " l" + map.planets[4].gameObject.layer + " p5 l" + map.planets[5].gameObject.layer + " p6 l" + map.planets[6].gameObject.layer + " " + map.planets[6].renderer.material.color+ " halo6 " + map.planets[6].halo.renderer.material.color + " r46 " + map.mapRouteList[4,6].RouteObject.layer); }
			Dump(map);
		}
		void Dump(GalaxyMap map)
		{
			for (int i = 0; i < map.planets.Length; i++)
			{
				Planet p = map.planets[i];
				string routes = "";
				for (int j = 0; j < map.planets.Length; j++) if (map.mapRoutes[i, j] > 0) routes += j + ":" + map.mapRouteList[i, j].RouteObject.layer + " ";
				output.WriteLine(i + " id" + p.id + " f" + p.Faction.playerIndex + " layer" + p.gameObject.layer + " col " + p.renderer.material.color + " halo " + p.halo.renderer.material.color + " scr " + Camera.main.WorldToScreenPoint(p.transform.position) + " routes " + routes);
			}
			foreach (var e in EngineHost.exceptions) output.WriteLine(e.ToString());
		}
	}
}
