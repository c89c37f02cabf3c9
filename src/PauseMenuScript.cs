/*
 * Buttons for the pause panel and the exit dialog during gameplay. Pausing sets
 * GameManager.isPause, which stops its timers, and sets timeScale to 0. Resume and the exit-yes
 * button set timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject exitDialog;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseButton();
        }
    }

    public void Restart()
    {
        if(PlayerPrefs.GetInt("INapp")==0)
        {
            // When no purchase is recorded, play is resumed before the reload. GameManager.Start
            // also resets timeScale in the new scene.
            ResumeButton();
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
      
    }
    public void PauseButton()
    {
        GameManager.instance.isPause = true;
        if (PlayerPrefs.GetInt("INapp") == 0)
        {
            UnityAdsHelper.ShowAd();
        }
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void Home()
    {
        exitDialog.SetActive(true);
    }
    public void ReturnTOHome()
    {
        if (PlayerPrefs.GetInt("INapp") == 0)
        {
            UnityAdsHelper.ShowAd();
        }
        SceneManager.LoadScene("MainMenu");
    }
    public void ExitDialogYesButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
    public void ResumeButton()
    {
        Time.timeScale = 1;
        GameManager.instance.isPause = false;
        pausePanel.SetActive(false);
    }

    public void ExitDialogNoButton()
    {
        // Closing the dialog leaves time stopped. Only ResumeButton or ExitDialogYesButton start
        // it again.
        Time.timeScale = 0;
        exitDialog.SetActive(false);
    }

    public void NextBUtton()
    {
        // Advances the static level index, which GameManager.Initialize reads when GamePlay
        // reloads.
        VehicleSelectionScript.levelIndex += 1;
        SceneManager.LoadScene("GamePlay");
    }
}
