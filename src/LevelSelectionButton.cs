/*
 * A level button in the level selection: SelectionSceneButtons unlocks it, making it pressable
 * and hiding its lock image, or locks it, which does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionButton : MonoBehaviour
{
	public GameObject LockImage;

	public void UnlockButton ()
	{
		GetComponent<Button> ().interactable = true;
		LockImage.SetActive (false);
	}

	public void LockButton ()
	{
		GetComponent<Button> ().interactable = false;
		LockImage.SetActive (true);
	}
}
