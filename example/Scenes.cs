// The scenes of the game, built in code: each makes the objects the Unity scene held, named, tagged and placed
// the way the scripts find them, with blank placeholder art named after the field it fills.
using System.Reflection;
using UnityEngine;

namespace SpaceHostCostToCost.Example
{
	/// <summary>
	/// Builds each scene's objects in code. The names passed to EngineHost are the ones Program and
	/// Application.LoadLevel use, such as "Splash Screen" and "MultiplayerGame".
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Must run before the first EngineHost.LoadScene; a name spelled differently here than in
		/// a LoadLevel call gives no match.
		/// </summary>
		public static void RegisterAll()
		{
			EngineHost.RegisterScene("Splash Screen", SplashScreen);
			EngineHost.RegisterScene("Lobby", Lobby);
			EngineHost.RegisterScene("MultiplayerLobby", MultiplayerLobby);
			EngineHost.RegisterScene("HowToPlay", HowToPlay);
			EngineHost.RegisterScene("CreditsScene", CreditsScene);
			EngineHost.RegisterScene("Space1", Space1);
			EngineHost.RegisterScene("MultiplayerGame", MultiplayerGame);
			EngineHost.RegisterScene("Victory", Victory);
			EngineHost.RegisterScene("Loser", Loser);
		}

		static void SplashScreen()
		{
			MainCamera();
			SplashScreenClick menu = new GameObject("Menu").AddComponent<SplashScreenClick>();
			// Fill only touches null textures, fonts and skins, so these GUITextures set first
			// stay as built.
			menu.background = Backdrop("Background", "background", new Vector3(0.5f, 0.5f, -1));
			menu.GameLogo = Backdrop("Game Logo", "GameLogo", new Vector3(0, 0, -0.5f));
			Fill(menu);
		}

		static void Lobby()
		{
			MainCamera();
			LobbyGui lobby = new GameObject("Lobby").AddComponent<LobbyGui>();
			lobby.background = Backdrop("Background", "background", new Vector3(0.5f, 0.5f, -1));
			Fill(lobby);
		}

		static void MultiplayerLobby()
		{
			MainCamera();
			GameObject network = new GameObject("Network");
			// The NetworkView sits on the same object because NetworkManager sends SetPlayerID and
			// StartGame through its own networkView.
			network.AddComponent<NetworkView>();
			Fill(network.AddComponent<NetworkManager>());
		}

		static void HowToPlay()
		{
			MainCamera();
			Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
			// Fill only fills slots of an existing array, so the four slots are made here and
			// become blanks "tutorialpictures0" to "tutorialpictures3".
			tutorial.tutorialpictures = new Texture2D[4];
			Fill(tutorial);
		}

		static void CreditsScene()
		{
			MainCamera();
			Credits credits = new GameObject("Credits").AddComponent<Credits>();
			credits.background = Backdrop("Background", "background", new Vector3(0.5f, 0.5f, -1));
			credits.credits = Backdrop("Credits Text", "credits", new Vector3(0.5f, 0, 0));
			new GameObject("Whale").AddComponent<WhaleMove>();
		}

		static void Space1()
		{
			// The route prefab is prepared before the controller exists, so every later load of
			// "Models/Path" already has its LineRenderer.
			PathArt();
			// The object must be named "GameController"; ShipPlanetRouter finds the multiplayer
			// controller by that name.
			new GameObject("GameController").AddComponent<SinglePlayerGameController>();
			GameCamera(true);
		}

		static void MultiplayerGame()
		{
			PathArt();
			GameObject controller = new GameObject("GameController");
			// The router and RemoteEventController send their RPCs through the controller object's
			// networkView.
			controller.AddComponent<NetworkView>();
			controller.AddComponent<MultiPlayerGameController>();
			GameCamera(false);
		}

		static void Victory()
		{
			Result("Victory!");
		}

		static void Loser()
		{
			Result("Defeat");
		}

		static void Result(string text)
		{
			MainCamera();
			Text(new GameObject("Result"), text, new Vector3(0.5f, 0.6f, 0), 60);
			GameObject menu = new GameObject("Menu");
			Text(menu, "Main Menu", new Vector3(0.5f, 0.4f, 0), 40);
			menu.AddComponent<guiText>().sceneName = "Splash Screen";
		}

