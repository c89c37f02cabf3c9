/*
 * Exercises the rules for buying, upgrading, finishing levels, leaderboard slots, refuelling, the
 * ghost and saving, all through the GameTest helpers. Tests press buttons by calling the panel's
 * handlers directly and advance the race with Drive, Run and Frame. ChangeSave sets up the stored
 * data before a test, and Saved reads the stored result back.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void ShortFundsOpenTheInsufficientDialogAndChangeNothing()
    {
        VehicleSelectionScript panel = ChooseLevel(1);
        // The dialog is closed before each press, so every assertion proves that this press alone
        // opened it.
        void Refused(Action press)
        {
            panel.insufficientDialog.SetActive(false);
            press();
            Assert.True(panel.insufficientDialog.activeSelf);
        }
        Refused(panel.BuyButtonFunction);
        VehicleSelectionScript.vehicleIndex = 1;
        Refused(panel.BuyButtonFunction);
        Refused(panel.LevelSelectionBuyLevelButton);
        // Only the in-memory copy drops to 400, so the upgrades are refused while the saved total
        // checked below still reads 1000.
        panel.data.totalEarning = 400;
        Refused(panel.EngineUpgradeButton);
        Refused(panel.SpeedUpgradeButton);
        Refused(panel.BrakeUpgradeButton);
        PlayerData saved = Saved;
        Assert.Equal(1000, saved.totalEarning);
        Assert.False(saved.vehiclesData[1].isUnlocked || saved.levels[1].islevelUnlocked);
        Assert.Equal(0, saved.vehiclesData[1].engineUpgradeCount);
    }

    [Fact]
    public void UpgradeCostFollowsTheCountAndStopsAtFive()
    {
        ChangeSave(d =>
        {
            d.totalEarning = 10000;
            d.vehiclesData[0].engineUpgradeCount = 2;
            d.vehiclesData[0].brakeUpgradeCount = 5;
        });
        VehicleSelectionScript panel = ChooseLevel(0);
        Assert.Equal("Fully Upgraded", panel.brakeButtonText.text);
        // At count 2 this upgrade costs 1500, so 10000 becomes 8500 and the counter reads 3/ 5.
        panel.EngineUpgradeButton();
        Assert.Equal(8500, Saved.totalEarning);
        Assert.Equal(1650, Saved.vehiclesData[0].engineValues.engineTorque);
        Assert.Equal("3/ 5", panel.engineUpdatetext.text);
        // The brake count is already 5, so this press must neither charge anything nor open the
        // dialog.
        panel.BrakeUpgradeButton();
        Assert.Equal(8500, Saved.totalEarning);
        Assert.Equal(2000, Saved.vehiclesData[0].engineValues.brakeTorque);
        Assert.False(panel.insufficientDialog.activeSelf);
    }

    [Fact]
    public void FinishingTheLastLevelUnlocksNothingMore()
    {
        ChangeSave(d => d.levels[6].islevelUnlocked = true);
        GameManager game = Race(6);
        Drive(10.5f);
        Assert.Equal("Level Completed", game.gameOverObjects.gameOverCondtinText.text);
        Assert.True(Saved.levels[6].isLevelCompleted);
        // Level index 6 is the last one, so finishing it leaves seven levels and appends none.
        Assert.Equal(7, Saved.levels.Count);
    }

    [Fact]
    public void ThePlayersSlotIsKeptForShorterRunsAndReplacedByBetterOnes()
    {
        GameManager game = Race();
        FallDown();
        Assert.Equal("53m", game.gameOverObjects.positionText[3].text);
        Assert.Equal("3", game.gameOverObjects.positionNo[3].text);
        game.Home();
        Race();
        // This short drive ends below 53m, so the stored slot keeps its earlier 53.
        Drive(1);
        Crash();
        Assert.Equal(53, (int)Saved.levels[0].levelMission[3].distance);
        GameManager.instance.Home();
        game = Race();
        // The longer run stores 96 in the player's slot, and that slot now ranks first.
        Drive(10.5f);
        Assert.Equal(96, (int)Saved.levels[0].levelMission[3].distance);
        Assert.Equal("1", game.gameOverObjects.positionNo[3].text);
    }

    [Fact]
    public void RefuellingAfterAnEmptyTankResumesTheRace()
    {
        GameManager game = Race();
        Host.Run(41);
        Assert.True(game.isGameOver);
        // Placing the player at z 50 for one frame resumes play, and the slider range leaves room
        // for about one frame of fuel use from 40.
        Host.Player.transform.position = new Vector3(0, 0, 50);
        Host.Frame();
        Assert.False(game.isGameOver || game.gameOver.activeSelf);
        Assert.True(game.carControls.activeSelf);
        Assert.InRange(game.fuelSlider.value, 39.8f, 40);
    }

    [Fact]
    public void TheGhostPicksNothingUp()
    {
        GameManager game = Race();
        Host.Ghost.gasInput = 1;
        Host.Run(11);
        Assert.True(Host.Ghost.transform.position.z > 100);
        Assert.Equal("0", game.coinsCounter.text);
        Assert.False(game.isGameOver);
        // One coins10 object is still present after the ghost has driven past z 100.
        Assert.True(GameObject.FindGameObjectsWithTag("coins10").Length == 1);
    }

    [Fact]
    public void TheSaveOutlivesARestartAndEachLoadIsAFreshCopy()
    {
        ChooseLevel(0).EngineUpgradeButton();
        Launch();
        VehicleSelectionScript panel = ChooseLevel(0);
        Assert.Equal("1/ 5", panel.engineUpdatetext.text);
        Assert.Equal("You have: 500", panel.totalEarningText.text);
        // Load returns a separate object, so writing 9 into it leaves the stored 500 unchanged.
        DataManager.instance.Load().totalEarning = 9;
        Assert.Equal(500, Saved.totalEarning);
    }
}
