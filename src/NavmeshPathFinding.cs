/*
 * Holds empty Start, Update and PathFinding bodies, so attaching it or calling PathFinding changes
 * nothing.
 */
using UnityEngine;

public class NavmeshPathFinding : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void PathFinding ()
	{
	}
}
