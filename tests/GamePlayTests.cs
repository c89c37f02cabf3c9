/*
 * Plays races from a fresh launch and checks the game's scripts through their public fields: the
 * start of a run, fuel, distance and clock, pickups, the ways a run ends, saved results and the
 * ghost replay, handling in the air, the pause menu, ads and the camera. Each test reaches the
 * GamePlay scene with Race, then moves simulated time on with Drive, Host.Run or Host.Frame before
 * asserting. Ad counters and Time.timeScale are shared static state, so counts are taken before an
 * action and compared after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Through GameTest's constructor each test starts from a new save folder, cleared prefs, time
/// scale 1 and the main menu after the splash.
/// </summary>
public class GamePlayTests : GameTest
{
    [Fact]
    public void RaceStartsWithTheChosenVehicleLevelAndEnvironment()
    {
        // Level 3 is unlocked in the saved data before it is chosen, so the choice leads into the
        // race rather than the buy-level message.
        ChangeSave(d => d.levels[3].islevelUnlocked = true);
        ChangeUIColor.instance.colorIndex = 2;
        // Half speed beforehand, so the check after Race shows that starting a race puts the time
        // scale back to 1.
        Time.timeScale = 0.5f;
        GameManager game = Race(3);
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.charcter.activeSelf && game.charcter3.activeSelf);
        Assert.Equal(game.uiColor[2], game.colorChangeImages[0].color);
        Assert.Equal(new[] { false, true, false }, game.envoienmentSetting.envoirnments.Select(e => e.activeSelf));
        RCC_CarControllerV3 car = Host.Player;
        // Level 3 starts the car at x = 150 and the ghost three units further at 153; level 1
        // starts at 50 in the pause-menu test.
        Assert.Equal(150, car.transform.position.x);
        // Base values of an unupgraded vehicle: torque 1500, brake 2000, top speed 120, which one
        // upgrade step in MenuTests raises to 1550, 2050 and 125.
        Assert.Equal((800f, 7000f, 1500f, 2000f, 120f), (car.minEngineRPM, car.maxEngineRPM, car.engineTorque, car.brakeTorque, car.maxspeed));
        Assert.Equal(153, Host.Ghost.transform.position.x);
        Assert.Same(car.transform.GetChild(0), Camera.main.GetComponent<SmoothFollowCSharp>().target);
        Assert.True(game.levelInfo[3].levelPath.activeInHierarchy);
        Assert.True(game.isGameStarted);
    }

    [Fact]
    public void FuelDistanceAndTimeMoveWhileDriving()
    {
        GameManager game = Race();
        Drive(2);
        Assert.InRange(game.fuelSlider.value, 37.7f, 38.1f);
        Color fill = game.fuelSlider.transform.GetChild(1).GetChild(0).GetComponent<Image>().color;
        // The fill is reached as the slider's child 1, then that child's child 0; its colour must
        // hold both green and red, with green above red.
        Assert.True(fill.g > fill.r && fill.r > 0);
        Assert.Matches("^(19|20)m$", game.distanceText.text);
        Assert.Matches(@"^Time :00 : 02 : \d{3}$", game.timeText.text);
    }

    [Fact]
    public void AnEmptyTankEndsTheRun()
    {
        GameManager game = Race();
        // No gas is held, so the fuel runs out from time alone; 41 seconds is enough to empty the
        // tank and end the run.
        Host.Run(41);
        Assert.True(game.gameOver.activeSelf);
        Assert.False(game.carControls.activeSelf);
        Assert.Equal("Out of Fuel", game.gameOverObjects.gameOverCondtinText.text);
    }

    [Fact]
    public void PickupsAddCoinsAndRefuel()
    {
        GameManager game = Race();
        // 4.5 seconds of driving passes the coins100 pickup: its +100 popup is placed at z = 40
        // and the pickup object is switched off.
        Drive(4.5f);
        Assert.Equal("130", game.coinsCounter.text);
        Assert.Equal("+100", game.coinsDisplayPrefab.transform.GetComponentsInChildren<Text>()[0].text);
        Assert.Equal(40, game.coinsDisplayPrefab.transform.position.z);
        Assert.False(Find("coins100").activeSelf);
        // One more second reaches fuel, which lifts the slider back to 39.1–40 although five and a
        // half seconds have passed.
        Drive(1);
        Assert.InRange(game.fuelSlider.value, 39.1f, 40);
    }

    [Fact]
    public void FallingDownEndsTheRunWithTheCameraFollowing()
    {
        GameManager game = Race();
        FallDown();
        Assert.Equal("You Fell Down", game.gameOverObjects.gameOverCondtinText.text);
        Assert.True(Camera.main.GetComponent<SmoothFollowCSharp>().target);
    }

    [Fact]
    public void FinishCompletesTheLevelAndUnlocksTheNext()
    {
        GameManager game = Race();
        // The count is read after Race, whose Play click already shows an interstitial, so the
        // difference counts only the finish.
        int ads = AdmobScript.instance.interstitialsShown;
        Drive(10.5f);
        Assert.Equal("Level Completed", game.gameOverObjects.gameOverCondtinText.text);
        Assert.Equal(ads + 1, AdmobScript.instance.interstitialsShown);
        Assert.True(game.nextButton.activeSelf);
        Assert.True(Saved.levels[1].islevelUnlocked);
        Assert.True(Saved.levels[0].isLevelCompleted);
        Host.Run(5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void AWreckBlowsTheCarApartAndStopsTime()
    {
        GameManager game = Race();
        GameObject car = Host.Player.gameObject;
        Crash();
        // The controller is gone; in the stub a destroyed component leaves the object's list at
        // once, so GetComponent returns null.
        Assert.Null(car.GetComponent<RCC_CarControllerV3>());
        Assert.All(car.transform.GetComponentsInChildren<WheelCollider>(), w => Assert.False(w.gameObject.activeSelf || w.GetComponent<RCC_WheelCollider>() != null));
        Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Count(r => r.CompareTag("DeAttach") && r.transform.parent == null));
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "Explosion(Clone)");
        Assert.Equal("Vehicle Destroyed", game.gameOverObjects.gameOverCondtinText.text);
        Assert.False(game.charcter.activeSelf);
        Host.Run(2.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ResultsShowCoinsTimeAndTheRankedRows()
    {
        GameManager game = Race();
        // The finish arrives before the 10.5 seconds of gas run out, so the time reads 00 : 09.
        Drive(10.5f);
        GameOver results = game.gameOverObjects;
        Assert.Equal("coins:130", results.levelCoinsText.text);
        Assert.Equal("00 : 09", results.levelTimeText.text);
        // 1000 earnings from a fresh save plus the 130 coins of this run.
        Assert.Equal(1130, Saved.totalEarning);
        Assert.Equal(4, Saved.levels[0].levelMission.Count);
        Assert.Equal(new[] { "4", "3", "2", "1" }, results.positionNo.Select(t => t.text));
        Assert.Equal(new[] { "40m", "70m", "01 : 00", "00 : 09 " }, results.positionText.Select(t => t.text));
        Assert.Equal(3, results.namesText.Select(t => t.text).Distinct().Count());
    }

    [Fact]
    public void SaveInputStoresTheRunAndHomeGoesToTheMenu()
    {
        GameManager game = Race();
        // missionIndex picks the mission slot that SaveInput writes, read back below as
        // levelMission[1].
        game.missionIndex = 1;
        Drive(2);
        game.SaveInput();
        LevelsMissionScript mission = Saved.levels[0].levelMission[1];
        Assert.Equal(game.distanceText.text, mission.missionName);
        Assert.InRange(mission.missionTime, 2, 2.3f);
        Assert.Contains(1f, mission.inputs.gasInput);
        int ads = UnityAdsHelper.shown;
        game.Home();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(ads + 1, UnityAdsHelper.shown);
    }

    [Fact]
    public void TheGhostReplaysTheRecordedRun()
    {
        Race();
        Drive(3);
        FallDown();
        GameManager.instance.Home();
        GameManager game = Race();
        Host.Run(1);
        // The run that fell down was saved in mission slot 3, and the next race loads that slot's
        // gas inputs for the ghost.
        Assert.Equal(Saved.levels[0].levelMission[3].inputs.gasInput, game.inputData.gasInput);
        Assert.Equal(1, Host.Ghost.gasInput);
        Assert.InRange(Host.Ghost.transform.position.z, 8, 11);
        float best = Saved.levels[0].maxDistance;
        Drive(4.5f);
        Crash();
        // A wrecked run leaves the saved best distance as it was, though it drove longer than the
        // first run.
        Assert.Equal(best, Saved.levels[0].maxDistance);
    }

    [Fact]
    public void GasAndBrakeTiltTheCarOnlyInTheAirAndRunTheExhaust()
    {
        Race();
        RCC_CarControllerV3 car = Host.Player;
        Rigidbody body = car.GetComponent<Rigidbody>();
        ParticleSystem exhaust = car.GetComponentsInChildren<ParticleSystem>()[0];
        car.gasInput = 1;
        Host.Frame();
        Assert.Equal(0, body.angularVelocity.z);
        Assert.True(exhaust.isPlaying);
        // Marking every wheel ungrounded puts the car in the air, where gas turns it with positive
        // z spin and, below, brake with negative.
        foreach (RCC_WheelCollider wheel in car.GetComponentsInChildren<RCC_WheelCollider>()) wheel.isGrounded = false;
        Host.Frame();
        Assert.True(body.angularVelocity.z > 0);
        car.gasInput = 0;
        car.brakeInput = 1;
        Host.Run(0.5f);
        Assert.True(body.angularVelocity.z < 0);
        car.brakeInput = 0;
        Host.Frame();
        Assert.False(exhaust.isPlaying);
    }

    [Fact]
    public void PauseResumeAndRestart()
    {
        GameManager game = Race();
        PauseMenuScript pause = Scenes.pauseMenu;
        int ads = UnityAdsHelper.shown;
        pause.PauseButton();
        Assert.Equal((0f, true, true), (Time.timeScale, game.isPause, pause.pausePanel.activeSelf));
        Assert.Equal(ads + 1, UnityAdsHelper.shown);
        pause.ResumeButton();
        Assert.Equal((1f, false, false), (Time.timeScale, game.isPause, pause.pausePanel.activeSelf));
        Input.held.Add(KeyCode.Escape);
        Input.down.Add(KeyCode.Escape);
        Host.Run(0.3f);
        Assert.True(game.isPause);
        Assert.Equal(ads + 2, UnityAdsHelper.shown);
        Input.held.Clear();
        pause.Restart();
        Host.Frame();
        Assert.Equal("GamePlay", Scene);
        // Restart loads GamePlay again, so a new GameManager replaces the old one and time runs at
        // 1.
        Assert.NotSame(game, GameManager.instance);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void APaidPlayerRacesWithoutAds()
    {
        // INapp set to 1 marks a paid player; pausing, finishing, crashing and going home then
        // show no ads of either kind.
        PlayerPrefs.SetInt("INapp", 1);
        int ads = UnityAdsHelper.shown, interstitials = AdmobScript.instance.interstitialsShown;
        GameManager game = Race();
        Scenes.pauseMenu.PauseButton();
        Scenes.pauseMenu.ResumeButton();
        Drive(10);
        game.Home();
        game = Race();
        Crash();
        game.Home();
        Assert.Equal((ads, interstitials), (UnityAdsHelper.shown, AdmobScript.instance.interstitialsShown));
    }

    [Fact]
    public void PauseHomeDialogNextLevelAndReturnHome()
    {
        Race();
        PauseMenuScript pause = Scenes.pauseMenu;
        pause.PauseButton();
        pause.Home();
        Assert.True(pause.exitDialog.activeSelf);
        pause.ExitDialogNoButton();
        Assert.False(pause.exitDialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
        pause.NextBUtton();
        Host.Frame();
        // NextBUtton moves on to level 1, whose start is x = 50.
        Assert.Equal(50, Host.Player.transform.position.x);
        Scenes.pauseMenu.ReturnTOHome();
        Assert.Equal("MainMenu", Scene);
        Race();
        Scenes.pauseMenu.PauseButton();
        Scenes.pauseMenu.ExitDialogYesButton();
        Assert.Equal(("MainMenu", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void CameraFollowsFromBehindAndAboveAndRotates()
    {
        Race();
        Host.Run(1);
        Camera camera = Camera.main;
        Transform target = Host.Player.transform.GetChild(0);
        Assert.True(camera.transform.position.z < target.position.z - 5 && camera.transform.position.y > target.position.y + 1);
        SmoothFollowCSharp follow = camera.GetComponent<SmoothFollowCSharp>();
        follow.RotateCamera(true);
        // Rotating turns the target to 300 degrees of yaw and narrows the view below 60; rotating
        // back sets 329 degrees and a field of view of 60.
        Assert.Equal(300, target.eulerAngles.y, 0.01f);
        Assert.True(camera.fieldOfView < 60);
        follow.RotateCamera(false);
        Assert.Equal(329, target.eulerAngles.y, 0.01f);
        Assert.Equal(60, camera.fieldOfView);
    }

    [Fact]
    public void SlabFallsExplosionDiesAndCoinDisplayHides()
    {
        GameManager game = Race();
        Drive(5.8f);
        Rigidbody slab = GameObject.FindGameObjectsWithTag("Slab")[0].GetComponent<Rigidbody>();
        // After 5.8 seconds of driving the slab is still kinematic; 1.1 seconds later it is
        // released to fall.
        Assert.True(slab.isKinematic);
        Host.Run(1.1f);
        Assert.False(slab.isKinematic);
        game.coinsDisplayPrefab.GetComponent<DisableGameObject>().Disable();
        Assert.False(game.coinsDisplayPrefab.activeSelf);
        Crash();
        Host.Run(1.7f);
        // The explosion from the crash is gone 1.7 seconds later.
        Assert.Null(Find("Explosion(Clone)"));
    }
}
