/*
 * Works the menus from the main menu reached at launch: splash timing, banners and interstitials,
 * the theme colour, level and vehicle choice, purchases, upgrades and the rope sample scenes. Most
 * tests open the vehicle panel through ChooseLevel and call its button handlers directly, then
 * read results back through Saved, which loads the save file, so each check also shows that the
 * change was written. A fresh save starts with 1000 earnings, the figure the price checks below
 * subtract from.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashCreatesTheSaveKeepsTheScreenAwakeThenLoadsTheMainMenu()
    {
        // GameTest set the sleep timeout to 0 before launch, so NeverSleep here shows the splash
        // set it; the save file is created during launch too.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        SceneManager.LoadScene("Splash");
        Host.Run(1.5f);
        Assert.Equal("Splash", Scene);
        Host.Run(1);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuShowsTheBannerAndTakesTheThemeColour()
    {
        // The index is set before the load so the new main menu takes colour 2 when it starts.
        ChangeUIColor.instance.colorIndex = 2;
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        // bannerShown was cleared in GameTest's constructor, so true means this main menu asked
        // for it.
        Assert.True(AdsController.instance.bannerShown);
        Assert.All(MainMenu.instance.allUIElements, i => Assert.Equal(MainMenu.instance.uiColor[2], i.color));
    }

    [Fact]
    public void PlayOpensTheLevelSelectionWithAdsOnlyWhileNotPaid()
    {
        int ads = AdmobScript.instance.interstitialsShown;
        MainMenu.instance.PlayButtonClick();
        Assert.True(MainMenu.instance.levelSelectionPanel.activeSelf);
        Assert.True(AdmobScript.instance.bannerHidden);
        Assert.Equal(ads + 1, AdmobScript.instance.interstitialsShown);
        AdmobScript.instance.bannerHidden = false;
        // With INapp at 1 the same click neither hides the banner nor shows another interstitial.
        PlayerPrefs.SetInt("INapp", 1);
        MainMenu.instance.PlayButtonClick();
        Assert.False(AdmobScript.instance.bannerHidden);
        Assert.Equal(ads + 1, AdmobScript.instance.interstitialsShown);
    }

    [Fact]
    public void EscapeExitDialogQuitLinkAndClickSound()
    {
        MainMenu menu = MainMenu.instance;
        Input.held.Add(KeyCode.Escape);
        // Holding Escape for one frame is enough to open the exit dialog.
        Host.Frame();
        Assert.True(menu.exitDialog.activeSelf);
        menu.ExitDialogYesButton();
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        menu.Quit();
        Assert.True(Application.quitRequested);
        menu.LinkClick("https://example.com/more-games");
        Assert.Equal("https://example.com/more-games", Application.openedURL);
        menu.PlayClickSound();
        Assert.Same(menu.click, Camera.main.GetComponent<AudioSource>().playedOneShot);
    }

    [Fact]
    public void ColorThemeSurvivesSceneLoadsAndRecoloursOnlyTheMainMenu()
    {
        ChangeUIColor first = ChangeUIColor.instance;
        SceneManager.LoadScene("MainMenu");
        // The colour object outlives the scene load: the same instance, and no second copy from
        // the reloaded menu.
        Assert.Same(first, ChangeUIColor.instance);
        Assert.Single(Object.FindObjectsOfType<ChangeUIColor>());
        Image menuImage = MainMenu.instance.allUIElements[0];
        first.colorIndex = 1;
        first.ChnageUI();
        Assert.Equal(MainMenu.instance.uiColor[1], menuImage.color);
        Race();
        first.colorIndex = 2;
        first.ChnageUI();
        // menuImage belongs to the main menu that the race replaced, so it keeps colour 1 when the
        // theme changes during the race.
        Assert.Equal(MainMenu.instance.uiColor[1], menuImage.color);
    }

    [Fact]
    public void FinishingALevelUnlocksTheNextLevelButton()
    {
        MainMenu.instance.PlayButtonClick();
        Assert.Equal(new[] { true, false }, Scenes.levelSelection.levelButton.Take(2).Select(b => b.interactable));
        Race();
        Drive(10.5f);
        GameManager.instance.Home();
        MainMenu.instance.PlayButtonClick();
        // Finishing level 0 makes the second level button usable, where a fresh save left it off.
        Assert.True(Scenes.levelSelection.levelButton[1].interactable);
    }

    [Fact]
    public void TheLastLevelChosenIsTheOnePlayed()
    {
        ChangeSave(d => d.levels[1].islevelUnlocked = true);
        ChooseLevel(0);
        Assert.False(Scenes.levelSelection.gameObject.activeSelf);
        Assert.True(VehicleSelectionScript.instance.gameObject.activeSelf);
        Scenes.levelSelection.gameObject.SetActive(true);
        Scenes.levelSelection.SetLevelNumber(1);
        VehicleSelectionScript.instance.LevelSelectionSelectButton();
        Host.Frame();
        // The later choice, level 1, is the one raced: its start is at x = 50.
        Assert.Equal(50, Host.Player.transform.position.x);
    }

    [Fact]
    public void PlayLevelShowsLoadingThenThePanel()
    {
        MainMenu.instance.PlayButtonClick();
        Host.Frame();
        Scenes.levelSelection.PlayLevel();
        // Loading shows at once; 1.2 seconds later the vehicle panel has replaced it.
        Assert.True(Scenes.levelSelection.loading.activeSelf);
        Host.Run(1.2f);
        Assert.True(Scenes.levelSelection.vehicleSelectionPanel.activeSelf);
        Assert.False(Scenes.levelSelection.loading.activeSelf);
    }

    [Fact]
    public void VehiclePanelShowsEarningsOwnershipAndUpgrades()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        // A fresh save holds 1000 earnings and owns vehicle 0, with no upgrades bought.
        Assert.Equal("You have: 1000", panel.totalEarningText.text);
        Assert.Equal("You Owned This", panel.priceText.text);
        Assert.False(panel.buyButton.activeSelf);
        Assert.True(panel.selectAndPlayButton.activeSelf);
        Assert.Equal(new[] { "0/ 5", "0/ 5", "0/ 5" }, new[] { panel.engineUpdatetext.text, panel.speedbuttonText.text, panel.brakeButtonText.text });
        // Of the three selection images only the first is dimmed, to alpha 0.3.
        Assert.Equal(new[] { 0.3f, 1f, 1f }, panel.selectedImage.Select(i => i.color.a));
        VehicleSelectionScript.vehicleIndex = 1;
        panel.SetLock();
        // Vehicle 1 is not owned and costs 2000, so its buy button appears.
        Assert.Equal("2000", panel.priceText.text);
        Assert.True(panel.buyButton.activeSelf);
    }

    [Fact]
    public void BuyingAVehiclePaysUnlocksAndSaves()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        VehicleSelectionScript.vehicleIndex = 1;
        panel.data.totalEarning = 3000;
        panel.BuyButtonFunction();
        Assert.True(Saved.vehiclesData[1].isUnlocked);
        // 3000 minus the price of 2000 leaves 1000 in the save.
        Assert.Equal(1000, Saved.totalEarning);
        Assert.Equal("You Owned This", panel.priceText.text);
        Assert.False(panel.insufficientDialog.activeSelf);
    }

    [Fact]
    public void UnlockDialogYesUnlocksForThePrice()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        VehicleSelectionScript.vehicleIndex = 2;
        panel.UnlockDialogYesButton();
        Assert.True(Saved.vehiclesData[2].isUnlocked);
        // The 1000 earnings minus vehicle 2's price of 5000 give -4000 in the save.
        Assert.Equal(-4000, Saved.totalEarning);
    }

    [Fact]
    public void UpgradesAreSavedAndReachTheCarInTheNextRace()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        // 1500 pays for one step of all three upgrades, leaving 0, and raises torque 1500 to 1550,
        // top speed 120 to 125 and brake 2000 to 2050.
        panel.data.totalEarning = 1500;
        panel.EngineUpgradeButton();
        panel.SpeedUpgradeButton();
        panel.BrakeUpgradeButton();
        EngineValues saved = Saved.vehiclesData[0].engineValues;
        Assert.Equal((1550f, 125f, 2050f), (saved.engineTorque, saved.maxSpeed, saved.brakeTorque));
        Assert.Equal(0, Saved.totalEarning);
        Assert.Equal("1/ 5", panel.engineUpdatetext.text);
        panel.LevelSelectionSelectButton();
        Host.Frame();
        RCC_CarControllerV3 car = Host.Player;
        Assert.Equal((1550f, 125f, 2050f), (car.engineTorque, car.maxspeed, car.brakeTorque));
    }

    [Fact]
    public void LevelPartBuysALevelAndPlaysOnlyWithAnOwnedVehicle()
    {
        VehicleSelectionScript panel = ChooseLevel(1);
        panel.SetLevel();
        Assert.Equal("Please Play Previous Level or You can Buy this level", panel.levelMessageText.text);
        Assert.True(panel.levelSelectionBuyButton.activeSelf);
        panel.data.totalEarning = 6000;
        // 6000 minus 5000 for level 1 leaves 1000.
        panel.LevelSelectionBuyLevelButton();
        Assert.True(Saved.levels[1].islevelUnlocked);
        Assert.Equal(1000, Saved.totalEarning);
        Assert.Equal("Press Arrow Button to Play Level", panel.levelMessageText.text);
        Assert.True(panel.levelSelectionSelctButton.activeSelf);
        VehicleSelectionScript.vehicleIndex = 1;
        panel.LevelSelectionSelectButton();
        // Vehicle 1 is not owned, so the unlock-first dialog opens and the scene stays on the main
        // menu.
        Assert.True(panel.unlockFirstDialog.activeSelf);
        Assert.Equal("MainMenu", Scene);
        VehicleSelectionScript.vehicleIndex = 0;
        panel.LevelSelectionSelectButton();
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(1, VehicleSelectionScript.levelIndex);
    }

    [Fact]
    public void PanelButtonsSaveAndSwitchTabs()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        // A different value before each button shows that each of the three buttons wrote the
        // panel's data to the save.
        panel.data.totalEarning = 1;
        panel.Save();
        Assert.Equal(1, Saved.totalEarning);
        panel.data.totalEarning = 2;
        panel.SaveChanges();
        Assert.Equal(2, Saved.totalEarning);
        panel.data.totalEarning = 3;
        panel.UpdatePanelBackButton();
        Assert.Equal(3, Saved.totalEarning);
        panel.LevelSelectinButton();
        Assert.False(VehicleSelectionScript.isVehcileSelection);
        panel.VehicleSeltionButton();
        Assert.True(VehicleSelectionScript.isVehcileSelection);
    }

    [Fact]
    public void CoinPurchaseFailsUnpaidAndAddsCoinsWhenPaid()
    {
        VehicleSelectionScript panel = ChooseLevel(0);
        Scenes.inApp.PurchaseFuncctoin(1000);
        Scenes.store.Purchase();
        // While IAPButton.paid is false the purchase fails, shows its dialog and adds nothing.
        Assert.True(Scenes.inApp.purchaseFailedDialog.activeSelf);
        Assert.Equal(1000, Saved.totalEarning);
        IAPButton.paid = true;
        Scenes.store.Purchase();
        Assert.Equal(1, PlayerPrefs.GetInt("INapp"));
        // Paid, the same 1000-coin purchase sets INapp to 1 and raises earnings from 1000 to 2000,
        // on the panel as well.
        Assert.Equal(2000, Saved.totalEarning);
        Assert.Equal("You have: 2000", panel.totalEarningText.text);
    }

    [Fact]
    public void RopeScenesShowTheirHelpAndKeysLoadBuildScenes()
    {
        var output = new StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        // Console output is captured to read the rope scenes' help text; the finally block puts
        // the real writer back for later tests.
        System.Console.SetOut(output);
        try
        {
            SceneManager.LoadScene("RopeSimple");
            Host.Frame();
            Assert.Contains("Press 1-4 to select different sample scenes\nSimple persistent rope test", output.ToString());
            Input.down.Add(KeyCode.Alpha4);
            Host.Frame();
            Host.Frame();
            // Two frames after Alpha4 is pressed the RopeLamp scene is active and prints its own
            // help text.
            Assert.Equal("RopeLamp", Scene);
            Assert.Contains("Press 1-4 to select different sample scenes\nLamp rope physics test", output.ToString());
            Input.down.Add(KeyCode.Alpha2);
            Host.Frame();
            // Alpha2 loads the main menu.
            Assert.Equal("MainMenu", Scene);
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }
}
