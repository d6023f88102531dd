// Stand-in for the Unity engine: legacy networking, the transport between peers on this machine. TCP on 127.0.0.1,
// the host in the middle: a reader thread per connection puts what arrives into one queue, which the frame loop
// empties while Network.isMessageQueueRunning; the host runs, relays and buffers the clients' calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public static partial class Network
	{
		// Welcome: the host tells a client its player number. Call: an RPC (name null: a Network.Destroy).
		// Joined and Left are made here when a connection opens or closes.
		enum Kind : byte
		{
			Welcome,
			Call,
			Joined,
			Left
		}

		sealed class Message
		{
			public Kind kind;
			public Connection from;
			public int player = -1;
			public NetworkViewID viewID;
			public string name;
			public RPCMode mode;
			public object[] args = new object[0];
		}

		sealed class Connection
		{
			public TcpClient tcp;
			public BinaryWriter writer;
			public int player = -1;
		}

		static TcpListener listener;
		static int nextPlayer;
		// The host: its clients; a client: the host.
		static readonly List<Connection> peers = new List<Connection>();
		static readonly Queue<Message> incoming = new Queue<Message>();
		// The host: buffered calls, sent to every client that joins later.
		static readonly List<Message> buffered = new List<Message>();

		static bool Listen(int port)
		{
			try
			{
				listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
			}
			catch (SocketException e)
			{
				Debug.Log("Failed to initialize the server on port " + port + ": " + e.Message);
				listener = null;
				return false;
			}
			TcpListener listening = listener;
			Thread accepting = new Thread(() =>
			{
				try
				{
					while (true)
					{
						Open(listening.AcceptTcpClient(), true);
					}
				}
				catch (Exception)
				{
				}
			});
			accepting.IsBackground = true;
			accepting.Start();
			return true;
		}

		static bool Reach(string address, int port)
		{
			TcpClient tcp = new TcpClient();
			try
			{
				tcp.Connect(address, port);
			}
			catch (Exception e)
			{
				Debug.Log("Failed to connect to " + address + ":" + port + ": " + e.Message);
				tcp.Close();
				return false;
			}
			Open(tcp, false);
			return true;
		}

		// Starts the connection's reader thread; on the host the frame loop then welcomes the new client.
		static void Open(TcpClient tcp, bool joined)
		{
			tcp.NoDelay = true;
			Connection c = new Connection();
			c.tcp = tcp;
			NetworkStream stream = tcp.GetStream();
			c.writer = new BinaryWriter(new BufferedStream(stream));
			lock (incoming)
			{
				peers.Add(c);
				if (joined)
				{
					incoming.Enqueue(new Message { kind = Kind.Joined, from = c });
				}
			}
			Thread reading = new Thread(() =>
			{
				BinaryReader reader = new BinaryReader(stream);
				try
				{
					while (true)
					{
						Message m = Read(reader);
						m.from = c;
						lock (incoming)
						{
							incoming.Enqueue(m);
						}
					}
				}
				catch (Exception)
				{
					lock (incoming)
					{
						incoming.Enqueue(new Message { kind = Kind.Left, from = c });
					}
				}
			});
			reading.IsBackground = true;
			reading.Start();
		}

		// What was sent goes out before the connections close.
		static void CloseAll()
		{
			SendAll();
			lock (incoming)
			{
				if (listener != null)
				{
					listener.Stop();
					listener = null;
				}
				foreach (Connection c in peers)
				{
					c.tcp.Close();
				}
				peers.Clear();
				incoming.Clear();
			}
			buffered.Clear();
			nextPlayer = 0;
		}

		// Hook for the transport: send an RPC (name null: a Network.Destroy) to the other peers or to player target.
		// A client sends everything to the host, which passes it on.
		static void Transmit(NetworkViewID viewID, string name, RPCMode mode, int target, object[] args)
		{
			Message m = new Message { kind = Kind.Call, player = target, viewID = viewID, name = name, mode = mode, args = args ?? new object[0] };
			if (isServer)
			{
				Relay(m);
			}
			else if (isClient)
			{
				Write(peers[0], m);
			}
		}

		// The host passes a call on to the clients it is meant for (never back to its sender) and keeps the buffered ones.
		static void Relay(Message m)
		{
			Connection[] clients;
			lock (incoming)
			{
				clients = peers.ToArray();
			}
			foreach (Connection c in clients)
			{
				if (c != m.from && c.player >= 1 && (m.player >= 0 ? c.player == m.player : m.mode != RPCMode.Server))
				{
					Write(c, m);
				}
			}
			if (m.player < 0 && (m.mode == RPCMode.AllBuffered || m.mode == RPCMode.OthersBuffered))
			{
				buffered.Add(m);
			}
		}

		// Called by the frame loop: what this frame sent goes out together, then the transport delivers what the
		// other peers sent (through Dispatch).
		internal static void ProcessMessages()
		{
			SendAll();
			while (isMessageQueueRunning)
			{
				Message m;
				lock (incoming)
				{
					if (incoming.Count == 0)
					{
						break;
					}
					m = incoming.Dequeue();
					if (!peers.Contains(m.from))
					{
						continue;
					}
				}
				Receive(m);
			}
			SendAll();
		}

		static void SendAll()
		{
			Connection[] all;
			lock (incoming)
			{
				all = peers.ToArray();
			}
			foreach (Connection c in all)
			{
				try
				{
					c.writer.Flush();
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		static void Receive(Message m)
		{
			switch (m.kind)
			{
			case Kind.Joined:
				m.from.player = ++nextPlayer;
				connectionList.Add(new NetworkPlayer(m.from.player));
				Write(m.from, new Message { kind = Kind.Welcome, player = m.from.player });
				foreach (Message b in buffered)
				{
					Write(m.from, b);
				}
				EngineHost.SendMessageToAll("OnPlayerConnected", new NetworkPlayer(m.from.player));
				break;
			case Kind.Welcome:
				player = new NetworkPlayer(m.player);
				isClient = true;
				connectionList.Add(new NetworkPlayer(0));
				EngineHost.SendMessageToAll("OnConnectedToServer");
				break;
			case Kind.Left:
				lock (incoming)
				{
					peers.Remove(m.from);
				}
				if (isServer)
				{
					connectionList.Remove(new NetworkPlayer(m.from.player));
					Debug.Log("Player " + m.from.player + " disconnected");
					EngineHost.SendMessageToAll("OnPlayerDisconnected", new NetworkPlayer(m.from.player));
				}
				else
				{
					Debug.Log("The connection to the server was lost");
					Disconnect();
				}
				break;
			case Kind.Call:
				if (isServer)
				{
					Relay(m);
					if (m.player > 0)
					{
						break;
					}
				}
				if (m.name == null)
				{
					DestroyLocal(m.viewID);
				}
				else
				{
					Dispatch(m.viewID, m.name, m.args);
				}
				break;
			}
		}

		// Encoding: kind, player, view ID, name, mode, then each argument as a type tag and its value.
		static void Write(Connection c, Message m)
		{
			BinaryWriter w = c.writer;
			try
			{
				w.Write((byte)m.kind);
				w.Write(m.player);
				WriteViewID(w, m.viewID);
				w.Write(m.name != null);
				w.Write(m.name ?? "");
				w.Write((int)m.mode);
				w.Write(m.args.Length);
				foreach (object a in m.args)
				{
					if (a is int)
					{
						w.Write((byte)0);
						w.Write((int)a);
					}
					else if (a is float)
					{
						w.Write((byte)1);
						w.Write((float)a);
					}
					else if (a is bool)
					{
						w.Write((byte)2);
						w.Write((bool)a);
					}
					else if (a is string)
					{
						w.Write((byte)3);
						w.Write((string)a);
					}
					else if (a is Vector3)
					{
						Vector3 v = (Vector3)a;
						w.Write((byte)4);
						w.Write(v.x);
						w.Write(v.y);
						w.Write(v.z);
					}
					else if (a is Quaternion)
					{
						Quaternion q = (Quaternion)a;
						w.Write((byte)5);
						w.Write(q.x);
						w.Write(q.y);
						w.Write(q.z);
						w.Write(q.w);
					}
					else if (a is NetworkViewID)
					{
						w.Write((byte)6);
						WriteViewID(w, (NetworkViewID)a);
					}
					else
					{
						throw new ArgumentException("RPC argument of type " + (a == null ? "null" : a.GetType().Name) + " cannot be sent");
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		static Message Read(BinaryReader r)
		{
			Message m = new Message();
			m.kind = (Kind)r.ReadByte();
			m.player = r.ReadInt32();
			m.viewID = ReadViewID(r);
			bool named = r.ReadBoolean();
			string name = r.ReadString();
			m.name = named ? name : null;
			m.mode = (RPCMode)r.ReadInt32();
			m.args = new object[r.ReadInt32()];
			for (int i = 0; i < m.args.Length; i++)
			{
				switch (r.ReadByte())
				{
				case 0:
					m.args[i] = r.ReadInt32();
					break;
				case 1:
					m.args[i] = r.ReadSingle();
					break;
				case 2:
					m.args[i] = r.ReadBoolean();
					break;
				case 3:
					m.args[i] = r.ReadString();
					break;
				case 4:
					m.args[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					break;
				case 5:
					m.args[i] = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					break;
				default:
					m.args[i] = ReadViewID(r);
					break;
				}
			}
			return m;
		}

		static void WriteViewID(BinaryWriter w, NetworkViewID id)
		{
			w.Write(id.scene != null);
			w.Write(id.scene ?? "");
			w.Write(id.owner);
			w.Write(id.id);
		}

		static NetworkViewID ReadViewID(BinaryReader r)
		{
			bool inScene = r.ReadBoolean();
			string scene = r.ReadString();
			return new NetworkViewID(inScene ? scene : null, r.ReadInt32(), r.ReadInt32());
		}
	}
}
