/*
 * Stand-in for the Unity engine's UI module (UnityEngine.UI and UnityEngine.Events): only the
 * members that the game's scripts call.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void RemoveAllListeners () { listeners.Clear (); }
		public void Invoke () { foreach (UnityAction l in listeners.ToArray ()) l (); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}
