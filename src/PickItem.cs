/*
 * Lets the player pick up this object through the shared HandPickup button. Entering the trigger
 * binds the button to Pickup, which disables the collider, turns the player toward MoveTowards and
 * starts the pickup animation. 2.1 seconds later PickObject moves the first child into the level
 * Character's hand and advances the task. 4 seconds after that, stopAnimation restores the player
 * Animator and reveals any DropPoint.
 */
using UnityEngine;
using UnityEngine.UI; 
using EasyMobile;
public class PickItem : MonoBehaviour
{
	public GamePlayController gpController;
	public bool pick;
	public bool isheavyItem;
	public GameObject GlowEffect;
	public GameObject DropPoint;
	public GameObject MoveTowards;
	// Use this for initialization
	void Start ()
	{

		gpController = FindObjectOfType<GamePlayController> ();
		if (DropPoint != null) {
			// The drop point stays hidden until the item has been picked up.
			DropPoint.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{


	}
	// OnTrigger only the Tag Player can Pick Items.
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			pick = true;
			if (pick) {
					gpController.HandPickup.SetActive (true);
					// Every item shares this button, so the listeners are cleared and only the
					// item entered last responds.
					gpController.HandPickup.GetComponent<Button> ().onClick.RemoveAllListeners ();
					gpController.HandPickup.GetComponent<Button> ().onClick.AddListener (Pickup);
				}
			
		}
	}
	void OnTriggerExit (Collider other)
	{	
		if (other.gameObject.CompareTag ("Player")) {
			
			gpController.HandPickup.SetActive (false);
			pick = false;
		}
		
	}

	public void Pickup ()
	{
		// With this BoxCollider off, the trigger cannot offer the item again.
		this.GetComponent<BoxCollider>().enabled=false;
		this.GetComponent<bl_MiniMapItem> ().DestroyItem (true);
		gpController.HandPickup.SetActive (false);
		GlowEffect.SetActive (false);
		pick = false;



		gpController.ThirdPerson.GetComponent<Animator> ().enabled = false;
		Vector3 targetPostition = new Vector3 (MoveTowards.transform.position.x,
			                          gpController.ThirdPerson.transform.position.y, 
			                          MoveTowards.transform.position.z);
		gpController.ThirdPerson.transform.LookAt (targetPostition);
		gpController.Levels [gpController.currentLevel].Character.GetComponent<Animator> ().SetBool ("PickItem", true);
		Invoke ("PickObject", 2.1f);
	}
	public void PickObject ()
	{
		gpController.Sounds.PickItemSound.Play ();

		// Only the first child is carried; TakeItem later checks CharacterHand for a child to tell
		// whether the player holds something.
		GameObject pickedItem = this.gameObject.transform.GetChild (0).gameObject;
		pickedItem.transform.SetParent (gpController.Levels [gpController.currentLevel].CharacterHand.transform);
		pickedItem.transform.localPosition = new Vector3 (0, 0, 0);
		pickedItem.transform.localRotation = Quaternion.Euler (0, 0, 0);

		//Task Updation
		if (gpController.Levels [gpController.currentLevel].NoOfTasks > gpController.Levels [gpController.currentLevel].currentTask + 1) {
			// It advances only while another task remains, so currentTask stays below NoOfTasks.
			gpController.Levels [gpController.currentLevel].currentTask++;
		}

		gpController.ManageHelpTexts ();

		Invoke ("stopAnimation", 4f);
	}
	//After animation goes to Idle back.
	public void stopAnimation ()
	{
		// Re-enables the player Animator that Pickup disabled.
		gpController.ThirdPerson.GetComponent<Animator> ().enabled = true;
		gpController.Levels [gpController.currentLevel].Character.GetComponent<Animator> ().SetBool ("PickItem", false);
		if (DropPoint != null) {
			DropPoint.SetActive (true);
		}
	}
}
