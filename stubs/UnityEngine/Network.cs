// Stand-in for the Unity engine: legacy networking, the local part (peer state, view IDs, RPC routing and dispatch).
// The transport between peers (Transmit, ProcessMessages) is in NetworkTransport.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode
	{
		Server,
		Others,
		All,
		OthersBuffered,
		AllBuffered
	}

	public enum NetworkStateSynchronization
	{
		Off,
		ReliableDeltaCompressed,
		Unreliable
	}

	public enum NetworkConnectionError
	{
		NoError,
		CreateSocketOrThreadFailure,
		AlreadyConnectedToAnotherServer,
		ConnectionFailed
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}

	public struct NetworkPlayer
	{
		internal readonly int index;

		internal NetworkPlayer(int index)
		{
			this.index = index;
		}

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b)
		{
			return a.index == b.index;
		}

		public static bool operator !=(NetworkPlayer a, NetworkPlayer b)
		{
			return a.index != b.index;
		}

		public override bool Equals(object other)
		{
			return other is NetworkPlayer && ((NetworkPlayer)other).index == index;
		}

		public override int GetHashCode()
		{
			return index;
		}

		public override string ToString()
		{
			return index.ToString();
		}
	}

	// Allocated IDs: (owner, number). Scene IDs: (scene name, order of the view in the scene).
	public struct NetworkViewID
	{
		internal readonly string scene;
		internal readonly int owner;
		internal readonly int id;

		internal NetworkViewID(string scene, int owner, int id)
		{
			this.scene = scene;
			this.owner = owner;
			this.id = id;
		}

		public static NetworkViewID unassigned
		{
			get
			{
				return new NetworkViewID();
			}
		}

		public static bool operator ==(NetworkViewID a, NetworkViewID b)
		{
			return a.scene == b.scene && a.owner == b.owner && a.id == b.id;
		}

		public static bool operator !=(NetworkViewID a, NetworkViewID b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is NetworkViewID && (NetworkViewID)other == this;
		}

		public override int GetHashCode()
		{
			return (scene == null ? 0 : scene.GetHashCode()) ^ (owner * 7919) ^ id;
		}

		public override string ToString()
		{
			return scene != null ? "SceneID: " + scene + " " + id : "AllocatedID: " + owner + " " + id;
		}
	}

	public static partial class Network
	{
		static int lastAllocated;
		internal static readonly List<NetworkPlayer> connectionList = new List<NetworkPlayer>();

		public static bool isServer { get; internal set; }

		public static bool isClient { get; internal set; }

		public static NetworkPlayer player { get; internal set; } = new NetworkPlayer(-1);

		public static bool isMessageQueueRunning { get; set; } = true;

		public static NetworkPlayer[] connections
		{
			get
			{
				return connectionList.ToArray();
			}
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (isServer || isClient)
			{
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			}
			// The connections and useNat arguments are ignored here; Unity caps the number of
			// incoming connections at connections and uses NAT punchthrough when useNat is set.
			if (!Listen(listenPort))
			{
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			isServer = true;
			player = new NetworkPlayer(0);
			connectionList.Clear();
			EngineHost.SendMessageToAll("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		// The host's welcome makes this a client (player number, OnConnectedToServer) in a later frame.
		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (isServer || isClient || peers.Count > 0)
			{
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			}
			if (!Reach(IP, remotePort))
			{
				return NetworkConnectionError.ConnectionFailed;
			}
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			CloseAll();
			isServer = false;
			isClient = false;
			player = new NetworkPlayer(-1);
			connectionList.Clear();
		}

		public static NetworkViewID AllocateViewID()
		{
			return new NetworkViewID(null, player.index, ++lastAllocated);
		}

		public static void Destroy(NetworkViewID viewID)
		{
			DestroyLocal(viewID);
			Transmit(viewID, null, RPCMode.Others, -1, null);
		}

		internal static void DestroyLocal(NetworkViewID viewID)
		{
			NetworkView view = NetworkView.Find(viewID);
			if (view != null)
			{
				Object.Destroy(view.gameObject);
			}
		}

		// Where every RPC goes: run here at once and/or hand to the transport for the other peers.
		internal static void Send(NetworkView view, string name, RPCMode mode, int target, object[] args)
		{
			args = args ?? new object[0];
			if (target >= 0)
			{
				if (target == player.index)
				{
					Dispatch(view, name, args);
				}
				else
				{
					Transmit(view.viewID, name, mode, target, args);
				}
				return;
			}
			bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer);
			bool there = mode != RPCMode.Server ? (isServer || isClient) : !isServer && isClient;
			// Out first, so a call that ends the session here (a game's end) still reaches the others.
			if (there)
			{
				Transmit(view.viewID, name, mode, target, args);
			}
			if (here)
			{
				Dispatch(view, name, args);
			}
		}

		// Runs the [RPC] method of that name and argument count on a script of the view's object.
		internal static void Dispatch(NetworkViewID viewID, string name, object[] args)
		{
			NetworkView view = NetworkView.Find(viewID);
			if (view == null)
			{
				Debug.Log("Could not find the network view " + viewID + " for the RPC '" + name + "'");
				return;
			}
			Dispatch(view, name, args);
		}

		internal static void Dispatch(NetworkView view, string name, object[] args)
		{
			foreach (Component c in view.gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
				{
					continue;
				}
				MethodInfo m = FindRPC(c.GetType(), name, args.Length);
				if (m != null)
				{
					Messages.Invoke(c, m, ConvertArgs(m.GetParameters(), args));
					return;
				}
			}
			Debug.Log("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.gameObject.name + "'");
		}

		static MethodInfo FindRPC(Type type, string name, int argc)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argc && m.IsDefined(typeof(RPC), true))
					{
						return m;
					}
				}
			}
			return null;
		}

		static object[] ConvertArgs(ParameterInfo[] ps, object[] args)
		{
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object a = args[i];
				Type want = ps[i].ParameterType;
				if (a != null && !want.IsInstanceOfType(a) && a is IConvertible && typeof(IConvertible).IsAssignableFrom(want))
				{
					a = System.Convert.ChangeType(a, want, System.Globalization.CultureInfo.InvariantCulture);
				}
				result[i] = a;
			}
			return result;
		}

		internal static void Reset()
		{
			Disconnect();
			isMessageQueueRunning = true;
			lastAllocated = 0;
			NetworkView.views.Clear();
		}
	}
}
