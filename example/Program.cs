/*
 * The start: does the engine's part and plays every job of the game through its own scripts.
 * It loads the scenes that the example's builders describe, presses the buttons, sends the
 * trigger messages that the physics would send when the player walks in and out, runs frames so
 * that the Invokes fire, and prints what the game did.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public static class Program
{
	static void Say (string text)
	{
		Console.WriteLine (text);
	}

	/// <summary>
	/// This uses activeInHierarchy, so an object whose own flag is on still reports hidden while
	/// any parent is inactive.
	/// </summary>
	static string Shown (GameObject g)
	{
		return g.activeInHierarchy ? "shown" : "hidden";
	}

	/// <summary>
	/// Returns the first matching component on an active object, in creation order, or null when
	/// the loaded scene has none. Every caller here uses the result at once.
	/// </summary>
	public static T Find<T> ()
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	public static void Enter (GameObject trigger, bool enter = true)
	{
		// The player is looked up again on every call, so this follows scene reloads. It needs a
		// loaded scene holding a GamePlayController whose ThirdPerson carries a Collider.
		Collider player = Find<GamePlayController> ().ThirdPerson.GetComponent<Collider> ();
		// Every component on the trigger that has a method of this name receives the player's
		// Collider. A handler that takes no parameters is called without it.
		trigger.SendMessage (enter ? "OnTriggerEnter" : "OnTriggerExit", player);
	}

	// Reports which sounds played since the last report; the engine ends each clip afterwards.
	static string Played ()
	{
		SoundController sounds = Find<SoundController> ();
		// The three sources are checked in a fixed order (pick, door close, door open), so a pass
		// with both a pickup and a door opening lists the pick clip first.
		AudioSource[] played = new AudioSource[] { sounds.PickItemSound, sounds.DoorCloseSound, sounds.DoorOpenSound }.Where (s => s.isPlaying).ToArray ();
		foreach (AudioSource s in played)
			s.isPlaying = false;
		// When nothing played, the result is an empty string.
		return string.Join (", ", played.Select (s => s.clip.name));
	}

	public static void Load (string scene)
	{
		Engine.Load (scene);
		// This frame runs every behaviour's Start and first Update before anything is read or
		// pressed; Engine.Load itself only calls Awake.
		Engine.Frame ();
		Say ("\n== scene " + Engine.Scene);
	}

	/// <summary>
	/// The steps build on each other. Engine.Load clears objects and pending Invokes but keeps
	/// PlayerPrefs, Time.time and Time.timeScale, so coins, unlocked levels and the selected level
	/// carry from one scene to the next.
	/// </summary>
	public static void Main ()
	{
		Scenes.Register ();
		Load ("MainMenu");
		MainMenu ();
		Load ("LevelSelection");
		LevelSelection ();
		// This relies on the last press in LevelSelection having loaded the gameplay scene, whose
		// Start ran in that method's closing frame.
		Say ("Gameplay level " + Find<GamePlayController> ().currentLevel);
		Gameplay ();
		// Screens ends on the main menu, so the level selection is loaded fresh to read the
		// unlocks the completed level left.
		Screens ();
		Load ("LevelSelection");
		Say ("After completing level 1: " + Buttons ());
		// Vehicle index 1 is the Truck. Level 3 is the fourth entry of Levels, the only one Scenes
		// builds with isTPC false.
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, 1);
		PlayerPrefs.SetInt ("SelectedLevel", 3);
		Load ("Gameplay");
		GamePlayController gp = Find<GamePlayController> ();
		// A root copy gets a (Clone) suffix, and the Truck prefab itself sits under the inactive
		// Prefabs object, so Find can only return a spawned copy.
		GameObject vehicle = GameObject.Find (gp.SelectedVehicles [1].name + "(Clone)");
		Say ("Vehicle level " + gp.currentLevel + ": spawned " + vehicle.name + " at " + vehicle.transform.position + ", vehicle canvas " + Shown (gp.RCC_Canvas) + ", player " + Shown (gp.TPC));
	}

	static void MainMenu ()
	{
		MainMenuController menu = Find<MainMenuController> ();
		Say ("TotalCoins " + PlayerPrefs.GetInt ("TotalCoins") + ", TotalLevels " + PlayerPrefs.GetInt ("TotalLevels") + ", level-selection panel " + Shown (menu.LevelSelectionPanel) + ", sound on toggle " + menu.soundOn.isOn);
		menu.SettingsBtn ();
		Say ("Settings " + Shown (menu.SettingsPanel));
		menu.SoundOFFBtn ();
		Say ("Sound off: SoundOFF " + PlayerPrefs.GetInt ("SoundOFF") + ", volume " + AudioListener.volume);
		menu.SoundOnBtn ();
		Say ("Sound on: SoundOFF " + PlayerPrefs.GetInt ("SoundOFF") + ", volume " + AudioListener.volume);
		menu.CloseSettings ();
		Say ("Settings " + Shown (menu.SettingsPanel));
		menu.BackBtnClick ();
		Say ("Back: blackout " + Shown (menu.BlackOut) + ", level-selection panel " + Shown (menu.LevelSelectionPanel));
		// This runs about 36 frames at the current time scale. At a scale of 0, Time.time would
		// not advance and no Invoke would come due.
		Engine.Run (0.6f);
		Say ("Half a second later: blackout " + Shown (menu.BlackOut));
		// Engine loads a scene at once, so Engine.Scene read right after the press names the scene
		// it loaded.
		menu.PlayBtnClick ();
		Say ("Play loaded " + Engine.Scene);
		// That load destroys the menu's objects, so the menu is built again before Main moves on.
		Load ("MainMenu");
	}

	static string Buttons ()
	{
		SelectionSceneButtons selection = Find<SelectionSceneButtons> ();
		// Produces one entry per level button, in list order, such as "Level1 unlocked, Level2
		// locked".
		return string.Join (", ", selection.LevelButtons.Select (b => b.name + (b.GetComponent<Button> ().interactable ? " unlocked" : " locked")));
	}

	static void LevelSelection ()
	{
		SelectionSceneButtons selection = Find<SelectionSceneButtons> ();
		// Scenes builds two style parents, ButtonStyle0 and ButtonStyle1, each holding four
		// buttons.
		Say ("Style parents: " + string.Join (", ", selection.LevelButtonStyleParents.Select (p => p.name + " " + Shown (p))));
		Say ("Buttons: " + Buttons () + "; UnlockedLevelsCount " + PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		selection.StoreButtonPressed ();
		Say ("Store loaded " + Engine.Scene + ", StoreBackScene " + PlayerPrefs.GetString ("StoreBackScene"));
		// Every press that leaves the scene is followed by a reload, and the controller is found
		// again, because the one found earlier is marked destroyed.
		Load ("LevelSelection");
		Find<SelectionSceneButtons> ().ProductsPurchaseButtonPressed ();
		Say ("Products loaded " + Engine.Scene + ", ProductBackScene " + PlayerPrefs.GetString ("ProductBackScene"));
		Load ("LevelSelection");
		Find<SelectionSceneButtons> ().BackButtonPress ();
		Say ("Back loaded " + Engine.Scene);
		Load ("LevelSelection");
		Find<SelectionSceneButtons> ().LevelDidSelected (0);
		Find<SelectionSceneButtons> ().NextButtonPressed ();
		Say ("Level 1 picked, Next: SelectedLevel " + PlayerPrefs.GetInt ("SelectedLevel") + ", loaded " + Engine.Scene);
		// A scene loaded by a button press has only been woken, so this frame runs its Start
		// before Main reads the gameplay controller.
		Engine.Frame ();
	}

	static void Gameplay ()
	{
		GamePlayController gp = Find<GamePlayController> ();
		// currentLevel indexes Levels directly, so it must lie in 0 to 3 for the four levels
		// Scenes builds.
		LevelInfo level = gp.Levels [gp.currentLevel];
		Animator player = gp.ThirdPerson.GetComponent<Animator> ();
		Say ("Controls " + Shown (gp.Gpcontrols) + ", vehicle canvas " + Shown (gp.RCC_Canvas) + ", player at " + gp.ThirdPerson.transform.position);
		Say ("Levels shown: " + string.Join (", ", gp.Levels.Where (l => l.levelItem.activeSelf).Select (l => l.levelItem.name)) + "; barrier " + Shown (level.LevelItemsToDeactivate [0]));
		Say ("Player animator: " + player.avatar.name + ", " + player.runtimeAnimatorController.name);
		Say ("Help " + gp.HelpDilaog.GetComponent<Animator> ().GetBool ("ShowHelp") + ": " + gp.HelpText.text + "; coins " + gp.TotalCoinsText.text);
		// About 126 frames, or 2.1 s of scaled time, so Invokes due in that span fire.
		Engine.Run (2.1f);
		Say ("Objective dialog " + Shown (gp.ObjectiveDialog) + " (" + gp.ObjectiveText.text + "), time scale " + Time.timeScale);
		gp.ObjectiveClose ();
		Say ("Objective closed: dialog " + Shown (gp.ObjectiveDialog) + ", time scale " + Time.timeScale);
		gp.closeHelp ();
		Say ("Help closed: shown " + gp.HelpDilaog.GetComponent<Animator> ().GetBool ("ShowHelp") + ", help button " + Shown (gp.HelpBtn) + ", close button " + Shown (gp.closeBtn));
		gp.showHelp ();
		Say ("Help opened: shown " + gp.HelpDilaog.GetComponent<Animator> ().GetBool ("ShowHelp") + ", help button " + Shown (gp.HelpBtn) + ", close button " + Shown (gp.closeBtn));
		vThirdPersonController controller = gp.ThirdPerson.GetComponent<vThirdPersonController> ();
		// ImageButton puts the Image on the button's first child, which is why GetChild (0) finds
		// it.
		Image runWalk = gp.runWalkButton.transform.GetChild (0).GetComponent<Image> ();
		Say ("Start: sprinting " + controller.isSprinting + ", " + runWalk.sprite.name);
		gp.RunOrWalk ();
		Say ("Run or walk: sprinting " + controller.isSprinting + ", " + runWalk.sprite.name);

		Say ("Sounds: volume " + AudioListener.volume + ", clips " + gp.Sounds.PickItemSound.clip.name + ", " + gp.Sounds.DoorCloseSound.clip.name + ", " + gp.Sounds.DoorOpenSound.clip.name);
		// Every level object holds its own Door, GiftSpot and Mia. GameObject.Find returns the
		// first active one in creation order, so these lookups reach the current level's objects
		// only while earlier levels' objects are hidden.
		GameObject door = GameObject.Find ("Door");
		// Stepping out of the trigger at the end of each pass lets the next OnTriggerEnter arrive
		// fresh, so the second pass tests the button on the door state the first pass left.
		for (int press = 0; press < 2; press++) {
			Enter (door);
			Say ("Door trigger: button " + Shown (gp.doorOpenBtn) + ", \"" + gp.doorBtnText.text + "\", " + gp.doorOpenBtn.transform.GetChild (0).GetComponent<Image> ().sprite.name);
			// Runs the listeners that game code added to the button; a button with none does
			// nothing.
			gp.doorOpenBtn.GetComponent<Button> ().onClick.Invoke ();
			Say ("Pressed: player animator on " + player.enabled + ", character OpenDoor " + level.Character.GetComponent<Animator> ().GetBool ("OpenDoor"));
			Engine.Run (3.9f);
			Say ("3.8 s later: door value " + door.GetComponent<OpenDoor> ().doorOpenboolValue + ", played " + Played () + ", button " + Shown (gp.doorOpenBtn));
			Engine.Run (3);
			// The angle from identity measures the door's own turn. For example, a 90-degree local
			// turn has w = cos 45° ≈ 0.707, and acos (0.707) * 360 / π gives 90.0.
			Say ("Door angle " + Quaternion.Angle (Quaternion.identity, door.transform.localRotation).ToString ("F1"));
			Enter (door, false);
		}

		GameObject gift = GameObject.Find ("GiftSpot");
		Enter (gift);
		Say ("Gift trigger: hand button " + Shown (gp.HandPickup));
		gp.HandPickup.GetComponent<Button> ().onClick.Invoke ();
		Say ("Pressed: collider on " + gift.GetComponent<BoxCollider> ().enabled + ", minimap icon removed " + gift.GetComponent<bl_MiniMapItem> ().iconDestroyed + ", glow " + Shown (gift.GetComponent<PickItem> ().GlowEffect) + ", PickItem " + level.Character.GetComponent<Animator> ().GetBool ("PickItem"));
		Engine.Run (2.2f);
		// Scenes builds the Hand with no children, so GetChild (0) reads an object placed there
		// during the run.
		Say ("2.1 s later: hand holds " + level.CharacterHand.transform.GetChild (0).gameObject.name + ", played " + Played () + ", task " + level.currentTask + ", help: " + gp.HelpText.text);
		Engine.Run (4);
		Say ("4 s later: player animator on " + player.enabled + ", drop point " + Shown (gift.GetComponent<PickItem> ().DropPoint));

		TakeItem mia = GameObject.Find ("Mia").GetComponent<TakeItem> ();
		Enter (mia.gameObject);
		Say ("Mia trigger: dialog " + Shown (mia.DialogBox) + ", \"" + mia.Dialog.text + "\"");
		Engine.Run (1.4f);
		// GrabPoint is also built empty, so its first child is one moved there by the handover.
		Say ("Handover: Mia TakeItem " + mia.GetComponent<Animator> ().GetBool ("TakeItem") + ", grab point holds " + mia.HandGrabPoint.transform.GetChild (0).gameObject.name);
		Engine.Run (5.5f);
		// This count is what Buttons later turns into locked and unlocked level buttons.
		Say ("Level complete screen " + Shown (gp.gpScreens.LevelCompleteScreen) + ", \"" + mia.Dialog.text + "\", confetti " + Shown (mia.Confetti) + ", time scale " + Time.timeScale + ", UnlockedLevelsCount " + PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		Enter (mia.gameObject, false);
		Say ("Left Mia: dialog " + Shown (mia.DialogBox));
		Test test = Find<Test> ();
		// rotation * (0, 0, 1) is the object's forward direction. Turned toward cubee at (5, 0, 5)
		// from the origin where Tester is built, it would print (0.71, 0.00, 0.71).
		Say ("Test object turned to face cubee: " + (test.transform.rotation * new Vector3 (0, 0, 1)));
	}

	static void Screens ()
	{
		// The old controller is used only for the press; after the frame that starts the new
		// scene, gp is found again.
		Find<GamePlayController> ().NextLevel ();
		Engine.Frame ();
		GamePlayController gp = Find<GamePlayController> ();
		Say ("Next level: loaded " + Engine.Scene + ", SelectedLevel " + PlayerPrefs.GetInt ("SelectedLevel") + ", level " + gp.currentLevel + ", time scale " + Time.timeScale);
		gp.PauseBtnPressed ();
		Say ("Pause: screen " + Shown (gp.gpScreens.PauseScreen) + ", time scale " + Time.timeScale);
		gp.Resume ();
		Say ("Resume: screen " + Shown (gp.gpScreens.PauseScreen) + ", time scale " + Time.timeScale);
		gp.LevelFailed ();
		Say ("Level failed: screen " + Shown (gp.gpScreens.LevelFailedScreen));
		gp.RestartLevel ();
		Engine.Frame ();
		Say ("Restart: loaded " + Engine.Scene + ", level " + Find<GamePlayController> ().currentLevel + ", failed screen " + Shown (Find<GamePlayController> ().gpScreens.LevelFailedScreen));
		Find<GamePlayController> ().Home ();
		// No frame runs here, so the printed time scale is whatever Home left.
		Say ("Home: loaded " + Engine.Scene + ", time scale " + Time.timeScale);
	}
}
