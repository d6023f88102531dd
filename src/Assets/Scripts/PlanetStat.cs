using UnityEngine;

namespace SpaceHostCostToCost{
	/// <summary>
	/// Bottom-right panel showing resources and defense of the planet under the mouse. The V key
	/// hides or shows it.
	/// </summary>
	public class PlanetStat : MonoBehaviour {

		public GUIStyle gstyle;
		public GUIStyle gstyle2;
		public GUIStyle gstyle3;
		public GUIStyle gstyle4;
		public Font thefont;
		
		private MousePoint mousePoint;						// Shorthand library for various mouse pointer functions
	
		private Planet guiplanet;
		private int counter;
		private RaycastHit hit;
		private bool turnOn=true;
		private bool showgui=true;
		/// <summary>
		/// These rects take Screen size once at construction and do not follow later resolution
		/// changes.
		/// </summary>
		private Rect planetstatrect_1 = new Rect(Screen.width-Screen.width/6,Screen.height-Screen.height/6,Screen.width/6,Screen.height/6);//I couldn't bring it into OnGUI (?) seemed to give it a static initialization error
		private Rect planetstatrect_2 = new Rect(Screen.width-Screen.width/6,Screen.height-Screen.height/6+20,Screen.width/6,Screen.height/6);
		private Rect planetstatrect_3 = new Rect(Screen.width-Screen.width/6,Screen.height-Screen.height/6+40,Screen.width/6,Screen.height/6);
		private Rect planetstatrect_4 = new Rect(Screen.width-Screen.width/6,Screen.height-Screen.height/6+60,Screen.width/6,Screen.height/6);
		private string p = "";
		private string b = "";
		private string s = "";
		private string d = "";
		private float castLength=500f;
		
		// Use this for initialization
		void Start () {
			mousePoint = MousePoint.getInstance();
			guiplanet = null;
		}
		
		private Planet checkRaycastToPlanet()
		{
			Planet ret = null;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Only hits within castLength count. A hit collider without a Planet component yields
			// null.
			if(Physics.Raycast(ray, out hit, castLength) && hit.collider.gameObject.GetComponent<Planet>() != null){ // for mouse over, this seems to work, mainly when the camera has a narrow FoV
				ret = hit.collider.gameObject.GetComponent<Planet>();
			}
			return ret;
		}
		
		private void getPlanetStats(Planet planet)//creates the strings to pass into the GUI, called when a planet is moused over
		{
			// Values are truncated to whole numbers for display.
			p = "Population: "+((int)planet.resources.pop).ToString()+"/"+((int)planet.maxResources.pop).ToString();
			b = "Build Materials: "+((int)planet.resources.buildMats).ToString()+"/"+((int)planet.maxResources.buildMats).ToString();
			s = "Ship Materials: "+((int)planet.resources.shipMats).ToString()+"/"+((int)planet.maxResources.shipMats);
			d = "Defense: "+((int)planet.DefenseRating).ToString()+"/"+((int)planet.MaxDefenseRating).ToString();
		}
		
		void OnGUI()
		{
			
			if(Input.GetKeyDown(KeyCode.V))//to show/hide the planet data
			{
				counter=counter+1;
				// counter is never reset, and turnOn and showgui always flip together.
				if(counter%3==0)//OnGUI runs three times in the frame V goes down (as Tutorial counts)
				{
					if(turnOn)
					{
						showgui=false;
						turnOn=false;
					}
					else
					{
						showgui=true;
						turnOn=true;
					}
				}
			}
			if(showgui==true)									
			{
					// The raycast runs on every OnGUI call while the panel is shown. Nothing under
					// the mouse means nothing is drawn.
					guiplanet = checkRaycastToPlanet();
					if(guiplanet!=null)
					{
						getPlanetStats(guiplanet);
						// Rows are 20 pixels apart, from top to bottom: ship materials, defense,
						// build materials, population.
						GUI.Label(planetstatrect_1,s,gstyle3);
						GUI.Label(planetstatrect_2,d,gstyle4);
						GUI.Label(planetstatrect_3,b,gstyle2);
						GUI.Label(planetstatrect_4,p,gstyle);
					}
				
			}
		}
	}
}
