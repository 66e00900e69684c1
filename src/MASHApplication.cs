/*
 * Loads scenes by name for the menus and the gameplay screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MASHApplication
{
	public static void LoadLevel (string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}
}
