/*
 * Draws a line between two planets with a LineRenderer and animates the color at either end
 * through a LineRendererLerper. The stored startColor and endColor keep each end's last target
 * color, so one end can change while the other stays the same.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public class Route
    {
        GameObject routeObj;
        Planet startPlanet;
        Planet endPlanet;

        LineRenderer routeVisual;
        Color startColor = new Color(1f,1f,1f,1f);
        Color endColor = new Color(1,1,1,1);

        LineRendererLerper lerper;

        /// <summary>
        /// Reuses the object's LineRenderer or adds one. Positions 0 and 1 take the planets'
        /// positions now, and only SetStartEnd updates them later.
        /// </summary>
        public Route (GameObject routeObj, Planet startPlanet, Planet endPlanet, Color startColor, Color endColor)
        {
            this.routeObj = routeObj;
            this.startPlanet = startPlanet;
            this.endPlanet = endPlanet;
            this.startColor = startColor;
            this.endColor = endColor;
            routeVisual = routeObj.GetComponent<LineRenderer>();
            
            if(routeVisual == null)
            {
                routeVisual = routeObj.AddComponent<LineRenderer>();
            }
            
            routeVisual.SetPosition(0,startPlanet.transform.position);
            routeVisual.SetPosition(1,endPlanet.transform.position);

            routeObj.AddComponent<LineRendererLerper>();
            lerper = routeObj.GetComponent<LineRendererLerper>();
        }

        public GameObject RouteObject {
            get { return routeObj; }
        }


        public void SetStartEnd(Planet startPlanet, Planet endPlanet)
        {
            this.startPlanet = startPlanet;
            this.endPlanet = endPlanet;
            routeVisual.SetPosition(0,startPlanet.transform.position);
            routeVisual.SetPosition(1,endPlanet.transform.position);
        }


        /// <summary>
        /// Animates only the end whose planet has planetId, checking the start planet first. The
        /// other end is lerped from its stored color to the same color, so it stays still. If
        /// neither planet matches, nothing happens.
        /// </summary>
        public void ColorLerpPlanetEnd (int planetId, Color iniColor, Color finalColor, float duration)
        {
            if(startPlanet.id == planetId)
            { 
                lerper.Lerp(routeVisual,iniColor,finalColor, endColor,endColor, duration);
                startColor = finalColor;
            }
            else if (endPlanet.id == planetId) {
                lerper.Lerp(routeVisual,startColor, startColor, iniColor, finalColor, duration);
                endColor = finalColor;
            }
        }
        
        /// <summary>
        /// Animates both ends together from iniColor to finalColor and stores finalColor for both.
        /// </summary>
        public void ColorLerpBothEnds (Color iniColor, Color finalColor, float duration)
        {
            lerper.Lerp(routeVisual,iniColor,finalColor,iniColor, finalColor, duration);
            startColor = finalColor;
            endColor = finalColor;
        }
    }
}
