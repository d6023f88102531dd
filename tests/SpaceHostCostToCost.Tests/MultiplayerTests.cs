using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

namespace SpaceHostCostToCost.Tests
{
	// Multiplayer on this machine: example processes that host and join over loopback, port 25000.
	public class MultiplayerTests
	{
		// An example process fed commands on its standard input. Each Send ends with "mark N", an unknown command the
		// example answers with "bad command: mark N", so Wait knows when everything sent before it has run.
		sealed class Peer : IDisposable
		{
			readonly Process process;
			readonly List<string> lines = new List<string>();
			int marks;

			public Peer()
			{
				ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"");
				start.RedirectStandardInput = true;
				start.RedirectStandardOutput = true;
				start.RedirectStandardError = true;
				process = Process.Start(start);
				// Output arrives on another thread, so lines is only touched under its lock.
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
				process.ErrorDataReceived += (sender, e) => { };
				// Standard error is read and dropped so that a full pipe cannot stall the example.
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
			}

			public void Send(params string[] commands)
			{
				foreach (string command in commands)
				{
					process.StandardInput.WriteLine(command);
				}
				// The counter rises before the write, so Wait always looks for the mark of the
				// latest Send.
				process.StandardInput.WriteLine("mark " + ++marks);
				process.StandardInput.Flush();
			}

			// What the process printed up to the last mark, waiting for it while idle runs (by default a short sleep).
			public List<string> Wait(Action idle = null)
			{
				string mark = "bad command: mark " + marks;
				Stopwatch clock = Stopwatch.StartNew();
				while (true)
				{
					lock (lines)
					{
						int at = lines.IndexOf(mark);
						if (at >= 0)
						{
							List<string> output = lines.GetRange(0, at + 1);
							// Lines up to the mark are removed, so the next Wait returns only what
							// came after.
							lines.RemoveRange(0, at + 1);
							return output;
						}
					}
					// Gives up after 60 s without the mark.
					Assert.True(clock.Elapsed.TotalSeconds < 60, "no '" + mark + "' from the example");
					(idle ?? (() => Thread.Sleep(20)))();
				}
			}

			public void Dispose()
			{
				// Only a process still running is killed. WaitForExit lets it finish exiting
				// before the handle is released.
				if (!process.HasExited)
				{
					process.Kill();
				}
				process.WaitForExit();
				process.Dispose();
			}
		}

