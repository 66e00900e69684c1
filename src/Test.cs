/*
 * Turns this object once, at start, to face cubee.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public GameObject cubee;
	// Use this for initialization
	void Start ()
	{
		transform.LookAt (cubee.transform);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