		// The route prefab "Models/Path" carries the LineRenderer that Route draws each route with.
		static void PathArt()
		{
			GameObject path = (GameObject)Resources.Load("Models/Path");
			// Resources.Load returns the same cached template here, so the check stops a second
			// game from adding another LineRenderer.
			if (path.GetComponent<LineRenderer>() == null)
			{
				Object.Destroy(path.renderer);
				path.AddComponent<LineRenderer>();
			}
		}

		static GameObject MainCamera()
		{
			GameObject camera = new GameObject("Main Camera");
			// The tag is what Camera.main looks for. At z -10 with no rotation the camera looks
			// along +z, so a planet at z 0 lies 10 units ahead.
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			return camera;
		}

		// The in-game camera carries the HUD; in multiplayer the controller adds the CameraController itself.
		static void GameCamera(bool withController)
		{
			GameObject camera = MainCamera();
			Fill(camera.AddComponent<MapControl>());
			SoundManager sound = camera.AddComponent<SoundManager>();
			// Each Sound call adds a separate AudioSource to the camera, one per clip.
			sound.gainplanet = Sound(camera, "gainplanet");
			sound.loseplanet = Sound(camera, "loseplanet");
			if (withController)
			{
				camera.AddComponent<CameraController>();
			}
			BuildingSelect buildings = camera.AddComponent<BuildingSelect>();
			// Eight slots, filled by Fill with blanks "buildingSelections0" to
			// "buildingSelections7".
			buildings.buildingSelections = new Texture2D[8];
			Fill(buildings);
			Fill(camera.AddComponent<PlanetStat>());
			Fill(camera.AddComponent<PlanetHealth>());
			Fill(camera.AddComponent<FleetSlotGUI>());
			Fill(camera.AddComponent<PlanetSelect>());
			camera.AddComponent<UserInterface>();
		}

		static AudioSource Sound(GameObject holder, string clipName)
		{
			AudioSource source = holder.AddComponent<AudioSource>();
			source.clip = new AudioClip();
			source.clip.name = clipName;
			return source;
		}

		static GUITexture Backdrop(string name, string textureName, Vector3 position)
		{
			GameObject backdrop = new GameObject(name);
			backdrop.transform.position = position;
			// The x and y of the position are screen fractions, so (0.5, 0.5) centres the image.
			GUITexture texture = backdrop.AddComponent<GUITexture>();
			texture.texture = Blank(textureName);
			return texture;
		}

		static void Text(GameObject holder, string text, Vector3 position, int fontSize)
		{
			holder.transform.position = position;
			GUIText label = holder.AddComponent<GUIText>();
			label.text = text;
			label.anchor = TextAnchor.MiddleCenter;
			label.fontSize = fontSize;
		}

		// What the inspector held: every empty public texture, texture array slot, font and skin gets a blank one.
		static void Fill(MonoBehaviour script)
		{
			// Only public instance fields are read. A non-null value is left alone, while a null
			// field of a type not listed here, such as a GUITexture, stays null. Arrays are never
			// created, only their empty slots filled.
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(script);
				if (field.FieldType == typeof(Texture2D[]) && value != null)
				{
					Texture2D[] textures = (Texture2D[])value;
					for (int i = 0; i < textures.Length; i++)
					{
						if (textures[i] == null)
						{
							textures[i] = Blank(field.Name + i);
						}
					}
				}
				else if (value != null)
				{
					continue;
				}
				else if (field.FieldType == typeof(Texture2D))
				{
					field.SetValue(script, Blank(field.Name));
				}
				else if (field.FieldType == typeof(Font))
				{
					Font font = new Font();
					font.name = field.Name;
					field.SetValue(script, font);
				}
				else if (field.FieldType == typeof(GUISkin))
				{
					GUISkin skin = new GUISkin();
					skin.name = field.Name;
					field.SetValue(script, skin);
				}
			}
		}

		static Texture2D Blank(string name)
		{
			// A 1×1 texture whose name is the field it fills, such as "tutorialpictures2".
			Texture2D texture = new Texture2D(1, 1);
			texture.name = name;
			return texture;
		}
	}
}
