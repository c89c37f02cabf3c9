/*
 * Drives the main menu. It shows the banner, tints every listed image with the colour chosen
 * through ChangeUIColor, and opens level selection, showing an interstitial unless "INapp" is set.
 * It also plays the click sound and shows the exit dialog on Escape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public List<Image> allUIElements;
	public GameObject loading;
	public Color[] uiColor;
	public GameObject levelSelectionPanel;
	public GameObject exitDialog;
	public AudioClip click;
	AudioSource audioSource;
	public static MainMenu instance;
	private void Awake()
	{
		instance = this;
		// PlayClickSound needs this AudioSource on the main camera.
		audioSource = Camera.main.GetComponent<AudioSource>();
		

	}
	private void Start()
	{
		AdsController.instance.ShowBannerTL();
		ChangeColor();
	}


	private void Update()
	{
		// GetKey is true on every frame the key is held; here it only keeps the dialog active.
		if (Input.GetKey(KeyCode.Escape))
		{
			exitDialog.SetActive(true);
		}
	}
	public void PlayButtonClick()
	{
		if (PlayerPrefs.GetInt("INapp") == 0)
		{
			AdmobScript.instance.HideBannerView();
			ShowAdMob();
		}
		levelSelectionPanel.SetActive(true);

	}
	IEnumerator WaitForLoad(GameObject toSetActiveTrue)
	{
		yield return new WaitForSeconds(1);

	}
	public void Quit()
	{
		Application.Quit();
	}
	public void LinkClick(string link)
	{
		Application.OpenURL(link);
	}
	public void PlayClickSound()
	{
		audioSource.PlayOneShot(click);

	}
	public void ChangeColor()
	{
		foreach (Image i in allUIElements)
		{
			// colorIndex must be within uiColor's length.
			i.color = uiColor[ChangeUIColor.instance.colorIndex];
		}

	}

	public void ShowAdMob()
	{
		AdmobScript.instance.ShowInterstital();
	}
	public void ExitDialogYesButton()
	{
		Application.Quit();
	}
}
