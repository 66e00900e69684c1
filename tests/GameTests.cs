/*
 * One test per job of the game, through the scenes that the start example registers, then the
 * rules that the jobs rest on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute above turns off parallel test runs, because every test here reads and
/// writes the same static state: PlayerPrefs, Time.timeScale, AudioListener.volume and the loaded
/// scene.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this runs before every test. Clearing
	/// PlayerPrefs and restoring time scale and volume stops a stored level, coin count, pause or
	/// mute in one test from leaking into the next.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Scenes.Register ();
	}

	static GamePlayController StartLevel (int selected)
	{
		// The key has to be written before the scene loads, because the controller picks its level
		// while the scene starts.
		PlayerPrefs.SetInt ("SelectedLevel", selected);
		Program.Load ("Gameplay");
		return Program.Find<GamePlayController> ();
	}

	// Starts the level and closes the objective dialog, as the player does two seconds in.
	static GamePlayController PlayLevel (int selected)
	{
		GamePlayController gp = StartLevel (selected);
		// At 2.1 s the objective dialog is open and time runs at 0.001, as
		// GameplayStartSetsUpTheStoredLevel shows. ObjectiveClose puts the time scale back to 1,
		// so later Engine.Run calls move gameplay at normal speed.
		Engine.Run (2.1f);
		gp.ObjectiveClose ();
		return gp;
	}

	static void PressAndWait (GameObject button, float seconds)
	{
		// This calls the button's onClick listeners directly instead of simulating a pointer
		// click.
		button.GetComponent<Button> ().onClick.Invoke ();
		Engine.Run (seconds);
	}

	static GameObject PickGift ()
	{
		GameObject gift = GameObject.Find ("GiftSpot");
		Program.Enter (gift);
		// 6.2 s covers the whole pickup: the item reaches the hand between 2 and 2.2 s, and the
		// drop point shows by 6.2 s, as PickedItemGoesToTheCharactersHand traces.
		PressAndWait (Program.Find<GamePlayController> ().HandPickup, 6.2f);
		return gift;
	}

	static bool[] Unlocked ()
	{
		GameObject[] buttons = Program.Find<SelectionSceneButtons> ().LevelButtons;
		// Each button's lock image must be showing exactly when the button is not interactable.
		// The returned array, one flag per level button in order, therefore describes the lock
		// icons as well.
		Assert.All (buttons, b => Assert.NotEqual (b.GetComponent<Button> ().interactable, b.GetComponent<LevelSelectionButton> ().LockImage.activeSelf));
		return buttons.Select (b => b.GetComponent<Button> ().interactable).ToArray ();
	}

	[Fact]
	public void MainMenuStoresSettingsAndLoadsGameplay ()
	{
		// SoundOFF is stored before the menu loads, to check that the menu sets its toggles from
		// the stored value.
		PlayerPrefs.SetInt ("SoundOFF", 1);
		Program.Load ("MainMenu");
		MainMenuController menu = Program.Find<MainMenuController> ();
		// With no stored coins, loading the menu writes 1000000000. The end of this test shows
		// that a stored value such as 250 is kept.
		Assert.Equal (1000000000, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.True (menu.SoundOff.isOn && !menu.soundOn.isOn && !menu.LevelSelectionPanel.activeSelf);
		menu.SoundOnBtn ();
		// Sound on stores 0 and sets volume 1; sound off stores 1 and sets volume 0.
		Assert.Equal ((0, 1f), (PlayerPrefs.GetInt ("SoundOFF"), AudioListener.volume));
		menu.SoundOFFBtn ();
		Assert.Equal ((1, 0f), (PlayerPrefs.GetInt ("SoundOFF"), AudioListener.volume));
		menu.SettingsBtn ();
		Assert.True (menu.SettingsPanel.activeSelf);
		menu.CloseSettings ();
		Assert.False (menu.SettingsPanel.activeSelf);
		menu.BackBtnClick ();
		Assert.True (menu.BlackOut.activeSelf);
		// BackBtnClick shows BlackOut, and it is hidden again within 0.6 s.
		Engine.Run (0.6f);
		Assert.False (menu.BlackOut.activeSelf);
		menu.PlayBtnClick ();
		Assert.Equal ("Gameplay", Engine.Scene);
		PlayerPrefs.SetInt ("TotalCoins", 250);
		Program.Load ("MainMenu");
		Assert.Equal (250, PlayerPrefs.GetInt ("TotalCoins"));
	}

	[Fact]
	public void LevelSelectionShowsStyleAndUnlocksStoredCount ()
	{
		Program.Load ("MainMenu");
		PlayerPrefs.SetInt ("UnlockedLevelsCount", 3);
		Program.Load ("LevelSelection");
		GameObject[] styles = Program.Find<SelectionSceneButtons> ().LevelButtonStyleParents;
		Assert.True (styles [0].activeSelf && !styles [1].activeSelf);
		// A stored count of 3 unlocks the first three of the four buttons.
		Assert.Equal (new[] { true, true, true, false }, Unlocked ());
	}

	[Fact]
	public void LevelSelectionButtonsStoreAndLoad ()
	{
		Program.Load ("MainMenu");
		Program.Load ("LevelSelection");
		Program.Find<SelectionSceneButtons> ().LevelDidSelected (2);
		Program.Find<SelectionSceneButtons> ().NextButtonPressed ();
		Assert.Equal ((2, "Gameplay"), (PlayerPrefs.GetInt ("SelectedLevel"), Engine.Scene));
		Program.Load ("LevelSelection");
		Program.Find<SelectionSceneButtons> ().StoreButtonPressed ();
		// The store button records LevelSelection as its back scene. The products button records
		// MainMenu, although it is pressed from LevelSelection.
		Assert.Equal (("LevelSelection", "Store"), (PlayerPrefs.GetString ("StoreBackScene"), Engine.Scene));
		Program.Load ("LevelSelection");
		Program.Find<SelectionSceneButtons> ().ProductsPurchaseButtonPressed ();
		Assert.Equal (("MainMenu", "ProductPurchase"), (PlayerPrefs.GetString ("ProductBackScene"), Engine.Scene));
		Program.Load ("LevelSelection");
		Program.Find<SelectionSceneButtons> ().BackButtonPress ();
		Assert.Equal ("MainMenu", Engine.Scene);
	}

	[Fact]
	public void GameplayStartSetsUpTheStoredLevel ()
	{
		GamePlayController gp = StartLevel (1);
		LevelInfo level = gp.Levels [1];
		// Only the stored level's item root is active; here that is the second of four.
		Assert.Equal (new[] { false, true, false, false }, gp.Levels.Select (l => l.levelItem.activeSelf));
		Assert.True (gp.Gpcontrols.activeSelf && !gp.RCC_Canvas.activeSelf && !level.LevelItemsToDeactivate [0].activeSelf);
		// Positions are compared as strings, and Vector3.ToString rounds to two decimals, so tiny
		// float differences do not fail the check.
		Assert.Equal (level.PlayerPosition.transform.position.ToString (), gp.ThirdPerson.transform.position.ToString ());
		Animator player = gp.ThirdPerson.GetComponent<Animator> ();
		Assert.Same (level.Character.GetComponent<Animator> ().avatar, player.avatar);
		Assert.Same (gp.Female, player.runtimeAnimatorController);
		Assert.Equal (level.LevelObjectiveTexts [0], gp.HelpText.text);
		Engine.Run (2.1f);
		Assert.True (gp.ObjectiveDialog.activeSelf);
		// The objective dialog slows time to 0.001 instead of stopping it.
		Assert.Equal (0.001f, Time.timeScale);
		gp.ObjectiveClose ();
		Assert.Equal (1, Time.timeScale);
		PlayerPrefs.SetInt ("TotalCoins", 7);
		// The coin label follows PlayerPrefs: one frame after TotalCoins changes, it reads 7.
		Engine.Frame ();
		Assert.Equal ("7", gp.TotalCoinsText.text);
	}

	[Fact]
	public void HelpPanelOpensAndCloses ()
	{
		GamePlayController gp = StartLevel (0);
		gp.closeHelp ();
		Assert.True (!gp.HelpDilaog.GetComponent<Animator> ().GetBool ("ShowHelp") && gp.HelpBtn.activeSelf && !gp.closeBtn.activeSelf);
		gp.showHelp ();
		Assert.True (gp.HelpDilaog.GetComponent<Animator> ().GetBool ("ShowHelp") && !gp.HelpBtn.activeSelf && gp.closeBtn.activeSelf);
	}

	[Fact]
	public void RunOrWalkTogglesSprint ()
	{
		GamePlayController gp = StartLevel (0);
		Image image = gp.runWalkButton.transform.GetChild (0).GetComponent<Image> ();
		Assert.Same (gp.walk, image.sprite);
		gp.RunOrWalk ();
		Assert.True (gp.ThirdPerson.GetComponent<vThirdPersonController> ().isSprinting);
		Assert.Same (gp.run, image.sprite);
	}

	[Fact]
	public void DoorOpensWithItsSound ()
	{
		GamePlayController gp = PlayLevel (0);
		GameObject door = GameObject.Find ("Door");
		// Entering the door's trigger shows the door button with the open caption and sprite.
		Program.Enter (door);
		Assert.Equal ("Click to open the door", gp.doorBtnText.text);
		Assert.Same (gp.DoorOpen, gp.doorOpenBtn.transform.GetChild (0).GetComponent<Image> ().sprite);
		PressAndWait (gp.doorOpenBtn, 3.7f);
		Assert.True (gp.Levels [0].Character.GetComponent<Animator> ().GetBool ("OpenDoor"));
		Engine.Run (3);
		Assert.True (gp.Sounds.DoorOpenSound.isPlaying && !gp.Sounds.DoorCloseSound.isPlaying && !gp.doorOpenBtn.activeSelf);
		// The angle from identity lies between 85 and 90 degrees, so the door has swung about a
		// quarter turn.
		Assert.InRange (Quaternion.Angle (Quaternion.identity, door.transform.localRotation), 85, 90);
		Program.Enter (door);
		// Entering again and then calling Enter with false leaves the button hidden.
		Program.Enter (door, false);
		Assert.False (gp.doorOpenBtn.activeSelf);
	}

	[Fact]
	public void PickedItemGoesToTheCharactersHand ()
	{
		GamePlayController gp = PlayLevel (0);
		GameObject gift = GameObject.Find ("GiftSpot");
		Program.Enter (gift);
		PressAndWait (gp.HandPickup, 2);
		Assert.True (!gift.GetComponent<BoxCollider> ().enabled && gift.GetComponent<bl_MiniMapItem> ().iconDestroyed && !gift.GetComponent<PickItem> ().GlowEffect.activeSelf);
		// At 2 s the gift has already lost its collider, minimap icon and glow, but the hand is
		// still empty. It is moved into the hand in the next 0.2 s.
		Assert.Equal (0, gp.Levels [0].CharacterHand.transform.childCount);
		Engine.Run (0.2f);
		Assert.Equal ("Gift", gp.Levels [0].CharacterHand.transform.GetChild (0).gameObject.name);
		Assert.True (gp.Sounds.PickItemSound.isPlaying);
		Assert.Equal (gp.Levels [0].LevelObjectiveTexts [1], gp.HelpText.text);
		Engine.Run (4);
		// By 6.2 s the player's animator is on again and the drop point is showing.
		Assert.True (gp.ThirdPerson.GetComponent<Animator> ().enabled && gift.GetComponent<PickItem> ().DropPoint.activeSelf);
	}

	[Fact]
	public void HandedItemCompletesTheLevel ()
	{
		GamePlayController gp = PlayLevel (0);
		PickGift ();
		TakeItem mia = GameObject.Find ("Mia").GetComponent<TakeItem> ();
		Program.Enter (mia.gameObject);
		Engine.Run (6.7f);
		Assert.Equal ("Gift", mia.HandGrabPoint.transform.GetChild (0).gameObject.name);
		// At 6.7 s the gift is already under Mia's grab point, but the completion screen and
		// confetti appear only 0.2 s later.
		Assert.False (gp.gpScreens.LevelCompleteScreen.activeSelf);
		Engine.Run (0.2f);
		Assert.True (gp.gpScreens.LevelCompleteScreen.activeSelf && mia.Confetti.activeSelf);
		Assert.Equal (mia.ThanksText, mia.Dialog.text);
		Program.Enter (mia.gameObject, false);
		Assert.False (mia.DialogBox.activeSelf);
	}

	[Fact]
	public void GameplayScreensOpenAndLoad ()
	{
		GamePlayController gp = StartLevel (0);
		gp.PauseBtnPressed ();
		// Pause sets the time scale to 0, and level complete sets it to 0.0001. Each value differs
		// from the objective dialog's 0.001.
		Assert.True (gp.gpScreens.PauseScreen.activeSelf && Time.timeScale == 0);
		gp.Resume ();
		Assert.True (!gp.gpScreens.PauseScreen.activeSelf && Time.timeScale == 1);
		gp.LevelFailed ();
		Assert.True (gp.gpScreens.LevelFailedScreen.activeSelf);
		gp.LevelComplete ();
		Assert.True (gp.gpScreens.LevelCompleteScreen.activeSelf && Time.timeScale == 0.0001f);
		gp.NextLevel ();
		Assert.Equal ((1, "Gameplay", 1f), (PlayerPrefs.GetInt ("SelectedLevel"), Engine.Scene, Time.timeScale));
		Program.Load ("MainMenu");
		Program.Load ("LevelSelection");
		// NextLevel from level 0 stores level 1 and raises the unlocked count, so two buttons are
		// now interactable.
		Assert.Equal (new[] { true, true, false, false }, Unlocked ());
		gp = StartLevel (1);
		gp.PauseBtnPressed ();
		gp.RestartLevel ();
		Assert.Equal (("Gameplay", 1f), (Engine.Scene, Time.timeScale));
		// One frame runs after the reload before the controller is fetched again.
		Engine.Frame ();
		Program.Find<GamePlayController> ().PauseBtnPressed ();
		Program.Find<GamePlayController> ().Home ();
		Assert.Equal (("MainMenu", 1f), (Engine.Scene, Time.timeScale));
	}

	[Fact]
	public void SoundsFollowTheStoredSetting ()
	{
		PlayerPrefs.SetInt ("SoundOFF", 1);
		GamePlayController gp = StartLevel (0);
		// A stored SoundOFF of 1 mutes gameplay from the start.
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (new[] { gp.Sounds.PickItemClip, gp.Sounds.DoorCloseClip, gp.Sounds.DoorOpenClip }, new[] { gp.Sounds.PickItemSound.clip, gp.Sounds.DoorCloseSound.clip, gp.Sounds.DoorOpenSound.clip });
	}

	[Fact]
	public void TestTurnsToFaceCubee ()
	{
		StartLevel (0);
		Test test = Program.Find<Test> ();
		Vector3 forward = test.transform.rotation * new Vector3 (0, 0, 1);
		// The forward vector (0.71, 0.00, 0.71) is a 45 degree turn between +z and +x, because cos
		// 45 is about 0.707 and prints as 0.71.
		Assert.Equal ("(0.71, 0.00, 0.71)", forward.ToString ());
	}

	[Fact]
	public void StoredLevelChoosesTheLevelAndVehicle ()
	{
		// Level 4 lies past the four levels, so the controller falls back to level 0.
		Assert.Equal (0, StartLevel (4).currentLevel);
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, 1);
		GamePlayController gp = StartLevel (3);
		GameObject truck = GameObject.Find ("Truck(Clone)");
		Assert.Equal (gp.Levels [3].PlayerPosition.transform.position.ToString (), truck.transform.position.ToString ());
		// Vehicle 1 with level 3 spawns Truck(Clone) at the level's player position, shows the
		// vehicle canvas and hides the character controls.
		Assert.True (gp.RCC_Canvas.activeSelf && !gp.TPC.activeSelf);
	}

	[Fact]
	public void TaskNeverReachesNoOfTasks ()
	{
		GamePlayController gp = PlayLevel (0);
		// Picking the gift normally moves to the next objective. Here currentTask starts at 1 and
		// stays at 1 afterwards.
		gp.Levels [0].currentTask = 1;
		PickGift ();
		Assert.Equal (1, gp.Levels [0].currentTask);
	}

	[Fact]
	public void EmptyHandHandsNothingOver ()
	{
		GamePlayController gp = PlayLevel (0);
		TakeItem mia = GameObject.Find ("Mia").GetComponent<TakeItem> ();
		Program.Enter (mia.gameObject);
		Assert.Equal (mia.HelpText, mia.Dialog.text);
		Engine.Run (8);
		// With nothing in hand Mia shows her help text. After 8 s, longer than the 6.9 s a
		// handover takes, nothing has been received and the level is not complete.
		Assert.False (mia.isItemRecieved || gp.gpScreens.LevelCompleteScreen.activeSelf);
	}

	[Fact]
	public void LevelSelectionUnlockRules ()
	{
		Program.Load ("MainMenu");
		Program.Load ("LevelSelection");
		Assert.Equal (new[] { true, false, false, false }, Unlocked ());
		// With cleared prefs only the first button is unlocked, and the count is stored as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		Engine.Load ("LevelSelection");
		SelectionSceneButtons selection = Program.Find<SelectionSceneButtons> ();
		GameObject lastButton = selection.LevelButtonStyleParents [0].transform.GetChild (3).gameObject;
		selection.LevelButtonStyleParents = new GameObject[2];
		Engine.Frame ();
		// After the style parents are swapped for an array of two nulls, one frame later the
		// fourth button of the first style is interactable and active.
		Assert.True (lastButton.GetComponent<Button> ().interactable && lastButton.activeInHierarchy);
	}

	[Fact]
	public void DoorClosesWithItsSound ()
	{
		GamePlayController gp = PlayLevel (0);
		GameObject door = GameObject.Find ("Door");
		// A value of 1 marks the door as open. One frame later, entering the trigger shows the
		// close caption.
		door.GetComponent<OpenDoor> ().doorOpenboolValue = 1;
		Engine.Frame ();
		Program.Enter (door);
		Assert.Equal ("Click to close the door", gp.doorBtnText.text);
		PressAndWait (gp.doorOpenBtn, 3.9f);
		Assert.True (gp.Sounds.DoorCloseSound.isPlaying && !gp.Sounds.DoorOpenSound.isPlaying);
		// After 3.9 s only the close sound is playing, and the value has gone back to 0.
		Assert.Equal (0, door.GetComponent<OpenDoor> ().doorOpenboolValue);
	}
}
