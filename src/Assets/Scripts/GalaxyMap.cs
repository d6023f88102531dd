/*
 * Builds a singleton galaxy. The non-home planets are scattered two per cell over a grid of
 * sectors and linked within and between neighbouring cells. The home planets are then set on a
 * ring around them, and each is linked to its nearest reachable non-home planets. Every route is
 * kept as a length in a symmetric matrix indexed by planet id, where zero means no route, and a
 * per-planet degree count rises with each route and later scales maxResources. The constructor's
 * order matters: the matrices must exist before sectors write routes, homes must be placed before
 * they are connected, and Route objects are made only once every length is final.
 */
using UnityEngine;
using System;
/// <summary>
/// in charge of procedurally generating the planets and the routes between them.
/// </summary>
namespace SpaceHostCostToCost
{
    /// <summary>
    /// Holds the finished map: planets, their route lengths, and the matching Route objects, with
    /// both matrices filled so that [a,b] and [b,a] always agree.
    /// </summary>
    public class GalaxyMap
    {
        /// <summary>
        /// Home planets take indexes 0 to clientCount-1 and non-home planets follow, so each
        /// planet's id is also its index here and in the route matrices.
        /// </summary>
        public Planet[] planets;
        /// <summary>
        /// Route length between two planet ids; 0 means no route, and the diagonal is never
        /// written.
        /// </summary>
        public float[,] mapRoutes;
        /// <summary>
        /// Filled by VisualizeRoutes; one shared Route instance sits at both [a,b] and [b,a].
        /// </summary>
        public Route[,] mapRouteList;
        /// <summary>
        /// Number of routes touching each planet id, raised once per endpoint whenever a route is
        /// written; it caps connections in the limited GetClosestPlanets and scales resources at
        /// the end.
        /// </summary>
        int[] degrees;

        //static instance
        static GalaxyMap instance;

        /// <summary>
        /// Private, so the map is only built through getInstance; runs the whole generation
        /// pipeline in one pass.
        /// </summary>
        GalaxyMap(){
            MapSettings mapSettings = MapSettings.GetInstance ();
            mapRoutes = new float[mapSettings.planetCount, mapSettings.planetCount];
            mapRouteList = new Route[mapSettings.planetCount, mapSettings.planetCount];
            //obligatory : use degrees
            degrees = new int[mapSettings.planetCount];

            //get data
            Planet[] homePlanets = BuildHomePlanets (mapSettings.clientCount);
            // Non-home ids start at clientCount so they follow the home ids without overlap.
            Planet[] nonHomePlanets = BuildNonHomePlanets (mapSettings.planetCount - mapSettings.clientCount, mapSettings.clientCount);

            //assign the list of planets
            planets = new Planet[mapSettings.planetCount];
            int nonHomeCounter = 0;
            for (int i = 0; i < mapSettings.planetCount; i++) {
                if (i < mapSettings.clientCount) {
                    planets [i] = homePlanets [i];
                } else {
                    planets [i] = nonHomePlanets [nonHomeCounter]; nonHomeCounter++;
                }
            }

            // Places the non-home planets and adds their in-sector and between-sector routes; it
            // writes into mapRoutes and degrees, so those must already be allocated above.
            sectors = BuildSectors (nonHomePlanets, mapSettings.mapBounds);

            // Ring radius is the farthest non-home planet's distance from the origin plus the
            // larger side of one sector, so homes start outside the scattered planets; every
            // sector shares the same bounds, so sectors[0] stands for all of them.
            PlaceHomePlanets (homePlanets, mapSettings.clientCount, MaxDistanceFromOrigin (nonHomePlanets) + Mathf.Max(sectors[0].areaBounds.x, sectors[0].areaBounds.y));
            //now connect the players

            //connect random planets
            ConnectHomePlanets (mapSettings.clientCount, mapSettings.planetCount, 2);
            //route list for viz
            VisualizeRoutes();

            //scale resources based on degree of nodes
            float averageRoute = 0;
            // Averages the length of every existing route, scanning only j >= i so each symmetric
            // pair counts once; zero entries add nothing to the sum and are not counted.
            int routeCount = 0;
            for (int i = 0; i < mapSettings.planetCount; i++) {
                for (int j = i; j < mapSettings.planetCount; j++) {
                    averageRoute += mapRoutes [i, j];
                    if (mapRoutes [i, j] > 0) {
                        routeCount++;
                    }
                }
            }
            averageRoute /= routeCount;

            // Every planet is scaled by its route count, and non-home planets also by how their
            // mean route length compares with the map average. Example: degree 3 with routes 4, 6
            // and 8 gives a mean of 6; with an average of 5 the factor is 1.2, so maxResources is
            // multiplied by 3 and then by 1.2.
            for (int i = 0; i < mapSettings.planetCount; i++) {
                //based on number of routes
                planets [i].maxResources *= degrees [i];

                if (i >= mapSettings.clientCount) {
                    //based on route length
                    float routeLengthTotal = 0;
                    // Summing the whole row adds only real routes, since missing ones are 0;
                    // dividing by the degree then gives the mean length of this planet's routes.
                    for (int j = 0; j < mapSettings.planetCount; j++) {
                        routeLengthTotal += mapRoutes [i, j];
                    }
                    routeLengthTotal /= degrees [i];

                    planets [i].maxResources *= routeLengthTotal / averageRoute;
                }
            }
        }

