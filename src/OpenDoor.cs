/*
 * Swings a door about its local Y axis and lets the player toggle it from a shared on-screen
 * button. Entering the trigger rebinds that button to DoorOpen, which turns the player toward
 * MoveTowards and plays the door animation on the level Character. 3.8 seconds later
 * DoorOpenBtnClick flips doorOpenboolValue, and Update eases the door toward the matching angle
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
public class OpenDoor : MonoBehaviour
{
	public float DoorCloseAngle;
	public float smooth = 2.0f;
	public float DoorOpenAngle = 90.0f;
	public bool open;
	public bool enter;
	public GameObject MoveTowards;
	/// <summary>
	/// Holds the door state: 0 means closed and any other value means open; Update copies it into
	/// open each frame.
	/// </summary>
	public int doorOpenboolValue;
	public GamePlayController gpController;
	// Use this for initialization
	void Start ()
	{
		gpController = FindObjectOfType<GamePlayController> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (doorOpenboolValue == 0) {
			open = false;
			
		
		} else {
			open = true;
		
		
		}

		if (open) {
			// Slerp by deltaTime times smooth covers a fraction of the remaining angle each frame,
			// so with smooth 2 at 60 fps the door turns about 3.3% of the gap per frame and slows
			// as it nears the target.
			Quaternion target = Quaternion.Euler (0, DoorOpenAngle, 0);
			// Dampen towards the target rotation
			transform.localRotation = Quaternion.Slerp (transform.localRotation, target, Time.deltaTime * smooth);

		}
		if (!open) {

			Quaternion target = Quaternion.Euler (0, DoorCloseAngle, 0);
			//	Dampen towards the target rotation
			transform.localRotation = Quaternion.Slerp (transform.localRotation, target, Time.deltaTime * smooth);

		}

	}
	public void DoorOpen ()
	{
		gpController.ThirdPerson.GetComponent<Animator> ().enabled = false;
		// The target keeps the player's own height, so LookAt only turns the player about the
		// vertical axis.
		Vector3 targetPostition = new Vector3 (MoveTowards.transform.position.x,
			                          gpController.ThirdPerson.transform.position.y, 
			                          MoveTowards.transform.position.z);
		gpController.ThirdPerson.transform.LookAt (targetPostition);
		gpController.Levels [gpController.currentLevel].Character.GetComponent<Animator> ().SetBool ("OpenDoor", true);
		// The delay runs by name in scaled time, and the toggle waits for the door animation to
		// play; a second press restarts the wait, so the door flips once.
		CancelInvoke ("DoorOpenBtnClick");
		Invoke ("DoorOpenBtnClick", 3.8f);

	}

	public void DoorOpenBtnClick ()
	{
		if (open) {
			Debug.Log ("Checking for open values ..." + open);
			// An open door is set to close and a closed one to open; Update then performs the
			// swing.
			doorOpenboolValue = 0;
			gpController.Sounds.DoorCloseSound.Play ();
		} else if (!open) {
			Debug.Log ("Checking for open values inside false check ..." + open);
			doorOpenboolValue = 1; 
			gpController.Sounds.DoorOpenSound.Play ();
			
		}
		gpController.doorOpenBtn.SetActive (false);
		gpController.ThirdPerson.GetComponent<Animator> ().enabled = true;
		gpController.Levels [gpController.currentLevel].Character.GetComponent<Animator> ().SetBool ("OpenDoor", false);

	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
		
			if (open) {
				gpController.doorBtnText.text = "Click to close the door";
				gpController.doorOpenBtn.transform.GetChild (0).GetComponent<Image> ().sprite = gpController.DoorClose;
			} else {

				gpController.doorBtnText.text = "Click to open the door";
				gpController.doorOpenBtn.transform.GetChild (0).GetComponent<Image> ().sprite = gpController.DoorOpen;
			}
			gpController.doorOpenBtn.SetActive (true);
			// Every door shares this button, so the old listeners are removed first; otherwise one
			// press would toggle each door the player had approached.
			gpController.doorOpenBtn.GetComponent<Button> ().onClick.RemoveAllListeners ();
			gpController.doorOpenBtn.GetComponent<Button> ().onClick.AddListener (DoorOpen);
		}
		
	}

	void OnTriggerExit (Collider other)
	{

		if (other.gameObject.tag == "Player") {
			// Leaving the trigger hides the shared button.
			gpController.doorOpenBtn.SetActive (false);
			enter = false;
			
			
		}
	
	}
}
