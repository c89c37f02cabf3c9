/*
 * Keeps one ChangeUIColor alive across scene loads to hold the chosen colour index, and repaints
 * the main menu when that scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChangeUIColor : MonoBehaviour
{
	public static ChangeUIColor instance;
	public int colorIndex;
	void Awake() {

		if(instance== null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}else
		if (instance != this)
		{
			Destroy(gameObject);
		}
	}
	public void ChnageUI()
	{
		if (SceneManager.GetActiveScene().name == "MainMenu")
		{
			MainMenu.instance.ChangeColor();
		}
		
	}
}
