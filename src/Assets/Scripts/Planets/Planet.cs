/*
 * Defines a three-part resource value (population, building materials, ship materials) and the
 * planet component that stores, grows, spends and shares it. Changes made through SendResources,
 * RestoreResources and DevelopPlanet run locally, and on the host they are also sent to every peer
 * as buffered RPCs on the GameController's network view, keyed by the planet's id. The base Update
 * grows resources and defense toward their caps only while the owning faction's playerIndex is
 * above -1, and it always spins the planet. Fleets that arrive take an orbit slot, or are scrapped
 * for a partial refund when the slots are full. Changing the owner plays gain or lose sounds for
 * the local player, recolors the halo and raises PlanetFactionChange.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using System.Security.Permissions;

namespace SpaceHostCostToCost
{
    public struct PlanetResources
        // Immutable class to define planet resources so whenever resources are modified, a new PlanetResources object has to be created.
        // This will ensure that anyone referencing this class before modification won't get modified accidentally.
    {
        public readonly float pop;
        public readonly float buildMats;
        public readonly float shipMats;

        public PlanetResources(float pop, float buildMats, float shipMats)
        {
            this.pop = pop;
            this.buildMats = buildMats;
            this.shipMats = shipMats;
        }

        /// <summary>
        /// Takes the smaller value of each component, so (40, 5, 12) capped by (30, 10, 50) gives
        /// (30, 5, 12). Only an upper bound is applied, so values below max pass through unchanged,
        /// negative ones included.
        /// </summary>
        public static PlanetResources Cap(PlanetResources pr, PlanetResources max)
        {
            PlanetResources res;
            float localPop = pr.pop;
            float localBuildMats = pr.buildMats;
            float localShipMats = pr.shipMats;
            if (pr.pop > max.pop)
            {
                localPop = max.pop;
            }
            if (pr.buildMats > max.buildMats)
            {
                localBuildMats = max.buildMats;
            }
            if (pr.shipMats > max.shipMats)
            {
                localShipMats = max.shipMats;
            }
            res = new PlanetResources(localPop, localBuildMats, localShipMats);
            return res;
        }

        public static bool Contains(PlanetResources pr1, PlanetResources pr2)
        // Returns true if there are enough resources in pr1 for pr2
        // NOTE: Order of arguments do matter
        {
            // A zero difference passes, so exactly equal amounts count as enough. For example, (5,
            // 5, 5) against (5, 6, 0) leaves buildMats at -1 and returns false.
            PlanetResources delta = pr1 - pr2;
            if (delta.pop < 0 || delta.buildMats < 0 || delta.shipMats < 0)
            {
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            // Prints in the order pop, buildMats, shipMats, for example "(30, 10, 50)".
            return "(" + pop + ", " + buildMats + ", " + shipMats + ")";
        }

        public static PlanetResources operator +(PlanetResources pr1, PlanetResources pr2)
        {
            // Adds component by component and returns a new value, leaving both operands as they
            // were.
            PlanetResources res = new PlanetResources(pr1.pop + pr2.pop, pr1.buildMats + pr2.buildMats, pr1.shipMats + pr2.shipMats);
            return res;
        }

        public static PlanetResources operator -(PlanetResources pr1, PlanetResources pr2)
        {
            PlanetResources res = new PlanetResources(pr1.pop - pr2.pop, pr1.buildMats - pr2.buildMats, pr1.shipMats - pr2.shipMats);
            return res;
        }

        /// <summary>
        /// Scales all three components by the same factor. Grow uses it with Time.deltaTime for
        /// per-frame growth, and PushFleet uses it for the 0.66 refund.
        /// </summary>
        public static PlanetResources operator *(PlanetResources pr1, float scalar)
        {
            PlanetResources res = new PlanetResources(pr1.pop * scalar, pr1.buildMats * scalar, pr1.shipMats * scalar);
            return res;
        }
    }

    public class Planet : MonoBehaviour
    // Anything planet would have to define
    {
        /// <summary>
        /// Every RPC this planet sends identifies it by this value, so it has to match on host and
        /// clients.
        /// </summary>
        public int id;
        public PlanetResources resources;
        /// <summary>
        /// A separate ceiling for each component, applied by Cap in Grow and RestoreResources.
        /// </summary>
        public PlanetResources maxResources;
        /// <summary>
        /// The base amount added per second, before the population bonus from GetGrowthBonus.
        /// </summary>
        public PlanetResources growthRates;
        private Faction faction;
        public float rotationRate;
        /// <summary>
        /// Holds the development stages, costs, caps and bonuses that DevelopPlanet checks and
        /// advances.
        /// </summary>
        public Development dev = new Development();
        /// <summary>
        /// Holds the Fleet objects in orbit; PushFleet adds them at the end and PopFleet removes
        /// them by position.
        /// </summary>
        public ArrayList standingFleets;
        public int fleetSlots;
        /// <summary>
        /// A slot counter kept by hand next to standingFleets.Count. PushFleet and PopFleet change
        /// it, and on the host it is sent in the slot RPCs.
        /// </summary>
        public int fullFleetSlots;
        public PlanetHalo halo;
        private GameController gameController;

        public class PlanetFactionChangeEventArgs : System.EventArgs {
            Faction newOwnerFaction;
            public PlanetFactionChangeEventArgs(Faction newOwnerFaction)
            {
               this.newOwnerFaction = newOwnerFaction; 
            }
            public Faction NewOwnerFaction {
                get {return newOwnerFaction; }
            }
        }
        /// <summary>
        /// Raised at the end of the Faction setter with a PlanetFactionChangeEventArgs that holds
        /// the new owner.
        /// </summary>
        public event System.EventHandler PlanetFactionChange;
        public class BuildingDevEventArgs : System.EventArgs {
            GameObject buildingObj;
            public BuildingDevEventArgs(GameObject buildingObj)
            {
                this.buildingObj = buildingObj; 
            }
            public GameObject BuildingObj {
                get {return buildingObj; }
            }
        }
        /// <summary>
        /// Raised at the end of BuildDev with the building object that was just spawned.
        /// </summary>
        public event System.EventHandler BuildingDevEvent;

        private float defenseRating;
        private float baseMaxDefenseRating;
        /// <summary>
        /// The base maximum plus the population defense bonus. It is recomputed by the
        /// BaseMaxDefenseRating setter and on every Grow.
        /// </summary>
        private float effMaxDefenseRating;
        private float defenseRepairRate;
        private SoundManager sm;


        /// <summary>
        /// The list is created in Awake so it already exists when other objects' Start methods push
        /// fleets onto this planet.
        /// </summary>
        void Awake()
        {
            standingFleets = new ArrayList();
        }

        void Start()
        {
            Debug.Log(standingFleets + " sajfkldjfsd;");

            // The controller is found by object name. Every host RPC below goes through its
            // network view, so those paths depend on Start having run.
            gameController = GameObject.Find("GameController").GetComponent<GameController>();

            sm = Camera.main.GetComponent<SoundManager>();
        }

        public PlanetResources SendResources(PlanetResources sendResources)
        // Client and host will use this function to remove resources from the planet.
        // Reverse argument of this function will be used to supply resources to planet, since resources can get removed due to attack from enemy fleet.
        {
            // Limits the request to what the planet holds, so the return value is the amount
            // actually removed. For example, holding (5, 2, 8) and asked for (3, 4, 1), it sends
            // (3, 2, 1) and keeps (2, 0, 7).
            sendResources = PlanetResources.Cap(sendResources, resources);
            resources -= sendResources;
            if (Network.isServer) {
                // Only the host broadcasts, and AllBuffered also delivers the new totals to peers
                // who join later.
                gameController.networkView.RPC("setPlanetResources",RPCMode.AllBuffered, id, resources.pop, resources.buildMats, resources.shipMats);
            }
            return sendResources;
        }

        public void RestoreResources(PlanetResources restoreResources)
        {
            // Adds the amount and then caps at maxResources, so anything past capacity is lost.
            // For example, pop 28 with a max of 30 plus 5 ends at 30.
            resources = PlanetResources.Cap(resources + restoreResources, maxResources);
            if (Network.isServer) {
                gameController.networkView.RPC("setPlanetResources", RPCMode.AllBuffered, id, resources.pop, resources.buildMats, resources.shipMats);
            }
        }

        /// <summary>
        /// Spends resources to advance one development stage, then raises the matching growth rate,
        /// cap or defense value by the stage's bonus.
        /// </summary>
        public void DevelopPlanet(DevType dType, BuildingType bType)
        {
            PlanetResources devCost = dev.GetDevelopmentCost(dType, bType);
            int devStage = dev.GetDevelopmentStage(dType, bType);
            // Returns with nothing changed if the planet cannot pay or this building type has
            // already reached its stage cap.
            if (!PlanetResources.Contains(resources, devCost) || devStage >= dev.GetDevelopmentCap(dType, bType))
            {
                return;
            }
            if (Network.isServer)
            {
                // The host sends the build as a buffered RPC to all peers, while a non-host peer
                // builds the model itself through BuildDev.
                gameController.networkView.RPC("buildPlanetDevelopment", RPCMode.AllBuffered, id, (int)dType);
            }
            else
            {
                BuildDev(dType);
            }
            // The cost is taken only after the check above, so no component goes below zero here.
            resources -= devCost;
            // Send updated resources to players
            if (Network.isServer) {
                gameController.networkView.RPC("setPlanetResources", RPCMode.AllBuffered, id, resources.pop, resources.buildMats, resources.shipMats);
            }
            // The stage is advanced before the bonus is read, so enhancement comes from the state
            // after this step.
            dev.Develop(dType, bType);
            float enhancement = dev.GetDevelopmentBonus(dType, bType);
            // FACTORY multiplies the matching growth or repair rate by (1 + enhancement), and
            // STORAGE does the same to the matching cap or base defense. For example, pop growth 2
            // with enhancement 0.5 becomes 3. Any other building type changes only the stage and
            // the resources.
            switch (dType)
            {
                case DevType.POPULATION:
                    if (bType.Equals(BuildingType.FACTORY))
                    {
                        growthRates += new PlanetResources(growthRates.pop * enhancement, 0, 0);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setPlanetGrowthRates", RPCMode.AllBuffered, id, growthRates.pop, growthRates.buildMats, growthRates.shipMats);
                        }
                    }
                    else if (bType.Equals(BuildingType.STORAGE))
                    {
                        maxResources += new PlanetResources(maxResources.pop * enhancement, 0, 0);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setMaxPlanetResources", RPCMode.AllBuffered, id, maxResources.pop, maxResources.buildMats, maxResources.shipMats);
                        }
                    }
                    break;
                case DevType.SHIP_MAT:
                    if (bType.Equals(BuildingType.FACTORY))
                    {
                        growthRates += new PlanetResources(0, 0, growthRates.shipMats * enhancement);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setPlanetGrowthRates", RPCMode.AllBuffered, id, growthRates.pop, growthRates.buildMats, growthRates.shipMats);
                        }
                    }
                    else if (bType.Equals(BuildingType.STORAGE))
                    {
                        maxResources += new PlanetResources(0, 0, maxResources.shipMats * enhancement);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setMaxPlanetResources", RPCMode.AllBuffered, id, maxResources.pop, maxResources.buildMats, maxResources.shipMats);
                        }
                    }
                    break;
                case DevType.BUILD_MAT:
                    if (bType.Equals(BuildingType.FACTORY))
                    {
                        growthRates += new PlanetResources(0, growthRates.buildMats * enhancement, 0);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setPlanetGrowthRates", RPCMode.AllBuffered, id, growthRates.pop, growthRates.buildMats, growthRates.shipMats);
                        }
                    }
                    else if (bType.Equals(BuildingType.STORAGE))
                    {
                        maxResources += new PlanetResources(0, maxResources.buildMats * enhancement, 0);
                        if (Network.isServer) {
                            gameController.networkView.RPC("setMaxPlanetResources", RPCMode.AllBuffered, id, maxResources.pop, maxResources.buildMats, maxResources.shipMats);
                        }
                    }
                    break;
                case DevType.DEFENSE:
                    if (bType.Equals(BuildingType.FACTORY))
                    {
                        defenseRepairRate += defenseRepairRate * enhancement;
                        if (Network.isServer) {
                            gameController.networkView.RPC("setPlanetDefenseRepair", RPCMode.AllBuffered, id, defenseRepairRate);
                        }
                    }
                    else if (bType.Equals(BuildingType.STORAGE))
                    {
                        // This writes the field directly, so effMaxDefenseRating picks up the new
                        // base on the next Grow.
                        baseMaxDefenseRating += baseMaxDefenseRating * enhancement;
                        if (Network.isServer) {
                            gameController.networkView.RPC("setPlanetBaseDefense", RPCMode.AllBuffered, id, baseMaxDefenseRating);
                        }
                    }
                    break;
            }
        }

        public float DefenseRating
        {
            get
            {
                return defenseRating;
            }
            set
            {
                defenseRating = value;   
            }
        }

        /// <summary>
        /// A write-only setter that also recomputes the effective maximum at once, so
        /// MaxDefenseRating is current before the next Grow.
        /// </summary>
        public float BaseMaxDefenseRating
        {
            set
            {
                baseMaxDefenseRating = value;
                effMaxDefenseRating = baseMaxDefenseRating + GetDefBonus();
            }
        }

        public float MaxDefenseRating
        {
            get
            {
                return effMaxDefenseRating;   
            }
        }

        /// <summary>
        /// The getter adds the population repair bonus, while the setter stores only the base rate
        /// that Grow uses.
        /// </summary>
        public float DefenseRepairRate
        {
            get
            {
                return defenseRepairRate + GetDefRepairBonus();
            }
            set
            {
                defenseRepairRate = value;   
            }
        }

        /// <summary>
        /// The same sum that Grow adds each frame: base growth plus the population bonus.
        /// </summary>
        public PlanetResources GetEffectiveGrowthRate ()
        {
            return growthRates + GetGrowthBonus();
        }
        public Faction Faction
        {
            get
            {
                return faction;
            }
            set
            {
                Faction oldFaction = faction;
                // Before the switch, the lose sound plays if the old owner is the local player. On
                // a client that means the playerClient's faction; elsewhere it means player index
                // 0.
                if (faction != null) {
                    if (Network.isClient) {
                        if (faction.playerIndex == ((MultiPlayerGameController)gameController).remoteEventController.playerClient.faction.playerIndex) {
                            sm.playLose();
                        }
                    }
                    else if (faction.playerIndex == 0) {
                        sm.playLose();
                    }
                }
                faction = value;
                // The gain sound needs an earlier owner, so giving a planet its first faction
                // plays nothing.
                if (faction != null && oldFaction != null) {
                    if (Network.isClient) {
                        if (faction.playerIndex == ((MultiPlayerGameController)gameController).remoteEventController.playerClient.faction.playerIndex) {
                            sm.playGain();
                        }
                    }
                    else if (faction.playerIndex == 0) {
                        sm.playGain();
                    }
                }
                if (halo != null)
                {
                    // Recolors the halo from the new faction's playerIndex and jumps straight to
                    // that color, so value must not be null while a halo is set.
                    ColorAnimatorUtil.DescendingSetNextBaseColor(halo.gameObject, FactionColorSettings.GetFactionColor(faction.playerIndex));
                    ColorAnimatorUtil.DescendingColorAnimatorAdvanceInstantly(halo.gameObject, true);
                }
                if (PlanetFactionChange != null)
                {
                    PlanetFactionChange(this,new PlanetFactionChangeEventArgs(faction));
                }
            }
        }

        /// <summary>
        /// Puts the fleet into orbit if a slot is free. Otherwise every ship in it refunds 0.66 of
        /// its cost, capped at maxResources, and the fleet object is destroyed.
        /// </summary>
        public void PushFleet (Fleet f)
        {
            if (standingFleets.Count < fleetSlots)
            {
                if (Network.isServer)
                {
                    // The host sends the slot number the fleet will take, then increments its own
                    // counter so both sides agree.
                    gameController.networkView.RPC("enterPlanetFleetSlot", RPCMode.OthersBuffered, id, fullFleetSlots + 1, f.networkView.viewID);
                    fullFleetSlots++;
                }
                else
                {
                    fullFleetSlots++;
                }
                standingFleets.Add(f);
                f.enterOrbit(gameObject);
            }
            else
            {
                foreach(Ship s in f.ships)
                {
                    // For example, a ship costing (3, 6, 9) gives back (1.98, 3.96, 5.94).
                    RestoreResources(s.resourceCost * 0.66f);
                }
                if (Network.isServer)
                {
                    Network.Destroy(f.gameObject.networkView.viewID);
                }
                else
                {
                    // Kill all ships
                    Destroy(f.gameObject);
                }
            }
        }

        /// <summary>
        /// Returns null when index is not below the fleet count. Otherwise the fleet leaves orbit
        /// and the slot counter drops by one, with the host sending the freed slot number.
        /// </summary>
        public Fleet PopFleet(int index)
        {
            Fleet popedFleet = null;
            if (standingFleets.Count > index)
            {
                popedFleet = (Fleet)standingFleets[index];
                standingFleets.RemoveAt(index);
                popedFleet.leaveOrbit();
                if (Network.isServer) {
                    gameController.networkView.RPC("leavePlanetFleetSlot", RPCMode.OthersBuffered, id, fullFleetSlots - 1, popedFleet.networkView.viewID);
                    fullFleetSlots--;
                }
                else
                {
                    fullFleetSlots--;
                }
            }
            return popedFleet;
        }


        public Boolean hasStandingFleet(){
            return standingFleets.Count > 0;
        }


        /// <summary>
        /// indeces holds 1-based slot numbers. The loop walks a snapshot of the slots so popping
        /// does not shift the positions it is visiting, and IndexOf finds each fleet's current
        /// position. The lowest listed slot becomes the target; for example, {2, 4} with four
        /// fleets merges slot 4 into slot 2.
        /// </summary>
        public void MergeFleets(ArrayList indeces)
        {
            Fleet mergeTarget = null;
            ArrayList slots = new ArrayList(standingFleets);
            for(int i = 1; i<=slots.Count; i++)
            {
                Debug.Log("attempting fleet merge");
                if (indeces.Contains(i))
                {
                    if (mergeTarget == null)
                    {
                        mergeTarget = (Fleet)slots[i-1];
                    }
                    else
                    {
                        Fleet g = PopFleet(standingFleets.IndexOf(slots[i-1]));
                        mergeTarget.merge(g); 
                    }
                }
            }
        }

        protected PlanetResources GetGrowthBonus()
        {
            //Logic for increasing/decreassing bonus resources. 1% bonus per pop.
            PlanetResources growthBonusAmt = growthRates * (resources.pop*0.01f);
            return growthBonusAmt;
        }
        
        private float GetDefBonus()
        {
            // Adds 0.1 defense per population, so pop 30 adds 3.
            return resources.pop * 0.1f;
        }
        
        private float GetDefRepairBonus()
        {
            // For example, a repair rate of 2 with pop 50 adds 1.
            return defenseRepairRate * (resources.pop*0.01f);
        }
        
        /// <summary>
        /// Per-frame growth scaled by Time.deltaTime: an effective rate of (3, 3, 3) at a 0.02 s
        /// frame adds 0.06 to each component. The result is then capped, the defense maximum is
        /// refreshed from the new population, and defense is repaired using the base rate without
        /// its bonus.
        /// </summary>
        protected void Grow()
        {
            resources += (growthRates + GetGrowthBonus()) * Time.deltaTime;
            resources = PlanetResources.Cap(resources, maxResources);
            effMaxDefenseRating = baseMaxDefenseRating + GetDefBonus();
            defenseRating += defenseRepairRate * Time.deltaTime;
            // Because the current value is its own lower bound, this only stops defenseRating from
            // going above effMaxDefenseRating.
            defenseRating = Mathf.Clamp(defenseRating, defenseRating, effMaxDefenseRating);
        }


        protected void Animate()
        {
            // Spins around the local Y axis at rotationRate degrees per second; a negative rate
            // spins the other way.
            transform.Rotate(0f, rotationRate * Time.deltaTime, 0f);
        }
        
        private void Update()
        {
            if(faction.playerIndex > -1){Grow();}            
            Animate();
        }

        /// <summary>
        /// Spawns the building model for the development type and places it under the "Buildings"
        /// child with the planet's scale and position. Any type other than the first three loads
        /// the defense model.
        /// </summary>
        public void BuildDev(DevType dType)
        {
            GameObject mod;
            if (dType.Equals(DevType.POPULATION))
            {
                mod = Instantiate(Resources.Load("Models/Buildings/Population/PopulationDevStage")) as GameObject;
            }
            else if (dType.Equals(DevType.SHIP_MAT))
            {
                mod = Instantiate(Resources.Load("Models/Buildings/Ships/ShipsDevStage")) as GameObject;
            }
            else if (dType.Equals(DevType.BUILD_MAT))
            {
                mod = Instantiate(Resources.Load("Models/Buildings/Buildings/BuildingsDevStage")) as GameObject;
            }
            else
            {
                mod = Instantiate(Resources.Load("Models/Buildings/Defense/DefenseDevStage")) as GameObject;
            }
            mod.transform.parent = transform.FindChild("Buildings").transform;
            mod.transform.localScale = transform.localScale;
            mod.transform.position = transform.position;
            // Turns each spawned building to a random orientation on all three axes.
            mod.transform.Rotate(new Vector3(UnityEngine.Random.Range(-180f, 180f), UnityEngine.Random.Range(-180f, 180f), UnityEngine.Random.Range(-180f, 180f)));
            // Solution to change building color based on stage. Add new animation to color animatior with the current color
            for (int i = 0; i < mod.transform.GetChild(0).childCount; i++)
            {
                GameObject child = mod.transform.GetChild(0).GetChild(i).gameObject;
                Color v = child.renderer.material.GetColor("_Color");
                // One animation is added for each child of the model's first child, with that
                // child's current _Color.
                ColorAnimator.GetInstance().AddAnimation(mod, v);
            }
            if (BuildingDevEvent != null){
                BuildingDevEvent(this, new BuildingDevEventArgs(mod));
            }
        }
    }
}
