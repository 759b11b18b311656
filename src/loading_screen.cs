/*
 * Loads a scene by name; the switch happens at the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading_screen : MonoBehaviour {

	public void start_loading(string scene_name)
	{
		SceneManager.LoadScene(scene_name);
	}
}
