/*
 * Runs one gameplay level: Start reads the chosen level from PlayerPrefs, switches between on-foot
 * and vehicle controls, enables only that level's objects, places the player, then shows the
 * objective dialog two seconds later. LevelInfo holds per-level setup and task progress. PickItem
 * advances currentTask and calls ManageHelpTexts. OpenDoor, PickItem and TakeItem drive the
 * ThirdPerson and level Character animators through this controller's public fields. Button
 * handlers forward to GameplayScreensHandler, and Time.timeScale is lowered while the objective
 * dialog or completion screen is up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
using DG.Tweening;
[System.Serializable]
public class LevelInfo
{
	public GameObject PlayerPosition;
	public GameObject Character;
	public GameObject CharacterHand;
	public bool isMale;
	public int NoOfTasks;
	/// <summary>
	/// Index into LevelObjectiveTexts; PickItem.PickObject raises it but keeps it below NoOfTasks,
	/// so with NoOfTasks 3 it goes 0, 1, 2 and then stays at 2.
	/// </summary>
	public int currentTask;
	public GameObject levelItem;
	public GameObject[] LevelItemsToDeactivate;
	public GameObject LevelCompleteAnim;
	public string ObjectiveText;
	public string[] LevelObjectiveTexts;
	public bool isTPC;//if Level is TPC or RCC Game
}
public class GamePlayController : MonoBehaviour {
	public int myLevel;
	public GameplayScreensHandler gpScreens;
	public GameObject BlackOut;
	public GameObject ObjectiveDialog;
	public UnityEngine.UI.Text ObjectiveText;
	public UnityEngine.UI.Text HelpText;
	public int currentLevel;
	public LevelInfo[] Levels;
	public GameObject ThirdPerson;
	public GameObject ThirdPersonCamera;
	public GameObject Joystick;
	public GameObject Gpcontrols;
	public GameObject Map;
	public RuntimeAnimatorController Male;
	public RuntimeAnimatorController Female;
	public Toggle m_Toggle;
	public GameObject doorOpenBtn;
	public Sprite DoorOpen;
	public Sprite DoorClose;
	public Text doorBtnText;
	public Text TotalCoinsText;
	public Sprite run;
	public Sprite walk;
	public GameObject HandPickup;
	public bool isRunning;
	public GameObject runWalkButton;
	public GameObject HelpDilaog;
	public GameObject HelpBtn;
	public GameObject closeBtn;
	public Transform Vehicle;
	public GameObject RCC_Canvas;
	public GameObject RCC_Camera;
	public GameObject[] SelectedVehicles;
	public GameObject ThirdpersonCamera;
	public GameObject MissionCanvas;
	private LevelInfo SelectedLevelInfo;
	public GameObject TPC;
	public SoundController Sounds;
	// Use this for initialization
	void Start ()
	{
		MissionCanvas.SetActive (false);
		// The value comes from SelectionSceneButtons.NextButtonPressed and indexes Levels; values
		// of MASHGameplaySettings.TotalLevels or above fall back to level 0, so a stored 5 starts level 0.
		currentLevel = PlayerPrefs.GetInt ("SelectedLevel");
		if (currentLevel >= MASHGameplaySettings.TotalLevels) {
			currentLevel = 0;
		}
		// Order matters: ChooseCharacter sets up controls and spawns any vehicle first, then
		// initLevels enables the current level and moves ThirdPerson to its start point.
		ChooseCharacter ();
		initLevels ();
		DeactivateItems (currentLevel);
		ManageHelpTexts ();
		// Invoke counts scaled time, so the objective appears two seconds into normal play, and
		// DisplayObjective then nearly freezes time.
		Invoke ("DisplayObjective", 2f);
		// RunOrWalk flips this flag, so starting from false the call below leaves the player
		// walking, shows the walk sprite and sets isRunning to true.
		isRunning = false;
		RunOrWalk ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Refreshes the coin display every frame from the stored total.
		TotalCoinsText.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
	}
	public void PauseBtnPressed ()
	{
		this.gpScreens.PauseButtonPressed ();
	}
	public void NextLevel ()
	{
		this.gpScreens.NextLevelButtonPressed ();
	}
	public void RestartLevel ()
	{
		this.gpScreens.RestartButtonPressed ();
	}
	public void Home ()
	{
		this.gpScreens.HomeButtonPressed ();
	}
	public void Resume ()
	{
		this.gpScreens.ResumeButtonPressed ();
	}
	public void LevelComplete ()
	{
		this.gpScreens.LevelDidCompletedNonStatic ();
		// Time is slowed to 0.0001 of normal rather than set to zero, which freezes play while the
		// completion screen shows.
		Time.timeScale = 0.0001f;
	}
	public void LevelFailed ()
	{

		this.gpScreens.LevelDidFailedNonStatic ();
	}
	public void ChooseCharacter ()
	{
		if (!Levels [currentLevel].isTPC) {
			Gpcontrols.SetActive (false);
			Joystick.SetActive (false);
			RCC_Canvas.SetActive (true);
			RCC_Camera.SetActive (true);
			ThirdpersonCamera.SetActive (false);
			TPC.SetActive (false);
			// The vehicle prefab is picked by the stored Selected_Vehicle index and spawned at the
			// level's player start position and rotation.
			int index = PlayerPrefs.GetInt (ConstantIdentifiers.Selected_Vehicle);
			Instantiate (SelectedVehicles [index], Levels [currentLevel].PlayerPosition.transform.position, Levels [currentLevel].PlayerPosition.transform.rotation);
		} else {
			Gpcontrols.SetActive (true);
			Joystick.SetActive (true);
			RCC_Canvas.SetActive (false);
			RCC_Camera.SetActive (false);
			ThirdpersonCamera.SetActive (true);

		}
		// Runs in both modes: the level's Character is enabled and its avatar is copied onto
		// ThirdPerson's Animator, with the male or female controller chosen by isMale.
		Levels [currentLevel].Character.SetActive (true);
		ThirdPerson.GetComponent<Animator> ().avatar = Levels [currentLevel].Character.GetComponent<Animator> ().avatar;
		if (Levels [currentLevel].isMale) {
			ThirdPerson.GetComponent<Animator> ().runtimeAnimatorController = Male;
		} else {
			ThirdPerson.GetComponent<Animator> ().runtimeAnimatorController = Female;
		}


	}
	public void DisplayObjective ()
	{
		// A near-zero time scale holds movement under the dialog; ObjectiveClose restores a scale
		// of 1.
		Time.timeScale = 0.001f;
		ObjectiveDialog.SetActive (true);
	}
	public void ObjectiveClose ()
	{
		Time.timeScale = 1;
		ObjectiveDialog.SetActive (false);
	}
	public void initLevels ()
	{
		// Only the current level's levelItem stays enabled, so objects from other levels are
		// inactive.
		for (int i = 0; i < Levels.Length; i++) {
			if (i == currentLevel) {
				Levels [i].levelItem.SetActive (true);
			} else {
				Levels [i].levelItem.SetActive (false);

			}
		}


		ThirdPerson.transform.position = Levels [currentLevel].PlayerPosition.transform.position;
		ThirdPerson.transform.rotation = Levels [currentLevel].PlayerPosition.transform.rotation;
		ObjectiveText.text = Levels [currentLevel].ObjectiveText;
		// Shows the first task text; ManageHelpTexts, called next in Start, replaces it with the
		// text for currentTask.
		HelpText.text = Levels [currentLevel].LevelObjectiveTexts [0];

	}
	public void DeactivateItems (int levelNo)
	{
		for (int i = 0; i < Levels [levelNo].LevelItemsToDeactivate.Length; i++) {
			Levels [levelNo].LevelItemsToDeactivate [i].SetActive (false);
		}
	}
	public void ManageHelpTexts ()
	{
		showHelp ();
		// Opens the help panel and shows the text for the current task. PickItem calls this after
		// each pickup so the hint follows task progress. LevelObjectiveTexts needs an entry for
		// every task index that is reached.
		HelpText.text = Levels [currentLevel].LevelObjectiveTexts [Levels [currentLevel].currentTask];
	}
	public void showHelp ()
	{
		HelpDilaog.GetComponent<Animator> ().SetBool ("ShowHelp", true);
		closeBtn.SetActive (true);
		HelpBtn.SetActive (false);
	
	}
	public void closeHelp ()
	{
		HelpDilaog.GetComponent<Animator> ().SetBool ("ShowHelp", false);
		closeBtn.SetActive (false);
		HelpBtn.SetActive (true);

	}
	public void RunOrWalk ()
	{
		// The flag records the mode the next press selects: when it is true this call sprints,
		// shows the run sprite and clears it; when it is false the call walks, shows the walk
		// sprite and sets it.
		if (isRunning) {
			isRunning = false;
			ThirdPerson.GetComponent<vThirdPersonController> ().Sprint (true);
			runWalkButton.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite = run;	
		} else {
			isRunning = true;
			ThirdPerson.GetComponent<vThirdPersonController> ().Sprint (false);
			runWalkButton.transform.GetChild (0).gameObject.GetComponent<Image> ().sprite = walk;
		}
		
	}
}