        //get instance
        public static GalaxyMap getInstance(){
            // Logs on every call, not only when the map is first built.
            Debug.Log ("MAP INSTANTIATED");
            if (instance == null) {
                instance = new GalaxyMap ();
            }

            return instance;
        }

        /// <summary>
        /// Drops the cached map so the next getInstance call generates a new one.
        /// </summary>
        public static void ResetInstance() {
            instance = null;
        }

        //Non home planet creation and placement (PP Perspective) /////////////////////////////////////////////////////////
        Planet[] BuildNonHomePlanets(int planetCount, int homeCount){
            Planet[] planets = new Planet[planetCount];
            PlanetFactory planetFactory = PlanetFactory.getInstance ();

            // Creates standard planets whose ids are offset by homeCount; with 3 homes, the first
            // non-home planet gets id 3.
            for (int i = 0; i < planetCount; i++) {
                planets [i] = planetFactory.buildStandard ();
                planets [i].id = i + homeCount;
            }

            return planets;
        }
            
        //Home Planet creation and placement with respect to connection capabilities
        Planet[] BuildHomePlanets(int homeCount){
            Planet[] homePlanets = new Planet[homeCount];
            PlanetFactory planetFactory = PlanetFactory.getInstance ();
            // Each home planet's faction comes from the GameController's factions list at the same
            // index, so that list needs at least homeCount entries.
            GameController gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
            for (int i = 0; i < homeCount; i++) {
                homePlanets [i] = planetFactory.buildHome (i);
                homePlanets [i].id = i;

                homePlanets [i].Faction = (Faction)gameController.factions [i];
            }

            return homePlanets;
        }

        /// <summary>
        /// Returns the largest straight-line distance of any planet from the world origin, or -1
        /// when the array is empty.
        /// </summary>
        float MaxDistanceFromOrigin(Planet[] planets){
            float maxDist = -1;
            float distFromOrigin = 0;
            for (int i = 0; i < planets.Length; i++) {
                distFromOrigin = Vector3.Distance (planets [i].transform.position, Vector3.zero);
                if (distFromOrigin > maxDist) {
                    maxDist = distFromOrigin;
                }
            }

            return maxDist;
        }

