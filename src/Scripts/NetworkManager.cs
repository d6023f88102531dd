/*
 * Immediate-mode lobby GUI: host or join on port 25000, then the host hands each client its player
 * number and makes all peers load MultiplayerGame. The object survives scene loads. Network
 * message handling is paused for the level load and resumed in OnLevelWasLoaded, so incoming RPCs
 * wait for the game scene. Destroying the object disconnects.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class NetworkManager : MonoBehaviour
	{
		private const int port = 25000;
		private const int maxConnections = 7;

		public int playerID;
		private string address = "127.0.0.1";
		private bool gameStarted;

		void Start()
		{
			DontDestroyOnLoad(gameObject);
		}

		void OnGUI()
		{
			if (gameStarted)
			{
				return;
			}
			if (!Network.isServer && !Network.isClient)
			{
				if (GUI.Button(new Rect(412, 200, 200, 40), "Host"))
				{
					Network.InitializeServer(maxConnections, port, false);
				}
				address = GUI.TextField(new Rect(412, 260, 200, 30), address, 40);
				if (GUI.Button(new Rect(412, 300, 200, 40), "Join"))
				{
					Network.Connect(address, port);
				}
			}
			else if (Network.isServer)
			{
				string players = "Players: host";
				foreach (NetworkPlayer player in Network.connections)
				{
					players += ", player " + player.ToString();
				}
				GUI.Label(new Rect(362, 200, 300, 30), players);
				if (Network.connections.Length > 0 && GUI.Button(new Rect(412, 300, 200, 40), "Start"))
				{
					for (int i = 0; i < Network.connections.Length; i++)
					{
						// Client i gets player i + 1, and the host is 0. Two clients get 1 and 2,
						// and StartGame then carries a count of 3.
						networkView.RPC("SetPlayerID", Network.connections[i], i + 1);
					}
					// RPCMode.All runs StartGame on the host too, so it loads the game along with
					// the clients.
					networkView.RPC("StartGame", RPCMode.All, Network.connections.Length + 1);
				}
			}
			else
			{
				GUI.Label(new Rect(362, 200, 300, 30), "Connected as player " + playerID + ", waiting for the host");
			}

			if (GUI.Button(new Rect(412, 400, 200, 40), "Menu"))
			{
				// Destroying the object runs OnDestroy, which disconnects before the menu loads.
				Destroy(gameObject);
				Application.LoadLevel("Splash Screen");
			}
		}

		void OnServerInitialized()
		{
			playerID = 0;
			Debug.Log("Server initialized on port " + port);
		}

		void OnConnectedToServer()
		{
			// A provisional number shown while waiting; SetPlayerID replaces it when the host
			// starts the game.
			playerID = int.Parse(Network.player.ToString());
			Debug.Log("Connected to server as player " + playerID);
		}

		// The client's place among the players in the game (the host is 0), its faction's index.
		[RPC]
		void SetPlayerID(int id)
		{
			playerID = id;
		}

		[RPC]
		void StartGame(int clientCount)
		{
			MapSettings.GetInstance().clientCount = clientCount;
			gameStarted = true;
			Network.isMessageQueueRunning = false;
			Application.LoadLevel("MultiplayerGame");
		}

		void OnLevelWasLoaded(int level)
		{
			Network.isMessageQueueRunning = true;
		}

		// Leaving the game (Menu, or the game's end) leaves the session.
		void OnDestroy()
		{
			Network.Disconnect();
		}
	}
}
