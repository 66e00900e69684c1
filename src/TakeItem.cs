/*
 * Lets a character receive the item the player carries. Entering the trigger turns the character
 * toward the player, shows a help or thanks line, and 0.8 seconds later checks the player's hand.
 * If the hand holds something, a chain of Invoke calls hands it over, shows the thanks text, plays
 * confetti and completes the level about 6.8 seconds after entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeItem : MonoBehaviour
{
	/// <summary>
	/// Start does not look this up, so it must be assigned in the inspector.
	/// </summary>
	public GamePlayController gpController;
	public GameObject HandGrabPoint;
	public GameObject DialogBox;
	public Text Dialog;
	public bool isItemRecieved;
	public string ThanksText;
	public string HelpText;
	public GameObject Confetti;

	// Use this for initialization
	void Start ()
	{
		if (Confetti) {
			Confetti.SetActive (false);
	
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			transform.LookAt (gpController.ThirdPerson.transform);
			DialogBox.SetActive (true);
			if (isItemRecieved) {
				Dialog.text = ThanksText;
			} else {
				Dialog.text = HelpText;
			}
			// This runs on every entry, so coming back with an empty hand does nothing.
			Invoke ("GiveItem", 0.8f);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			DialogBox.SetActive (false);
		}
	}

	public void GiveItem ()
	{
		
		// A child under CharacterHand means PickItem placed an item there.
		if (gpController.Levels [gpController.currentLevel].CharacterHand.transform.childCount > 0) {
			gpController.ThirdPerson.GetComponent<Animator> ().enabled = false;
			// The player's Animator is turned off and its Rigidbody made kinematic while the
			// handover plays.
			gpController.ThirdPerson.GetComponent<Rigidbody> ().isKinematic = true;
			gpController.ThirdPerson.transform.LookAt (this.gameObject.transform);
			gpController.Levels [gpController.currentLevel].Character.GetComponent<Animator> ().SetBool ("GiveItem", true);
			this.GetComponent<Animator> ().SetBool ("TakeItem", true);
			isItemRecieved = true;
			Invoke ("GrabItem", 0.5f);
		}

	}
	public void GrabItem ()
	{
		// Takes the first held item and attaches it at zero offset to this character's grab point.
		GameObject pickedItem = gpController.Levels [gpController.currentLevel].CharacterHand.transform.GetChild (0).gameObject;
		pickedItem.transform.SetParent (HandGrabPoint.transform);
		pickedItem.transform.localPosition = new Vector3 (0, 0, 0);
		pickedItem.transform.localRotation = Quaternion.Euler (0, 0, 0);
		Invoke ("Talking", 2.5f);
	}
	public void Talking ()
	{
		DialogBox.SetActive (true);
		Dialog.text = ThanksText;
		Invoke ("ConfettiParticles", 1.5f);
	}

	public void ConfettiParticles ()
	{
		if (Confetti) {
			Confetti.SetActive (true);
	
		}
		Invoke ("LevelComplete", 1.5f);
	}
	//Level Complete
	public void LevelComplete ()
	{
		gpController.LevelComplete ();
	}
}