        /// <summary>
        /// Spreads the home planets evenly on a circle of the given radius in the XY plane around
        /// the origin.
        /// </summary>
        void PlaceHomePlanets(Planet[] planets, int clientCount, float radius){
            //origin at the center
            Vector3 origin = Vector3.zero;

            float degreeChange = 360.0f / clientCount;
            for (int i = 0; i < clientCount; i++) {
                //to set a position without using the position of this planet in hierarchy
                //get initial position then rotate around the center in separate steps
                planets [i].gameObject.transform.position = new Vector3 (origin.x + radius, 0, 0);
                // Each planet starts at (radius,0,0) and is turned about the Z axis by i steps of
                // 360/clientCount degrees; with 4 clients the planets land at 0, 90, 180 and 270
                // degrees. RotateAround also turns the planet's own orientation.
                planets [i].gameObject.transform.RotateAround (origin, Vector3.forward, degreeChange * i);
            }
        }
        ///this function will forcibly set degree for the home connections, regardless of the degree varible passed
        void ConnectHomePlanets(int homeCount, int planetCount, int degree){
            //working at max of 2 sim connections:
            for (int i = 0; i < homeCount; i++) {
                //sort by distance for closest two
                float[] distances = new float[planetCount - homeCount];
                // Parallel arrays over the non-home planets only, holding each one's distance from
                // this home planet and its planet id.
                int[] indexes = new int[distances.Length];
                for (int j = homeCount; j < planets.Length; j++) {
                    float distance = Vector3.Distance (planets [j].transform.position, planets [i].transform.position);
                    distances [j - homeCount] = distance;
                    indexes [j - homeCount] = j;
                }
                // Sorts distances ascending and reorders indexes in step, so indexes[k] is the id
                // of the k-th nearest non-home planet.
                Array.Sort (distances, indexes);
                //adjust home planet positions to be a symetric distance between the nearest two
                Vector3 middle = Vector3.zero;
                // With fewer non-home planets than the requested degree, the target is lowered;
                // the lowered value carries over to later home planets.
                if (distances.Length < degree) {
                    degree = distances.Length;
                }
                        
                //select closest and build
                int selected = 0;
                int current = 0;
                // Walks candidates nearest first: j counts accepted routes and selected counts
                // attempts, so the loop stops after degree routes or once every candidate has been
                // tried.
                for (int j = 0; j < degree && selected< (planetCount - homeCount); selected++) {
                    float distLimit = Vector3.Distance ( planets [i].transform.position, planets [indexes [current]].transform.position);

                    //ray test
                    //origin, direction, out, distance
                    RaycastHit hit;
                    // Casts from the home planet toward the candidate, no farther than the
                    // candidate itself; the route is accepted when nothing is hit or the first hit
                    // is the candidate, meaning no other collider lies in between.
                    bool wasHit = Physics.Raycast (planets [i].transform.position, planets [indexes [current]].transform.position - planets [i].transform.position, out hit, distLimit);


                    if (!wasHit || hit.collider.gameObject.GetInstanceID () == planets [indexes [current]].gameObject.GetInstanceID ()) {
                        mapRoutes [i, indexes [current]] = distLimit;
                        mapRoutes [indexes [current], i] = distLimit;

                        // Both endpoints gain a degree, matching the symmetric write above.
                        degrees [i]++;
                        degrees [indexes [current]]++;
                        j++;    
                    }
                    current++;
                }

                // Midpoint between the nearest and the degree-th nearest candidates in sorted
                // order, whether or not those were the ones connected.
                middle = planets [indexes [degree - 1]].transform.position - planets [indexes [0]].transform.position;
                middle /= 2;
                middle = planets [indexes [0]].transform.position + middle;
                Vector3 translationVector = middle - planets [i].transform.position;
                // Moves the home planet 1/1.75 of the way toward that midpoint. Example: home at
                // (10,0,0) and midpoint at (3,0,0) give (-7,0,0)/1.75 = (-4,0,0), so the new
                // position is (6,0,0).
                translationVector /= 1.75f;

                planets [i].transform.position += translationVector;
                // Moving the home planet made its stored lengths stale, so each existing route to
                // a non-home planet is re-measured and written to both halves of the matrix.
                for (int j = homeCount; j < planets.Length; j++) {
                    if (mapRoutes [i, j] > 0) {
                        mapRoutes [i, j] = Vector3.Distance (planets [j].transform.position, planets [i].transform.position);
                        mapRoutes [j, i] = mapRoutes [i, j];
                    }
                }
            }
        }

        //SECTOR STUFF ////////////////////////////////////////////////////////////////////////////////////////////////////

        Sector[] sectors;
        //for a quick check to see if a connections between two sectors was already made
        float[,] sectorsAdjMatrix;
            
        //class declarations
        private class Sector {
            /// <summary>
            /// World position of the sector's lower-left corner; planets are placed at non-negative
            /// offsets from it.
            /// </summary>
            public Vector3 sectorPos;
            /// <summary>
            /// Distances between this sector's planets, indexed by their slot in sectorPlanets, not
            /// by planet id.
            /// </summary>
            public float[,] sectorRoutes;
            public Planet[] sectorPlanets;
            /// <summary>
            /// Number of slots filled so far, which is also the slot the next added planet takes.
            /// </summary>
            public int sectorPlanetCnt;
            public Vector2 areaBounds;


            /// <summary>
            /// Offset from sectorPos chosen for each slot, used for the overlap check.
            /// </summary>
            Vector2[] localPositions;
            int capacity;
            readonly float MIN_DIST_BETWEEN_PLANETS;

