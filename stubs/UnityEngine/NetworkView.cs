// Stand-in for the Unity engine: NetworkView (view ID, RPC sending, lookup by ID).
using System.Collections.Generic;

namespace UnityEngine
{
	public class NetworkView : Behaviour
	{
		internal static readonly Dictionary<NetworkViewID, NetworkView> views = new Dictionary<NetworkViewID, NetworkView>();

		NetworkViewID id;
		public Component observed;
		public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;

		public NetworkViewID viewID
		{
			get
			{
				return id;
			}
			set
			{
				NetworkView registered;
				if (views.TryGetValue(id, out registered) && ReferenceEquals(registered, this))
				{
					views.Remove(id);
				}
				id = value;
				if (value != NetworkViewID.unassigned)
				{
					views[value] = this;
				}
			}
		}

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.Send(this, name, mode, -1, args);
		}

		// To that player only (run here if it is this peer).
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			Network.Send(this, name, RPCMode.Others, target.index, args);
		}

		public static NetworkView Find(NetworkViewID viewID)
		{
			NetworkView view;
			if (views.TryGetValue(viewID, out view) && view != null)
			{
				return view;
			}
			return null;
		}

		// A view added while a scene is built gets an ID from the scene's name and its order there, the same on every peer.
		internal override void OnAttached()
		{
			if (EngineHost.loadingScene != null)
			{
				viewID = new NetworkViewID(EngineHost.loadingScene, 0, ++EngineHost.sceneViewCount);
			}
		}

		internal override void AfterCopy()
		{
			id = NetworkViewID.unassigned;
		}

		internal override void OnRemoved()
		{
			viewID = NetworkViewID.unassigned;
		}
	}
}
