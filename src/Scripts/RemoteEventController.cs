/*
 * Client side of multiplayer input: a PlayerClientLocal reads this player's input for its faction.
 * Each event it raises is sent to the server as an RPC on the controller's NetworkView, tagged
 * with the player id. Planets travel as ids, and fleet slot lists as four 0/1 flags for slots 1 to
 * 4, because RPC arguments must be plain values.
 */
using System.Collections;
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class RemoteEventController
	{
		public PlayerClientLocal playerClient;
		private MultiPlayerGameController controller;
		private int playerID;

		public RemoteEventController(MultiPlayerGameController controller, int playerID)
		{
			this.controller = controller;
			this.playerID = playerID;
			playerClient = new PlayerClientLocal();
			// factions is indexed by player id, so the id must be a valid index into it.
			playerClient.faction = (Faction)controller.factions[playerID];
			playerClient.PlayerPlanetSelect += this.HandlePlayerPlanetSelect;
			playerClient.PlayerPlanetDeselect += this.HandlePlayerPlanetDeselect;
			playerClient.PlayerBuildingSelect += this.HandlePlayerBuildingSelect;
			playerClient.PlayerFleetMerge += this.HandleFleetMerge;
		}

		public void updateInput()
		{
			playerClient.updateInput();
		}

		private void HandlePlayerPlanetSelect(Planet planet)
		{
			controller.networkView.RPC("HandlePlayerPlanetSelect", RPCMode.Server, playerID, planet.id);
		}

		private void HandlePlayerPlanetDeselect(Planet planet, ArrayList fleetIndeces)
		{
			// -1 stands for no planet when the deselect has none.
			int planetId = -1;
			if (planet != null)
			{
				planetId = planet.id;
			}
			controller.networkView.RPC("HandlePlayerPlanetDeselect", RPCMode.Server, playerID, planetId,
			                           SlotFlag(fleetIndeces, 1), SlotFlag(fleetIndeces, 2), SlotFlag(fleetIndeces, 3), SlotFlag(fleetIndeces, 4),
			                           0f, 0f, 0f, 0f, 0f);
		}

		private void HandleFleetMerge(ArrayList fleetIndeces)
		{
			controller.networkView.RPC("HandleFleetMerge", RPCMode.Server, playerID,
			                           SlotFlag(fleetIndeces, 1), SlotFlag(fleetIndeces, 2), SlotFlag(fleetIndeces, 3), SlotFlag(fleetIndeces, 4));
		}

		private void HandlePlayerBuildingSelect(int playerIndex, Planet planet, DevType dType, BuildingType bType)
		{
			controller.networkView.RPC("HandleRemotePlayerBuildingSelect", RPCMode.Server, playerID, planet.id, (int)dType, (int)bType);
		}

		/// <summary>
		/// A list holding 1 and 3 gives flags 1, 0, 1, 0. Null gives all zeros, and slots above 4
		/// are never sent.
		/// </summary>
		private int SlotFlag(ArrayList fleetIndeces, int slot)
		{
			if (fleetIndeces != null && fleetIndeces.Contains(slot))
			{
				return 1;
			}
			return 0;
		}
	}
}
