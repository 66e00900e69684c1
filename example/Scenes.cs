/*
 * The engine's scene data for the three scenes that the game loads, written as builders that
 * create the objects and components and set their inspector fields. Register hands them to the
 * engine stand-in; the names and values are the example's own.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public static class Scenes
{
	public static void Register ()
	{
		// Engine.Load looks a scene up in this table by name, and a name with no builder loads an
		// empty scene, so Register must run before the first Load.
		Engine.Scenes ["MainMenu"] = MainMenu;
		Engine.Scenes ["LevelSelection"] = LevelSelection;
		Engine.Scenes ["Gameplay"] = Gameplay;
	}

	/// <summary>
	/// The object is built at the world origin as a root and keeps that world position when it is
	/// parented. Any later position assignment is a world position. The active flag is only the
	/// object's own: it is shown only while every parent is active too.
	/// </summary>
	static GameObject Child (string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	// A button whose first child holds its Image.
	static GameObject ImageButton (string name, GameObject parent, bool active = true)
	{
		GameObject g = Child (name, parent, active);
		g.AddComponent<Button> ();
		// The Image child is created first, so GetChild (0) finds it. Children added later, such
		// as DoorButtonText, come after it at index 1 and up.
		Child (name + "Image", g).AddComponent<Image> ();
		return g;
	}

	static void MainMenu ()
	{
		GameObject canvas = new GameObject ("MainMenuCanvas");
		MainMenuController menu = canvas.AddComponent<MainMenuController> ();
		menu.LevelSelectionPanel = Child ("LevelSelectionPanel", canvas);
		// SettingsPanel starts hidden, so the two toggles built under it are inactive in the
		// hierarchy until it is shown, and FindObjectOfType skips them.
		menu.SettingsPanel = Child ("SettingsPanel", canvas, false);
		menu.BlackOut = Child ("BlackOut", canvas, false);
		menu.soundOn = Child ("SoundOn", menu.SettingsPanel).AddComponent<Toggle> ();
		menu.SoundOff = Child ("SoundOff", menu.SettingsPanel).AddComponent<Toggle> ();
	}

	static void LevelSelection ()
	{
		GameObject canvas = new GameObject ("LevelSelectionCanvas");
		SelectionSceneButtons selection = canvas.AddComponent<SelectionSceneButtons> ();
		// There are two style parents, both active, each holding TotalLevels buttons. That makes
		// eight buttons with repeated names: Level1 to Level4, twice.
		selection.LevelButtonStyleParents = new GameObject[2];
		for (int style = 0; style < 2; style++) {
			selection.LevelButtonStyleParents [style] = Child ("ButtonStyle" + style, canvas);
			for (int i = 0; i < MASHGameplaySettings.TotalLevels; i++) {
				GameObject button = ImageButton ("Level" + (i + 1), selection.LevelButtonStyleParents [style]);
				// Each Lock child starts shown, because Child defaults to active.
				button.AddComponent<LevelSelectionButton> ().LockImage = Child ("Lock", button);
			}
		}
	}

	static void Gameplay ()
	{
		GameObject canvas = new GameObject ("GameplayCanvas");
		GameplayScreensHandler screens = canvas.AddComponent<GameplayScreensHandler> ();
		screens.PauseScreen = Child ("PauseScreen", canvas, false);
		screens.LevelCompleteScreen = Child ("LevelCompleteScreen", canvas, false);
		screens.LevelFailedScreen = Child ("LevelFailedScreen", canvas, false);

		// The controller sits on its own root object, apart from the canvas that holds its
		// screens.
		GamePlayController gp = new GameObject ("GamePlayController").AddComponent<GamePlayController> ();
		gp.gpScreens = screens;
		gp.BlackOut = Child ("BlackOut", canvas, false);
		gp.ObjectiveDialog = Child ("ObjectiveDialog", canvas, false);
		gp.ObjectiveText = Child ("ObjectiveText", gp.ObjectiveDialog).AddComponent<Text> ();
		gp.HelpDilaog = Child ("HelpDialog", canvas);
		gp.HelpDilaog.AddComponent<Animator> ();
		gp.HelpText = Child ("HelpText", gp.HelpDilaog).AddComponent<Text> ();
		gp.HelpBtn = Child ("HelpButton", canvas);
		gp.closeBtn = Child ("CloseButton", canvas);
		gp.Joystick = Child ("Joystick", canvas);
		gp.Gpcontrols = Child ("GameplayControls", canvas);
		gp.Map = Child ("Map", canvas);
		gp.TotalCoinsText = Child ("TotalCoins", canvas).AddComponent<Text> ();
		// The door and hand buttons start hidden. Their Image child is at index 0, and the door
		// button's text child is at index 1.
		gp.doorOpenBtn = ImageButton ("DoorButton", canvas, false);
		gp.doorBtnText = Child ("DoorButtonText", gp.doorOpenBtn).AddComponent<Text> ();
		gp.HandPickup = ImageButton ("HandPickup", canvas, false);
		gp.runWalkButton = ImageButton ("RunWalkButton", canvas);
		gp.MissionCanvas = new GameObject ("MissionCanvas");
		gp.RCC_Canvas = new GameObject ("RCC_Canvas");
		gp.RCC_Camera = new GameObject ("RCC_Camera");
		// Both camera fields refer to the same object.
		gp.ThirdpersonCamera = gp.ThirdPersonCamera = new GameObject ("ThirdPersonCamera");
		gp.Male = new RuntimeAnimatorController { name = "MaleController" };
		gp.Female = new RuntimeAnimatorController { name = "FemaleController" };
		gp.DoorOpen = new Sprite { name = "DoorOpenSprite" };
		gp.DoorClose = new Sprite { name = "DoorCloseSprite" };
		gp.run = new Sprite { name = "RunSprite" };
		gp.walk = new Sprite { name = "WalkSprite" };

		gp.TPC = new GameObject ("TPC");
		// ThirdPerson is the Player-tagged child of TPC, so hiding TPC also hides it in the
		// hierarchy.
		gp.ThirdPerson = Child ("ThirdPerson", gp.TPC);
		gp.ThirdPerson.tag = "Player";
		gp.ThirdPerson.AddComponent<Animator> ();
		gp.ThirdPerson.AddComponent<Rigidbody> ();
		gp.ThirdPerson.AddComponent<vThirdPersonController> ();
		// This is the only Collider on ThirdPerson, and it is what Program.Enter passes to
		// triggers.
		gp.ThirdPerson.AddComponent<Collider> ();

		gp.Sounds = new GameObject ("Sounds").AddComponent<SoundController> ();
		gp.Sounds.PickItemClip = new AudioClip { name = "PickClip" };
		gp.Sounds.DoorCloseClip = new AudioClip { name = "DoorCloseClip" };
		gp.Sounds.DoorOpenClip = new AudioClip { name = "DoorOpenClip" };

		GameObject prefabs = new GameObject ("Prefabs");
		// Because Prefabs is inactive, Jeep and Truck are never woken, and Find and
		// FindObjectOfType skip them. A root copy keeps its own active flag set to true and so
		// shows.
		prefabs.SetActive (false);
		gp.SelectedVehicles = new GameObject[] { Child ("Jeep", prefabs), Child ("Truck", prefabs) };

		// Levels 1 to 3 are on foot, level 4 is driven.
		gp.Levels = new LevelInfo[4];
		// Each level is offset 10 units in x. For i = 1 (level 2): start (10, 0, -5), door (10, 0,
		// 0), gift (13, 0, 4), Mia (6, 0, 6).
		for (int i = 0; i < gp.Levels.Length; i++) {
			GameObject item = new GameObject ("Level" + (i + 1));
			LevelInfo level = new LevelInfo ();
			level.levelItem = item;
			level.isTPC = i < 3;
			// Even i means levels 1 and 3 are male, and levels 2 and 4 are female.
			level.isMale = i % 2 == 0;
			level.NoOfTasks = 2;
			level.ObjectiveText = "Level " + (i + 1) + ": bring the gift to Mia";
			level.LevelObjectiveTexts = new string[] { "Find the gift behind the door", "Hand the gift to Mia" };
			level.PlayerPosition = Child ("StartPoint", item);
			level.PlayerPosition.transform.position = new Vector3 (i * 10, 0, -5);
			// Each level's Character is a hidden child of ThirdPerson, so the player carries all
			// four.
			level.Character = Child ("Character" + (i + 1), gp.ThirdPerson, false);
			level.Character.AddComponent<Animator> ().avatar = new Avatar { name = "Avatar" + (i + 1) };
			level.CharacterHand = Child ("Hand", level.Character);
			level.LevelItemsToDeactivate = new GameObject[] { Child ("Barrier", item) };
			gp.Levels [i] = level;

			GameObject door = Child ("Door", item);
			door.AddComponent<BoxCollider> ();
			door.AddComponent<OpenDoor> ().MoveTowards = door;
			door.transform.position = new Vector3 (i * 10, 0, 0);

			GameObject gift = Child ("GiftSpot", item);
			// The Gift child is GiftSpot's first child; Glow follows it.
			Child ("Gift", gift);
			gift.AddComponent<BoxCollider> ();
			gift.AddComponent<bl_MiniMapItem> ();
			PickItem pick = gift.AddComponent<PickItem> ();
			pick.GlowEffect = Child ("Glow", gift);
			pick.DropPoint = Child ("DropPoint", item);
			pick.MoveTowards = gift;
			gift.transform.position = new Vector3 (i * 10 + 3, 0, 4);

			GameObject mia = Child ("Mia", item);
			mia.AddComponent<Animator> ();
			TakeItem take = mia.AddComponent<TakeItem> ();
			take.gpController = gp;
			take.HandGrabPoint = Child ("GrabPoint", mia);
			// All four dialog boxes hang on the shared gameplay canvas rather than on the level
			// object, so hiding a level does not hide its dialog.
			take.DialogBox = Child ("DialogBox", canvas, false);
			take.Dialog = Child ("DialogText", take.DialogBox).AddComponent<Text> ();
			take.HelpText = "Could you find my gift?";
			take.ThanksText = "Thank you for the gift!";
			take.Confetti = Child ("Confetti", mia);
			mia.transform.position = new Vector3 (i * 10 - 4, 0, 6);
		}

		GameObject cubee = new GameObject ("cubee");
		// Tester is built at the origin, so cubee lies 45 degrees to its right along the ground.
		cubee.transform.position = new Vector3 (5, 0, 5);
		new GameObject ("Tester").AddComponent<Test> ().cubee = cubee;
	}
}
