/// <summary>
/// Controlls all the interactions related to Selection screen
/// </summary>
using UnityEngine;
public class SelectionSceneButtons : MonoBehaviour
{
	/// <summary>
	/// Start replaces the inspector value with
	/// MASHGameplaySettings.getButtonsTypeInLevelSelectionIndex, and the result indexes
	/// LevelButtonStyleParents.
	/// </summary>
	[Tooltip ("Overrides MASH->Gameplay Settings Values")]
	public int SelectedLevelButtonStyle;
	/// <summary>
	/// Default only: Start overwrites it with the stored TotalLevels, which reads as 0 if that key
	/// was never saved.
	/// </summary>
	private int TotalLevels= 10;
	private int sLevelNo;
	private GameObject LevelButtonsParent;
	public GameObject[] LevelButtons;
	private int UnlockedLevelsCount;
	public GameObject[] LevelButtonStyleParents;
	bool NotUsed;
	void Start ()
	{
		SelectedLevelButtonStyle = MASHGameplaySettings.getButtonsTypeInLevelSelectionIndex ();
		NotUsed = true;
		for (int i = 0; i < LevelButtonStyleParents.Length; i++) {
			if (LevelButtonStyleParents [i] != null) {
				NotUsed = false;
			}
		}
		// If every style parent is null, setup stops here and no button is locked or unlocked.
		if (NotUsed) {
			return;
		}
		for (int i = 0; i < LevelButtonStyleParents.Length; i++) {
			if (LevelButtonStyleParents [i] != null) {
				LevelButtonStyleParents [i].SetActive (false);
			}
		}
		LevelButtonsParent = LevelButtonStyleParents [SelectedLevelButtonStyle];
		LevelButtonsParent.SetActive (true);
		TotalLevels = PlayerPrefs.GetInt ("TotalLevels");
		Debug.Log ("Getting Total Levels " + TotalLevels);
		UnlockedLevelsCount = PlayerPrefs.GetInt ("UnlockedLevelsCount");
		// A missing or zero count is stored as 1, so at least the first level button unlocks.
		if (UnlockedLevelsCount == 0) {
			UnlockedLevelsCount = 1;
			PlayerPrefs.SetInt ("UnlockedLevelsCount", UnlockedLevelsCount);
		}
		LevelButtons = new GameObject[TotalLevels];
		int k = 0;
		// Children are taken in hierarchy order, so child k becomes the button for level k; the
		// chosen parent needs exactly TotalLevels children for the array and the lock loop to line
		// up.
		foreach (Transform t in LevelButtonsParent.transform) {
			LevelButtons [k] = t.gameObject;
			k = k + 1;
		}
		for (int i = 0; i < TotalLevels; i++) {
			GameObject ButtonGameobject = LevelButtons [i];
			LevelSelectionButton button = ButtonGameobject.GetComponent<LevelSelectionButton> ();

			// With UnlockedLevelsCount 3, buttons 0 to 2 unlock and the rest lock.
			if (i < UnlockedLevelsCount) {
				button.UnlockButton ();	
			} else {
				button.LockButton ();	
			}
		}
	
	}
	public void StoreButtonPressed ()
	{
		// Tells the Store scene which scene to return to.
		PlayerPrefs.SetString ("StoreBackScene", "LevelSelection");
		MASHApplication.LoadLevel ("Store");
	}
	public void ProductsPurchaseButtonPressed ()
	{
		PlayerPrefs.SetString ("ProductBackScene", "MainMenu");
		MASHApplication.LoadLevel ("ProductPurchase");
	}
	public void BackButtonPress ()
	{
		MASHApplication.LoadLevel ("MainMenu");
	}
	public void NextButtonPressed ()
	{
		// GamePlayController.Start reads this key; if no level was selected, sLevelNo is still 0.
		PlayerPrefs.SetInt ("SelectedLevel", sLevelNo);
		MASHApplication.LoadLevel ("Gameplay");

	}
	public void LevelDidSelected (int no)
	{
		
		sLevelNo = no;

	}	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
