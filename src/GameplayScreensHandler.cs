/*
 * Shows the gameplay screens that GamePlayController's buttons and level results ask for: pause,
 * level complete and level failed. Pause stops time and Resume restarts it; Restart, Home and
 * Next Level set time back to 1 before loading their scene. Completing a level raises the stored
 * UnlockedLevelsCount so that the next level's button unlocks in the level selection.
 */
using UnityEngine;

public class GameplayScreensHandler : MonoBehaviour
{
	public GameObject PauseScreen;
	public GameObject LevelCompleteScreen;
	public GameObject LevelFailedScreen;

	public void PauseButtonPressed ()
	{
		PauseScreen.SetActive (true);
		Time.timeScale = 0;
	}
	public void ResumeButtonPressed ()
	{
		PauseScreen.SetActive (false);
		Time.timeScale = 1;
	}
	public void RestartButtonPressed ()
	{
		Time.timeScale = 1;
		MASHApplication.LoadLevel ("Gameplay");
	}
	public void HomeButtonPressed ()
	{
		Time.timeScale = 1;
		MASHApplication.LoadLevel ("MainMenu");
	}
	public void NextLevelButtonPressed ()
	{
		Time.timeScale = 1;
		// GamePlayController.Start falls back to level 0 when this passes the last level.
		PlayerPrefs.SetInt ("SelectedLevel", FindObjectOfType<GamePlayController> ().currentLevel + 1);
		MASHApplication.LoadLevel ("Gameplay");
	}
	public void LevelDidCompletedNonStatic ()
	{
		LevelCompleteScreen.SetActive (true);
		// Level n's button is the (n + 1)th, so the next one unlocks at a count of n + 2.
		int unlocked = FindObjectOfType<GamePlayController> ().currentLevel + 2;
		if (PlayerPrefs.GetInt ("UnlockedLevelsCount") < unlocked) {
			PlayerPrefs.SetInt ("UnlockedLevelsCount", unlocked);
		}
	}
	public void LevelDidFailedNonStatic ()
	{
		LevelFailedScreen.SetActive (true);
	}
}
