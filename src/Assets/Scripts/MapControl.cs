/*
 * Draws a bar along the top of the screen with one segment per player, each as wide as that
 * player's share of all planets, followed by a blank filler, a border and a ship-control image.
 * OnGUI draws nothing until initialize has filled themap, either from the multiplayer controller's
 * synchronized planets or from the galaxy map. The number of segments comes from MapSettings.
 */
using UnityEngine;

namespace SpaceHostCostToCost{
	public class MapControl : MonoBehaviour {
		
		public Planet[] themap=null;
		public GUISkin myskin;
		private int numplayers;
		public Texture2D[] playerlist = new Texture2D[9];//eight players, plus blank
		private int[] playercontrol=new int[8];
		public Texture2D border;
		public Texture2D shipcontrol;
		
		private void updatePlayerControlValues()
		{
			for(int i=0;i<playercontrol.Length;i++)
			{
				playercontrol[i]=0;//clears the old values
			}
			for(int i=0;i<themap.Length;i++)
			{
				// Unowned planets therefore count only toward the blank filler segment.
				if(themap[i].Faction.playerIndex!=-1)//this is so spacial doesnt bomb out for no (yet) factioned planets
				{
					playercontrol[themap[i].Faction.playerIndex]+=1;
				}
			}
		}
		
		public void initialize (){
			
			GameController gameController;
			
			MapSettings settings = MapSettings.GetInstance();
			numplayers = settings.clientCount;
			
			Debug.Log("client count :"+numplayers);
			for(int i = 0;i<playercontrol.Length;i++){playercontrol[i]=1;}//this is to display the neutral factions
			if(Network.isServer || Network.isClient)
			{
				gameController = (GameObject.Find("GameController")).GetComponent<GameController>();
				MultiPlayerGameController synchronizer = (MultiPlayerGameController)gameController;
				themap = (Planet[])synchronizer.synchronizedPlanets.ToArray(typeof(Planet));
			}
			else
			{
			themap = GalaxyMap.getInstance().planets;
				
			}
		}
		
		void OnGUI()
		{
			int xpos = (Screen.width/4);
			
			if(themap!=null)
			{
				updatePlayerControlValues();
				GUI.skin = myskin;
				for(int i = 0; i<numplayers;i++)//for each player, generates the control bar
				{
					// Example: with 20 planets, a player owning 5 and a screen 800 wide, the
					// segment is 400*5/20 = 100 pixels, and xpos advances by 100 so the segments
					// sit side by side.
					GUI.DrawTexture(new Rect(xpos,0,(int)(Screen.width/2*((float)playercontrol[i]/themap.Length)),Screen.height/12),playerlist[i]);
					xpos+=(int)(Screen.width/2*((float)playercontrol[i]/themap.Length));
				}
				// Fills from the end of the last segment to the bar's right edge at three quarters
				// of the screen width.
				GUI.DrawTexture(new Rect(xpos,0,(Screen.width/2)-(xpos-Screen.width/4),Screen.height/12),playerlist[8]);//number 8 in the list is blank
				GUI.DrawTexture(new Rect(Screen.width/4-(Screen.width/32),0,Screen.width/2+(Screen.width/16),Screen.height/10),border);
				GUI.DrawTexture(new Rect(3*Screen.width/7,0,Screen.width/7,Screen.height/38),shipcontrol);
			}
			
		}
	}
	
}
