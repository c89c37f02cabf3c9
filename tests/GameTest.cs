using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static state (instances, prefs, the time scale): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the game from a fresh save folder and waits out the splash.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Input.held.Clear();
        Screen.sleepTimeout = 0;
        IAPButton.paid = false;
        AdmobScript.instance.bannerHidden = false;
        AdsController.instance.bannerShown = false;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Launch();
    }

    /// <summary>Whatever ran before ends, and the game starts at its first scene.</summary>
    protected static void Launch()
    {
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>(true)) Object.Destroy(g);
        Host.Start();
        Host.Run(2.5f);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static PlayerData Saved => DataManager.instance.Load();
    protected static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name);

    protected static void ChangeSave(Action<PlayerData> change)
    {
        PlayerData data = Saved;
        change(data);
        DataManager.instance.Save(data);
    }

    /// <summary>Play, then the level's button: the vehicle selection panel opens for that level.</summary>
    protected static VehicleSelectionScript ChooseLevel(int level)
    {
        MainMenu.instance.PlayButtonClick();
        Host.Frame();
        Scenes.levelSelection.SetLevelNumber(level);
        Host.Frame();
        return VehicleSelectionScript.instance;
    }

    protected static GameManager Race(int level = 0)
    {
        ChooseLevel(level).LevelSelectionSelectButton();
        Host.Frame();
        return GameManager.instance;
    }

    protected static void Drive(float seconds)
    {
        RCC_CarControllerV3 car = Host.Player;
        car.gasInput = 1;
        Host.Run(seconds);
        car.gasInput = 0;
    }

    protected static void FallDown()
    {
        Host.Player.transform.position = GameObject.FindGameObjectsWithTag("FellDown")[0].transform.position;
        Host.Frame();
    }

    /// <summary>The car's "Destroy" collider hits something at two points, as physics would report it.</summary>
    protected static void Crash()
    {
        GameObject car = Host.Player.gameObject;
        Collider roof = car.transform.GetComponentsInChildren<Collider>().First(c => c.name == "Destroy");
        ContactPoint contact = new ContactPoint { point = roof.transform.position, thisCollider = roof };
        car.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact, contact } });
    }
}
