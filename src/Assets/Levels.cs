/*
 * Builds each scene in code. The list holds one builder per level index, and Host.LoadLevel runs
 * the builder for the index it is given. Each builder makes objects through Prefabs.Make or
 * Prefabs.Model under a given parent, adds components, and sets the fields a scene would hold,
 * such as a script's panels or a button's target. Buttons route clicks through UIButtonMessage to
 * a named function on a target object, mostly OnButton on the level's UI root. Because
 * Host.LoadLevel counts itself as building while a builder runs, Awake waits until the whole scene
 * exists.
 */
using UnityEngine;
using System;

namespace Offworld
{
	// The level list: 0 the menu, 1 the game, 2 the level editor, built as the editor would hold the scenes
	public static class Levels
	{
		/// <summary>
		/// The array order is the level index, so Application.LoadLevel(1) or the host's "level 1"
		/// command runs GameLevel.
		/// </summary>
		public static Action[] list = { MenuLevel, GameLevel, EditorLevel };

		/// <summary>
		/// Every level's camera is a root object tagged MainCamera, the tag Program's screen
		/// listing checks to find the music source.
		/// </summary>
		static GameObject Camera(string name)
		{
			GameObject go = Prefabs.Make(name, null);
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			return go;
		}

		/// <summary>
		/// A click on the button sends function to target, with the button's GameObject as the
		/// argument (see UIButtonMessage).
		/// </summary>
		static GameObject Button(string name, GameObject parent, GameObject target, string function)
		{
			GameObject go = Prefabs.Make(name, parent);
			go.AddComponent<UIButton>();
			Message(go, target, function);
			return go;
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}

		static GameObject Label(string name, GameObject parent, string text)
		{
			GameObject go = Prefabs.Make(name, parent);
			go.AddComponent<UILabel>().text = text;
			return go;
		}

		/// <summary>
		/// T picks the widget kind, UISprite or UISlicedSprite, while callers only need the
		/// GameObject back.
		/// </summary>
		static GameObject Sprite<T>(string name, GameObject parent) where T : UISprite
		{
			GameObject go = Prefabs.Make(name, parent);
			go.AddComponent<T>();
			return go;
		}

		static void MenuLevel()
		{
			// In the menu level the camera carries the music, and FentanixMenuScript gets both of
			// its panels assigned before any Awake runs.
			GameObject camera = Camera("CameraMain");
			camera.AddComponent<AudioSource>();
			camera.AddComponent<Music>();
			camera.transform.position = new Vector3(0, 40, -300);

			GameObject root = Prefabs.Make("UI Root", null);
			root.AddComponent<Menu>();
			FentanixMenuScript menu = root.AddComponent<FentanixMenuScript>();
			menu.MenuPanel = Prefabs.Make("MenuPanel", null);
			menu.HowToPanel = Prefabs.Make("HowToPanel", null);
			// With the stub's default functionName, submitting text here sends OnSubmit with that
			// text to the UI root.
			Prefabs.Make("PlayerNameInput", menu.MenuPanel).AddComponent<UIInput>().eventReceiver = root;
			Button("PlayButton", menu.MenuPanel, root, "OnButton");
			Button("HowToButton", menu.MenuPanel, root, "OnButton");
			// The mute button's caption is a child label, so the screen listing prints it as
			// MuteButton/Label.
			Label("Label", Button("MuteButton", menu.MenuPanel, root, "OnButton"), "Mute Sound");
			Label("HowToLabel", menu.HowToPanel, "Mouse steers, W/S throttle, A/D roll, left mouse fires, right mouse fires the secondary, Q/E turn the weapon stand, Space spawns, T targets, Tab shows the scores");
			Button("BackButton", menu.HowToPanel, root, "OnButton");

			Prefabs.Model("CapitalShip", null).AddComponent<RotateCapital>();
		}

