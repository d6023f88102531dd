using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

namespace SpaceHostCostToCost.Tests
{
	// Multiplayer on this machine (J18): example processes that host and join over loopback, port 25000.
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
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
				process.ErrorDataReceived += (sender, e) => { };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
			}

			public void Send(params string[] commands)
			{
				foreach (string command in commands)
				{
					process.StandardInput.WriteLine(command);
				}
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
							lines.RemoveRange(0, at + 1);
							return output;
						}
					}
					Assert.True(clock.Elapsed.TotalSeconds < 60, "no '" + mark + "' from the example");
					(idle ?? (() => Thread.Sleep(20)))();
				}
			}

			public void Dispose()
			{
				if (!process.HasExited)
				{
					process.Kill();
				}
				process.WaitForExit();
				process.Dispose();
			}
		}

		// Where a screen (L held) shows each planet: a label is drawn upper-left anchored from one unit above its planet,
		// 9.6 px a character and 16 px a line, and the home planet (id home) sits at the centre (512, 384).
		static Dictionary<int, Vector2> Planets(List<string> screen, int home)
		{
			Dictionary<int, Vector2> anchors = new Dictionary<int, Vector2>();
			foreach (string line in screen.Where(l => l.StartsWith("GUIText") && l.Contains("id: ")))
			{
				Match m = Regex.Match(line, "^GUIText \"(.*)\" at \\((-?\\d+), (-?\\d+)\\)");
				string[] rows = m.Groups[1].Value.Split(new[] { "\\n" }, StringSplitOptions.None);
				int id = int.Parse(rows.Last().Substring(rows.Last().IndexOf("id: ") + 4), CultureInfo.InvariantCulture);
				anchors[id] = new Vector2(int.Parse(m.Groups[2].Value) - 4.8f * rows.Max(r => r.Length), int.Parse(m.Groups[3].Value) + 8 * rows.Length);
			}
			Vector2 up = anchors[home] - new Vector2(512, 384);
			return anchors.ToDictionary(p => p.Key, p => p.Value - up);
		}

		// Runs both examples a step at a time until done accepts what the step printed on each, for up to 30 s.
		static void Poll(Peer host, string[] hostStep, Peer client, string[] clientStep, Func<List<string>, List<string>, bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (true)
			{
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
				host.Send("frames 2", "click 512 228", "frames 2", "click 512 548", "frames 2");
				host.Wait();
				client.Send(join);
				bool connected = false;
				Poll(host, new[] { "sleep 200", "screen" }, client, new[] { "sleep 200" }, (onHost, onClient) =>
					(connected |= onClient.Contains("Connected to server as player 1")) && onHost.Contains("Label \"Players: host, player 1\" at (512, 553)"));

				// Both run the game until the client shows all 8 planets and its home (id 1) has the ship materials for two
				// fighters; then it zooms out and shows the labels to find them.
				host.Send("click 512 448");
				Poll(host, new[] { "sleep 200" }, client, new[] { "sleep 200", "press L", "frames 2", "screen", "release L" }, (onHost, onClient) =>
					onClient.Count(l => l.StartsWith("GUIText") && l.Contains("id: ")) == 8
					&& onClient.Any(l => l.Contains(",id: 1\"") && int.Parse(Regex.Match(l, "\\(S:(\\d+)/").Groups[1].Value) >= 20));
				client.Send("press KeypadMinus", "frames 100", "release KeypadMinus", "press L", "frames 2", "screen", "release L");
				List<string> shown = client.Wait();
				Dictionary<int, Vector2> planets = Planets(shown, 1);
				Assert.Equal(8, planets.Count);
				Vector2 target = planets.Where(p => p.Key > 1).Select(p => p.Value).OrderBy(p => (p - new Vector2(512, 384)).magnitude).First();

				// The client selects its home planet and clicks the nearest other one: its new fleet flies there and captures it.
				string twoPlanets = "Texture \"playerlist1\" at (384, 736)";
				List<string> onHost = null, onClient = null;
				client.Send("click 512 384", "click " + (int)target.x + " " + (int)target.y);
				client.Wait();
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
		public void LobbyStartsOnlyWithAPeerAndBufferedCallsReachAPeerThatJoinsLater()
		{
			Harness.Load("MultiplayerLobby");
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
					List<string> output = client.Wait(() => { EngineHost.Frame(); Thread.Sleep(20); });
					Assert.Contains("Connected to server as player 1", output);
					Assert.Contains("Setting player index for client: 1", output);
					EngineHost.Frame();
					Assert.Contains("Label \"Players: host, player 1\" at (512, 553)", GUIHost.screenLines);
					Assert.Contains("Button \"Start\" at (512, 448)", GUIHost.screenLines);
				}
			}
			finally
			{
				EngineHost.Reset();
			}
		}
	}
}
