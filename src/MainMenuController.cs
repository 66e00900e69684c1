/*
 * Runs the main menu: it sets the sound toggles from the stored SoundOFF flag, applies volume
 * changes at once, opens and closes the settings panel, and loads the gameplay scene behind a
 * half-second blackout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenuController : MonoBehaviour
{
	/// <summary>
	/// Show Level select Panel
	/// </summary>
	public GameObject LevelSelectionPanel;
	public GameObject SettingsPanel;
	public GameObject BlackOut;
	public Toggle soundOn;
	public Toggle SoundOff;
	// Use this for initialization

	void Awake ()
	{
		// The first wake stores 1000000000 coins; later wakes keep the stored total, which
		// GamePlayController displays.
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 1000000000));
		PlayerPrefs.SetInt ("TotalLevels", MASHGameplaySettings.TotalLevels);

	}

	void Start ()
	{
		LevelSelectionPanel.SetActive (false);
		// SoundOFF 0 means sound on; SoundController applies the same rule when gameplay starts.
		if (PlayerPrefs.GetInt ("SoundOFF") == 0) {
			soundOn.isOn = true;
		} else {
			SoundOff.isOn = true;
		}
	}	
	// Update is called once per frame
	void Update ()
	{
	}
	public void PlayBtnClick ()
	{
		BlackOut.SetActive (true);
		// Loads Gameplay directly, so the level played is whichever SelectedLevel was stored last.
		MASHApplication.LoadLevel ("Gameplay");
		Invoke ("BlackOutController", 0.5f);
	}
	public void BlackOutController ()
	{
		BlackOut.SetActive (false);
	}
	public void BackBtnClick ()
	{
		BlackOut.SetActive (true);
		LevelSelectionPanel.SetActive (false);
		Invoke ("BlackOutController", 0.5f);

	}


	public void SoundOnBtn ()
	{
		// Stores the choice and applies it right away through the global listener volume.
		PlayerPrefs.SetInt ("SoundOFF", 0);
		AudioListener.volume = 1;
	}
	public void SoundOFFBtn ()
	{
		PlayerPrefs.SetInt ("SoundOFF", 1);
		AudioListener.volume = 0;
	}
	public void SettingsBtn ()
	{
		SettingsPanel.SetActive (true);
	
	}
	public void CloseSettings ()
	{
		SettingsPanel.SetActive (false);
	}
}
