/*
 * Creates the save data, stops the screen from sleeping, and after levelTime seconds loads the
 * scene named levelName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

	public string levelName;

	public float levelTime;

	// Use this for initialization
	void Start ()
	{
        DataManager.instance.CreateSave();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Invoke looks the method up by name, so renaming LoadLevel breaks this call.
        Invoke ("LoadLevel", levelTime);
	}		
	void LoadLevel () {
		SceneManager.LoadScene (levelName);
	}	
}