		static void GameLevel()
		{
			GameObject controller = Prefabs.Make("GameController", null);
			controller.tag = "GameController";
			controller.AddComponent<PhotonView>();
			controller.AddComponent<GameManager>();

			GameObject camera = Camera("Camera");
			camera.AddComponent<AudioSource>();
			camera.AddComponent<Music>();
			camera.AddComponent<NewCamera>();

			// The skydome model's renderer is hidden, and its child camera is disabled, so the
			// host's render step skips it; Skydome is linked to the main camera through
			// pLinkedToCamera.
			GameObject skydome = Prefabs.Model("Skydome", null);
			skydome.GetComponent<Renderer>().enabled = false;
			GameObject skydomeCamera = Prefabs.Make("SkydomeCamera", skydome);
			skydomeCamera.AddComponent<Skydome>().pLinkedToCamera = camera.GetComponent<Camera>();
			skydomeCamera.GetComponent<Camera>().enabled = false;

			GameObject ui = Prefabs.Make("Interface", null);
			InterfaceScript script = ui.AddComponent<InterfaceScript>();

			// InterfacePanel and CapitalInfoPanel get both the script and their own GameObject
			// assigned here instead of looking them up.
			script.InterfacePanel = Prefabs.Make("InterfacePanel", ui);
			InterfacePanel panel = script.InterfacePanel.AddComponent<InterfacePanel>();
			panel.interfacescript = script;
			panel.interfacePanel = script.InterfacePanel;
			// The health meter sits inside a HealthPanel object, one level below the interface
			// panel.
			Sprite<UISlicedSprite>("HealthMeter", Prefabs.Make("HealthPanel", script.InterfacePanel));
			panel.hitFlash = Sprite<UISprite>("hitFlash", script.InterfacePanel);
			panel.StatPanel = Sprite<UISprite>("StatPanel", script.InterfacePanel);
			// PauseButton calls OnPausePanel on the Interface object instead of OnButton.
			Button("PauseButton", script.InterfacePanel, ui, "OnPausePanel");

			script.FactionSelectPanel = Prefabs.Make("FactionSelectPanel", ui);
			script.FactionSelectPanel.AddComponent<FactionSelectPanel>();
			Button("NinjaSelectButton", script.FactionSelectPanel, ui, "OnButton");
			Button("RoyalSelectButton", script.FactionSelectPanel, ui, "OnButton");

			script.VehicleSelectPanel = Prefabs.Make("VehicleSelectPanel", ui);
			// Vehicle and secondary-weapon buttons are kept on the script as fields as well as
			// being routed to OnButton.
			script.FighterButton = Button("FighterButton", script.VehicleSelectPanel, ui, "OnButton");
			script.DestroyerButton = Button("DestroyerButton", script.VehicleSelectPanel, ui, "OnButton");
			script.TriCannonButton = Button("TriCannonButton", script.VehicleSelectPanel, ui, "OnButton");
			script.SniperButton = Button("SniperButton", script.VehicleSelectPanel, ui, "OnButton");

			script.SecondaryLightPanel = Prefabs.Make("SecondaryLightPanel", ui);
			script.MinesButton = Button("MinesButton", script.SecondaryLightPanel, ui, "OnButton");
			script.SmokeButton = Button("SmokeButton", script.SecondaryLightPanel, ui, "OnButton");

			script.SecondaryHeavyPanel = Prefabs.Make("SecondaryHeavyPanel", ui);
			script.FlameButton = Button("FlameButton", script.SecondaryHeavyPanel, ui, "OnButton");
			script.ArrowButton = Button("ArrowButton", script.SecondaryHeavyPanel, ui, "OnButton");

			script.LogoPanel = Prefabs.Make("LogoPanel", ui);
			Sprite<UISprite>("Logo", script.LogoPanel);

			script.CapitalInfoPanel = Prefabs.Make("CapitalInfoPanel", ui);
			CapitalInfoPanel info = script.CapitalInfoPanel.AddComponent<CapitalInfoPanel>();
			info.interfacescript = script;
			info.capitalInfoPanel = script.CapitalInfoPanel;
			// Makes PlayerCapital and EnemyCapital, each holding a respawn label named for its
			// side and a health bar; both bars share the name CapitalHealthBar.
			foreach (string side in new string[] { "Player", "Enemy" })
			{
				GameObject capital = Prefabs.Make(side + "Capital", script.CapitalInfoPanel);
				Label(side + "RespawnLabel", capital, "");
				Sprite<UISlicedSprite>("CapitalHealthBar", capital);
			}

			script.GameOverPanel = Prefabs.Make("GameOverPanel", ui);
			script.GameOverPanel.AddComponent<GameOverPanel>();
			Sprite<UISprite>("NinjaBackground", script.GameOverPanel);
			Sprite<UISprite>("RoyalBackground", script.GameOverPanel);
			Label("GameOverDesc", script.GameOverPanel, "");
			Label("GameOverHeader", script.GameOverPanel, "");
			Button("RestartButton", script.GameOverPanel, ui, "OnButton");
			Button("MenuButton", script.GameOverPanel, ui, "OnButton");

			script.PausePanel = Prefabs.Make("PausePanel", ui);
			// MuteButton and MenuButton names occur under more than one panel, and UICamera.Click
			// finds a button by its name alone.
			Label("Label", Button("MuteButton", script.PausePanel, ui, "OnButton"), "Mute Sound");
			Label("Label", Button("YInvertButton", script.PausePanel, ui, "OnButton"), "Inverted Y");
			Button("MenuButton", script.PausePanel, ui, "OnButton");
			// ContinueButton carries two UIButtonMessages, so one click sends both OnButton and
			// OnPausePanelClose to the Interface object.
			Message(Button("ContinueButton", script.PausePanel, ui, "OnButton"), ui, "OnPausePanelClose");

			GameObject drone = Prefabs.Model("EnemyDrone", null);
			drone.transform.position = new Vector3(150, 20, 0);
			drone.AddComponent<EnemyBase>();
			Prefabs.Model("BasicEnemy", null).AddComponent<BasicEnemy>();
		}

		/// <summary>
		/// The editor level holds only a camera and the LevelBuilder object.
		/// </summary>
		static void EditorLevel()
		{
			Camera("Camera").transform.position = new Vector3(0, 300, -1200);
			Prefabs.Make("LevelBuilder", null).AddComponent<LevelBuilder>();
		}
	}
}