            public Sector(Vector3 sectorPos, Vector2 areaBounds, int capacity){
                this.sectorPlanets = new Planet[capacity];
                this.sectorPos = sectorPos;
                this.areaBounds = areaBounds;
                this.capacity = capacity;
                MIN_DIST_BETWEEN_PLANETS = 1.0f;
                localPositions = new Vector2 [capacity];
                sectorRoutes = new float[capacity, capacity];

            }

            /// <summary>
            /// Puts a planet at a random free spot in the sector and records its distances to the
            /// planets already there; calls beyond capacity are ignored.
            /// </summary>
            public void AddPlanet(Planet planet, Vector3 origin){
                if (sectorPlanetCnt < capacity) {
                    sectorPlanets [sectorPlanetCnt] = planet;
                    //generate a vector 2 between the bounds
                    Vector2 localPosition = new Vector2 (UnityEngine.Random.Range (0.0f, areaBounds.x), UnityEngine.Random.Range (0.0f, areaBounds.y));
                    localPositions [sectorPlanetCnt] = localPosition;

                    // If the new spot is closer to an earlier planet than their two x scales plus
                    // the minimum gap, a fresh spot is drawn and i = -1 restarts the check from
                    // the first planet after the loop increment, so drawing continues until one
                    // spot clears every earlier planet.
                    for (int i = 0; i < sectorPlanetCnt; i++) {
                        Debug.Log (planet.id + " " + sectorPlanets [i].id + " dist: " + Vector2.Distance (localPosition, localPositions [i]));
                        //make sure not generating overlapping planets
                        if (Vector2.Distance (localPositions [i], localPosition) < sectorPlanets[i].gameObject.transform.localScale.x + planet.gameObject.transform.localScale.x + MIN_DIST_BETWEEN_PLANETS) {
                            //try again
                            localPosition = new Vector2 (UnityEngine.Random.Range (0.0f, areaBounds.x), UnityEngine.Random.Range (0.0f, areaBounds.y));
                            localPositions [sectorPlanetCnt] = localPosition;
                            //reset check
                            i = -1;
                        }
                    }
                        
                    //convert to vector 3 
                    Vector3 pos = sectorPos + new Vector3 (localPosition.x, localPosition.y);
                    // Local x and y become world x and y on the sector's plane; z stays at
                    // sectorPos.z.
                    planet.transform.position = pos;

                    //udate sector routes table
                    for (int i = 0; i < sectorPlanetCnt; i++) {
                        if (sectorPlanetCnt != i && sectorRoutes[sectorPlanetCnt, i] <= 0) {
                            float distance = Vector3.Distance(sectorPlanets[i].transform.position, planet.transform.position);
                            sectorRoutes[i, sectorPlanetCnt] = distance;
                            sectorRoutes[sectorPlanetCnt, i] = distance;
                        }
                    }

                    sectorPlanetCnt++;
                }
            }

            /// <summary>
            /// Finds the closest pair, one planet from each sector, that is shorter than
            /// distanceLimit, has both planets below degreeLimit routes, and has a clear line by
            /// raycast. Returns their planet ids, or null with distance left at float.MaxValue when
            /// no pair qualifies.
            /// </summary>
            public int[] GetClosestPlanets(Sector otherSector, float distanceLimit, int[] degrees, int degreeLimit, out float distance){
                //two for connection, could be modified to be use an array later....
                int[] toConnect = new int[2];

                toConnect [0] = -1;
                toConnect [1] = -1;
                //for comparison
                float shortest = float.MaxValue;
                float currentDistance = 0;

                for(int i = 0 ; i < this.sectorPlanetCnt; i++){
                    Planet thisSectorPlanet = sectorPlanets [i];

                    // degrees is indexed by planet id, so this reads the global route count, not a
                    // per-sector one.
                    if (degrees[thisSectorPlanet.id] >= degreeLimit) {
                        //skip!
                        continue;
                    }

                    for (int j = 0; j < otherSector.sectorPlanetCnt; j++) {
                        Planet otherSectorPlanet = otherSector.sectorPlanets [j];

                        if (degrees[otherSectorPlanet.id] >= degreeLimit) {
                            //skip!
                            continue;
                        }


                        currentDistance = Vector3.Distance (thisSectorPlanet.transform.position, otherSectorPlanet.transform.position);

                         //ray test
                        //origin, direction, out, distance
                        RaycastHit hit;
                        // The raycast runs for every pair that passes the degree checks, before
                        // the distance comparison.
                        bool wasHit = Physics.Raycast (thisSectorPlanet.transform.position, otherSectorPlanet.transform.position - thisSectorPlanet.transform.position, out hit, currentDistance);

                        if (currentDistance < shortest && currentDistance < distanceLimit) {

                            //DEGREE RESTRICTION
                            if (!wasHit || hit.collider.gameObject.GetInstanceID() == otherSectorPlanet.gameObject.GetInstanceID()){
                                shortest = currentDistance;
                                toConnect [0] = sectorPlanets [i].id;
                                toConnect [1] = otherSector.sectorPlanets [j].id;
                            }

                        }
                    }

                }

                distance = shortest;

                if (toConnect [0] != -1) {
                    return toConnect;
                }

                return null;
            }

