// The start: the game launched as Unity would launch it, and one session played as a player would, through the
// scripts' own public calls. It prints what the screen shows at each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Save folder: " + Application.persistentDataPath);
        Host.Start();
        Host.Run(3);
        Show("Splash over");
        MainMenu.instance.PlayButtonClick();
        Host.Frame();
        Show("Play");
        Scenes.levelSelection.SetLevelNumber(0);
        Host.Frame();
        VehicleSelectionScript panel = VehicleSelectionScript.instance;
        panel.LevelSelectinButton();
        panel.SetLevel();
        Show("Level 1 chosen");
        panel.EngineUpgradeButton();
        Show("Engine upgrade");
        Scenes.inApp.PurchaseFuncctoin(1000);
        Scenes.store.Purchase();
        Show("1000 coins bought (the store stand-in answers unpaid)");
        panel.LevelSelectionSelectButton();
        Host.Frame();
        Show("Race started");
        Host.Player.gasInput = 1;
        Host.Run(5);
        Show("Driving: coins and fuel picked up");
        Console.WriteLine("    Ghost car at " + Host.Ghost.transform.position);
        Host.Run(6);
        Show("Finish");
        GameManager.instance.Home();
        Host.Frame();
        MainMenu.instance.PlayButtonClick();
        Host.Frame();
        Show("Home, Play: level buttons " + string.Join(" ", Scenes.levelSelection.levelButton.Select(b => b.interactable ? "on" : "off")));
        SceneManager.LoadScene("RopeLamp");
        Host.Frame();
        Input.down.Add(KeyCode.Alpha2);
        Host.Frame();
        Show("Rope sample scene, key 2");
    }

    /// <summary>The scene, the open panels and dialogs, and the texts shown.</summary>
    static void Show(string step)
    {
        var open = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("Panel") || g.name.EndsWith("Dialog"));
        Console.WriteLine($"--- {step} [{SceneManager.GetActiveScene().name}] open: {string.Join(", ", open.Select(g => g.name))}");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            Console.WriteLine($"    {t.name}: {t.text}");
    }
}