		// The planets a screen lists, each at its centre.
		static Dictionary<int, Vector2> Planets(List<string> screen)
		{
			// "Planet 3 at (512, -40)" becomes 3 -> (512, -40). Lines in any other form are
			// skipped, and a repeated id throws.
			return screen.Select(l => Regex.Match(l, "^Planet (\\d+) at \\((-?\\d+), (-?\\d+)\\)")).Where(m => m.Success).ToDictionary(
				m => int.Parse(m.Groups[1].Value), m => new Vector2(int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value)));
		}

		// The defence a screen's label (L held) shows for planet id.
		static int Defence(List<string> screen, int id)
		{
			// The closing quote keeps id 1 from matching id 10 or 11, and "(D:37/" gives 37.
			// Single throws unless exactly one label matches.
			return int.Parse(Regex.Match(screen.Single(l => l.Contains(",id: " + id + "\"")), "\\(D:(\\d+)/").Groups[1].Value);
		}

		// Runs both examples a step at a time until done accepts what the step printed on each, for up to 30 s.
		static void Poll(Peer host, string[] hostStep, Peer client, string[] clientStep, Func<List<string>, List<string>, bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (true)
			{
				// Both Waits finish before done runs, so each round's output covers the whole step
				// on both sides.
				host.Send(hostStep);
				client.Send(clientStep);
				if (done(host.Wait(), client.Wait()))
				{
					return;
				}
				Assert.True(clock.Elapsed.TotalSeconds < 30, "the examples did not get there in 30 s");
			}
		}

		// The menu's "Multi Player", the lobby's address field cleared and typed, then Join.
		static readonly string[] join = { "frames 2", "click 512 228", "frames 2", "click 512 493", "type " + string.Concat(Enumerable.Repeat("\\b", 9)),
		                                  "type 127.0.0.1", "frames 2", "click 512 448" };

		[Fact]
		public void AClientsOrderCapturesAPlanetOnBothScreens()
		{
			using (Peer host = new Peer())
			using (Peer client = new Peer())
			{
				// Multi Player, then Host.
				host.Send("frames 2", "click 512 228", "frames 2", "click 512 548", "frames 2");
				host.Wait();
				// The client joins, goes back to the menu and joins again: the network numbers it 2, the game 1.
				client.Send(join);
				Poll(host, new[] { "sleep 200" }, client, new[] { "sleep 200" }, (onHost, onClient) => onClient.Contains("Connected to server as player 1"));
				client.Send("click 512 348");
				client.Send(join);
				bool connected = false;
				// The |= keeps the connect line once it has been seen. It is printed only once,
				// and the host's label may show in a later round.
				Poll(host, new[] { "sleep 200", "screen" }, client, new[] { "sleep 200" }, (onHost, onClient) =>
					(connected |= onClient.Contains("Connected to server as player 2")) && onHost.Contains("Label \"Players: host, player 2\" at (512, 553)"));

				// Both run the game until the client shows all 8 planets and its home (id 1) has the ship materials for two
				// fighters; then it zooms out and lists the planets on its screen.
				host.Send("click 512 448");
				bool indexed = false;
				// The index line is kept across rounds the same way.
				Poll(host, new[] { "sleep 200" }, client, new[] { "sleep 200", "press L", "frames 2", "screen", "release L" }, (onHost, onClient) =>
					(indexed |= onClient.Contains("Setting player index for client: 1"))
					&& onClient.Count(l => l.StartsWith("GUIText") && l.Contains("id: ")) == 8
					&& onClient.Any(l => l.Contains(",id: 1\"") && int.Parse(Regex.Match(l, "\\(S:(\\d+)/").Groups[1].Value) >= 20));
				// Zooming out for 100 frames brings every planet onto the screen. The client's
				// home stays at the centre, (512, 384).
				client.Send("press KeypadMinus", "frames 100", "release KeypadMinus", "screen");
				Dictionary<int, Vector2> planets = Planets(client.Wait());
				Assert.Equal(new Vector2(512, 384), planets[1]);
				// The other planet nearest to the home on the screen.
				Vector2 target = planets.Where(p => p.Key > 1).Select(p => p.Value).OrderBy(p => (p - new Vector2(512, 384)).magnitude).First();

				// The client selects its home planet and clicks the nearest other one: its new fleet flies there and captures it.
				string twoPlanets = "Texture \"playerlist1\" at (384, 736)";
				List<string> onHost = null, onClient = null;
				client.Send("click 512 384", "click " + (int)target.x + " " + (int)target.y);
				client.Wait();
				// Runs up to 20 rounds of a second each. onHost is null before the first round.
				for (int i = 0; i < 20 && !(onHost != null && onHost.Contains(twoPlanets) && onClient.Contains(twoPlanets)); i++)
				{
					host.Send("sleep 1000", "screen");
					client.Send("sleep 1000", "screen");
					onHost = host.Wait();
					onClient = client.Wait();
					Assert.DoesNotContain(onHost, l => l.Contains("no route"));
				}
				Assert.Contains(twoPlanets, onHost);
				Assert.Contains(twoPlanets, onClient);
			}
		}

		[Fact]
		public void LobbyStartsWithAPeerThatGetsBufferedCallsThenDefenceSyncsAndTheEndDisconnects()
		{
			Harness.Load("MultiplayerLobby");
			// The host runs in this process, so the finally resets the engine even when an
			// assertion fails. No server is left open for later tests.
			try
			{
				Harness.Click(512, 548);
				Assert.True(Network.isServer);
				Assert.Contains("Label \"Players: host\" at (512, 553)", GUIHost.screenLines);
				Assert.DoesNotContain(GUIHost.screenLines, l => l.StartsWith("Button \"Start\""));

				// Others: not run on the host; buffered: sent to the client that joins afterwards, which starts the game.
				GameObject.Find("Network").networkView.RPC("StartGame", RPCMode.OthersBuffered, 2);
				EngineHost.Frame();
				Assert.Equal("MultiplayerLobby", EngineHost.currentScene);
				using (Peer client = new Peer())
				{
					client.Send(join.Concat(new[] { "sleep 1000" }).ToArray());
					// Host frames run while waiting, so the in-process host answers the joining
					// client.
					List<string> output = client.Wait(() => { EngineHost.Frame(); Thread.Sleep(20); });
					Assert.Contains("Connected to server as player 1", output);
					Assert.Contains("Setting player index for client: 1", output);
					EngineHost.Frame();
					Assert.Contains("Label \"Players: host, player 1\" at (512, 553)", GUIHost.screenLines);
					Assert.Contains("Button \"Start\" at (512, 448)", GUIHost.screenLines);

					// The host's fleet attacks the client's home: the client's copy shows the defence the host has left it.
					Harness.Click(512, 448);
					MultiPlayerGameController game = EngineHost.AllComponents().OfType<MultiPlayerGameController>().Single();
					EngineHost.Frame();
					client.Send("frames 10");
					client.Wait();
					EngineHost.Frames(1000);
					// Entry 1 is the client's home. The host's own home, entry 0, is clicked first
					// and then the enemy.
					Planet enemy = (Planet)game.synchronizedPlanets[1];
					foreach (Planet planet in new[] { (Planet)game.synchronizedPlanets[0], enemy })
					{
						Vector3 at = Camera.main.WorldToScreenPoint(planet.transform.position);
						Harness.Click(at.x, at.y);
					}
					float before = 0;
					// before starts at 0, so at least one frame runs. The loop stops on the first
					// frame the defence drops, or after 3000.
					for (int i = 0; i < 3000 && enemy.DefenseRating >= before; i++)
					{
						before = enemy.DefenseRating;
						EngineHost.Frame();
					}
					Assert.True(enemy.DefenseRating < before);
					client.Send("press L", "frames 5", "screen", "release L");
					// The label shows a whole number and the client may lag, so one either side is
					// accepted.
					Assert.InRange(Defence(client.Wait(), 1), (int)enemy.DefenseRating - 1, (int)enemy.DefenseRating + 1);

					// Every planet the host's: the game ends and neither side stays connected.
					foreach (Planet planet in game.synchronizedPlanets)
					{
						// AllBuffered also runs the change on the host.
						game.networkView.RPC("changePlanetFaction", RPCMode.AllBuffered, planet.id, 0);
					}
					EngineHost.Frame();
					Assert.Equal("Victory", EngineHost.currentScene);
					Assert.False(Network.isServer || Network.isClient);
					client.Send("sleep 500", "click 512 307", "frames 2", "click 512 228", "frames 2", "screen");
					Assert.Contains("Button \"Host\" at (512, 548)", client.Wait());
					Assert.Empty(EngineHost.exceptions);
				}
			}
			finally
			{
				EngineHost.Reset();
			}
		}
	}
}