            /// <summary>
            /// Returns the ids of the absolute closest pair across the two sectors, with no degree
            /// or line-of-sight check; null only when either sector holds no planets.
            /// </summary>
            public int[] GetClosestPlanets(Sector otherSector, out float distance){
                //two for connection, could be modified to be use an array later....
                int[] toConnect = new int[2];

                toConnect [0] = -1;
                toConnect [1] = -1;
                //for comparison
                float shortest = float.MaxValue;
                float currentDistance = 0;

                for(int i = 0 ; i < this.sectorPlanetCnt; i++){
                    for (int j = 0; j < otherSector.sectorPlanetCnt; j++) {
                         currentDistance = Vector3.Distance (sectorPlanets [i].transform.position, otherSector.sectorPlanets [j].transform.position);
                        if (currentDistance < shortest) {
                            shortest = currentDistance;
                            toConnect [0] = sectorPlanets [i].id;
                            toConnect [1] = otherSector.sectorPlanets [j].id;
                        }
                    }

                }

                distance = shortest;

                if (toConnect [0] != -1) {
                    return toConnect;
                }

                return null;
            }

            /// <summary>
            /// Returns the id of this sector's planet nearest to position, or -1 with distance
            /// float.MaxValue when the sector is empty.
            /// </summary>
            public int GetClosestPlanet(Vector3 position, out float distance){

                int closestPlanet = -1;
                float shortest = float.MaxValue;
                float currentDistance = 0;

                for(int i = 0 ; i < this.sectorPlanetCnt; i++){
                    currentDistance = Vector3.Distance (sectorPlanets [i].transform.position, position);
                    if (currentDistance < shortest) {
                        shortest = currentDistance;
                        closestPlanet = sectorPlanets [i].id;
                    }
                }

                distance = shortest;
                return closestPlanet;
            }
        }

