/*
 * Applies the stored SoundOFF setting to the global listener volume. It then adds three
 * AudioSources to this object with the pick, door-close and door-open clips, which OpenDoor and
 * PickItem play through GamePlayController.Sounds.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("SoundOFF") == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		CreateAudioSource ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//Sounds For Interactions
	[HideInInspector]
	public AudioSource PickItemSound;
	[HideInInspector]
	public AudioSource DoorCloseSound;
	[HideInInspector]
	public AudioSource DoorOpenSound;
	public AudioClip PickItemClip;
	public AudioClip DoorCloseClip;
	public AudioClip DoorOpenClip;

	/// <summary>
	/// These sources exist only after Start runs, so the fields above are null until then.
	/// </summary>
	public void CreateAudioSource ()
	{
		PickItemSound = this.gameObject.AddComponent<AudioSource>();
		PickItemSound.clip = PickItemClip;

		DoorCloseSound = this.gameObject.AddComponent<AudioSource>();
		DoorCloseSound.clip = DoorCloseClip;

		DoorOpenSound = this.gameObject.AddComponent<AudioSource>();
		DoorOpenSound.clip = DoorOpenClip;
	}
}