        //Build sectors and sector routes
        Sector[] BuildSectors(Planet[] planets, Vector2 mapBounds){
            int planetCount = planets.Length;

            int PLANETS_PER_SECTOR = 2; 
            //build sectors based off of planet count and bounds
            int sectorCount = (planetCount / 2) + (planetCount % PLANETS_PER_SECTOR);
            // sectorCount is planetCount/2 rounded up, and the grid is the smallest square that
            // holds it. Example: 7 planets give 3 + 1 = 4 sectors and a row length of 2, so a 2x2
            // grid, with each sector getting mapBounds divided by 2 on each axis.
            int xRowLength = Mathf.CeilToInt(Mathf.Sqrt (sectorCount));
            /////////ASSUMING SQUARE MAP FOR NOW
            Vector2 areaBoundsPerSector = new Vector2 (mapBounds.x / xRowLength, mapBounds.y / xRowLength);

            float buffer = 2; //padding between sectors
            //will contain the corresponding planets
            Sector[] sectors = new Sector[sectorCount];


            //used to place each sector in a discrete position
            int xP = 0;
            int yP = 0;

            // Half the grid's size without padding; subtracting it shifts the grid so it roughly
            // centres on the world origin.
            Vector3 origin = new Vector3 (areaBoundsPerSector.x * xRowLength / 2, areaBoundsPerSector.y * xRowLength / 2);

            int[,] sectorGridPos = new int[sectorCount, 2];

            //make sectors
            int planetIndex = 0;
            for (int i = 0; i < sectorCount; i++) {
                // Example: mapBounds (20,20) with row length 2 gives 10x10 sectors and origin
                // (10,10); cell (0,0) sits at (-10,-10) and cell (1,0) at (2,-10), the 2 coming
                // from the buffer.
                Vector3 sectorPos = new Vector3 (xP * (areaBoundsPerSector.x + buffer) - origin.x, yP * (areaBoundsPerSector.y + buffer) - origin.y);
                sectors [i] = new Sector (sectorPos, areaBoundsPerSector, PLANETS_PER_SECTOR);

                sectorGridPos [i, 0] = xP;
                sectorGridPos [i, 1] = yP;

                // Sectors fill in order, two planets each, so every sector gets at least one
                // planet and only the last may hold one; cells fill left to right, then the next
                // row up.
                for (int j = 0; j < PLANETS_PER_SECTOR; j++) {
                    sectors [i].AddPlanet (planets [planetIndex], origin);
                    planetIndex++;

                    if (planetIndex >= planetCount) {
                        break;
                    }
                }
                if (planetIndex >= planetCount) {
                    break;
                }
                xP++;
                if (xP == xRowLength) {
                    xP = 0;
                    yP++;
                }
            }

            //for adjacency check next
            sectorsAdjMatrix = new float[sectorCount, sectorCount];

            //now build routes
            for (int i = 0; i < sectorCount; i++) {
                // Pairs inside one sector are linked directly, using the distances recorded by
                // AddPlanet.
                Sector from = sectors [i];
                //connect routes
                for (int j = 0; j < from.sectorPlanetCnt; j++) {
                    for (int k = j + 1; k < from.sectorPlanetCnt; k++) {
                        //is the distance negative? avoid negative distancing
                        float distance = from.sectorRoutes [j, k];
                        if (distance > 0) {
                            mapRoutes [from.sectorPlanets [j].id, from.sectorPlanets [k].id] = distance;
                            mapRoutes [from.sectorPlanets [k].id, from.sectorPlanets [j].id] = distance;
                            degrees[from.sectorPlanets[j].id]++;
                            degrees[from.sectorPlanets[k].id]++;
                        }
                    }
                }

                //now all the other sectors
                for (int j = i; j < sectorCount; j++) {
                    //skip self check
                    if (i == j) {
                        continue;
                    }

                    //check if alrigth taken care of
                    if (sectorsAdjMatrix [i, j] <=0) {
                        // Only sectors j > i are visited, so each sector pair is handled once;
                        // cells touching by side or by corner count as neighbours.
                        int xDist = Mathf.Abs (sectorGridPos [i, 0] - sectorGridPos [j, 0]);
                        int yDist = Mathf.Abs (sectorGridPos [i, 1] - sectorGridPos [j, 1]);

                        if (xDist <= 1 && yDist <= 1) {
                            float distance = 0;
                            int[] testRoute;
                            // Diagonal neighbours get the restricted search: length under one
                            // sector's width plus height, both ends under 4 routes, and a clear
                            // line. Side neighbours always link their closest pair. Degrees seen
                            // here include only routes added so far, so a later sector's inner
                            // route is not yet counted.
                            if (xDist == 1 && yDist == 1) {
                                //find route with a limit
                                testRoute = from.GetClosestPlanets(sectors[j], areaBoundsPerSector.x + areaBoundsPerSector.y, degrees, 4, out distance);
                            } else {
                                //find absolute closest
                                testRoute = from.GetClosestPlanets(sectors[j], out distance);
                            }
                                
                            // No qualifying pair leaves these two sectors unlinked.
                            if (testRoute == null) {
                                continue;
                            }


                            mapRoutes [testRoute [0], testRoute [1]] = distance;
                            degrees[testRoute[0]]++;
                            mapRoutes [testRoute [1], testRoute [0]] = distance;
                            degrees[testRoute[1]]++;

                            // Records the link's length for this sector pair.
                            sectorsAdjMatrix[i,j] = distance;
                        }
                    }
                }
            }

            return sectors;
        }
            
        /// <summary>
        /// Creates one Route per unordered planet pair with a positive length, from the Models/Path
        /// resource, white at both ends; it reads mapRoutes as final, so it must follow every step
        /// that adds routes or moves planets.
        /// </summary>
        void VisualizeRoutes(){
            for (int i = 0; i < planets.Length; i++) {
                for (int j = i; j < planets.Length; j++) {
                    if (mapRoutes [i, j] > 0) {
                        GameObject routeGO = UnityEngine.Object.Instantiate (Resources.Load ("Models/Path")) as GameObject;
                        routeGO.transform.position = new Vector3 (0, 0, 0);

                        Route route1 = new Route (routeGO, planets [i], planets [j], new Color (1, 1, 1, 1), new Color (1, 1, 1, 1));

                        mapRouteList [i, j] = route1;
                        mapRouteList [j, i] = route1;
                    }    
                }
            }
        }
    }
}
