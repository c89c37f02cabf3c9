/*
 * Runs one gameplay session. Start loads the saved PlayerData and tints the UI; Initialize then
 * reads the level and vehicle chosen in VehicleSelectionScript, enables the environment, spawns
 * the player and a ghost, and picks which recorded run the ghost replays. While started and
 * neither paused nor over, Update drains fuel, measures distance and shows the timer. GameOver is
 * the single exit for every condition: it shows the panel, saves this run into the level's mission
 * list, ranks it against the stored runs, and then applies the text and actions for that
 * condition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
/// <summary>
/// UI references for the end panel. positionText and positionNo hold one row per ranked run;
/// gameOverNames is consumed as random names are drawn.
/// </summary>
[Serializable]
public class GameOver
{
  
    public Text[] positionText;
  
    public Text[] positionNo;
    public List<string> gameOverNames;
    
    public List<Text> namesText;
  
    public Text gameOverCondtinText;
    public Text levelCoinsText;
    public Text levelTimeText;
}
/// <summary>
/// Per-environment scene data. SetEnvoirnment activates envoirnments[levelIndex / 3].
/// </summary>
[Serializable]
public class EnvoirnemtSetting
{
    public List<GameObject> envoirnments;
    public List<Material>skyBoxMaterial;
    public List<bool> isFog;
    public List<Color> ambientColor;
}
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    Image fuelImage;

    /// <summary>
    /// Indexed by the same vehicle index as ghostVehciles, so the two lists must be in the same
    /// order.
    /// </summary>
    public List<GameObject> playerVehicles;
    public List<GameObject>ghostVehciles;
    public List<Image> colorChangeImages;
    /// <summary>
    /// Indexed by ChangeUIColor.instance.colorIndex, so it needs an entry for every colour index
    /// the menu can set.
    /// </summary>
    public List<Color> uiColor;
    //world objects
    public GameObject gameOver;
    public GameObject carControls;
    public GameObject coinsDisplayPrefab;
    public GameObject loading;
    public GameObject nextButton;
    /// <summary>
    /// Its value drops by one per second of game time. Reaching zero ends the run with NO_FUEL.
    /// </summary>
    public Slider fuelSlider;
    public Text distanceText;
    public Text timeText;
    public Text coinsCounter;
    Transform player;
    [HideInInspector]
    public bool isPause, isGameStarted, isGameOver;
    public PlayerData data;
    [HideInInspector]
    public InputSaveScript inputData;
    int vehicleIndex;
    [HideInInspector]
    public bool isLevelCompleted;
    int position;
    [HideInInspector]
    public int coins;
  
	/// <summary>
	/// Set by CheckMaxDistance from saved mission data.
	/// </summary>
	float maxDistance;
	float distance,levelTime;
   [HideInInspector]
    public List<LevelInfoScript> levelInfo = new List<LevelInfoScript>();
    /// <summary>
    /// Overwritten in Initialize from VehicleSelectionScript.levelIndex before any use.
    /// </summary>
    int levelIndex=6;
    public GameOver gameOverObjects;
    /// <summary>
    /// Three consecutive levels share an environment: levels 0–2 map to 0, 3–5 to 1, and 6 to 2.
    /// </summary>
    public int envoirnmentIndex;
    public GameObject coinsSprites;
    Text coinsText;
    public GameObject charcter;
    public GameObject charcter1;
    public GameObject charcter2;
    public GameObject charcter3;
    public EnvoirnemtSetting envoienmentSetting;
    /// <summary>
    /// Selects which mission slot SaveInput overwrites.
    /// </summary>
    public int missionIndex;
	SmoothFollowCSharp smoothFollow;


	private void Awake()
	{
		// Set in Awake so other scripts can reach it from their Start. Each scene load replaces it
		// with the new scene's manager.
		instance = this;
	}
	// Use this for initialization
	void Start ()
    {
        charcter.SetActive(true);
        charcter1.SetActive(true);
        charcter2.SetActive(true);
        charcter3.SetActive(true);
        // A previous scene may have left timeScale at 0, since the pause menu and the vehicle
        // wreck both set it.
        Time.timeScale = 1;
        isPause = false;
        // Data must be loaded before Initialize, because AssignValues and CheckMaxDistance both
        // read it.
        data =DataManager.instance.Load();
        ChangeImageColor();
        Initialize();
       
    }

	// Update is called every frame, if the MonoBehaviour is enabled
	void Update()
    {
        if (!isGameOver&&!isPause&&isGameStarted)
        {
            CalculateFuel();
            CalculateDistance();
            levelTime += Time.deltaTime;
            TimeCalculations();
        }
    }
	#region Initialize

	void Initialize()
	{
		levelIndex = VehicleSelectionScript.levelIndex;
		vehicleIndex = VehicleSelectionScript.vehicleIndex;
		// Integer division, e.g. levelIndex 5 gives 5 / 3 = 1.
		envoirnmentIndex = levelIndex / 3;
		SetEnvoirnment();
		// Found by a fixed child path, so changing the prefab hierarchy breaks this lookup.
		coinsText = coinsDisplayPrefab.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
		fuelImage = fuelSlider.transform.GetChild(1).GetChild(0).GetComponent<Image>();
		// Must be fetched before InstantiatePlayer, which sets its target.
		smoothFollow = Camera.main.GetComponent<SmoothFollowCSharp>();
        coinsCounter.text = coins.ToString();
        InstantiatePlayer();
        CheckMaxDistance();
        // Set last so that Update, and the ghost's input replay, only run once the player exists.
        isGameStarted = true;
	}
	void InstantiatePlayer()
	{
		GameObject spawnedVehicle = Instantiate(playerVehicles[vehicleIndex], levelInfo[levelIndex].playerStartingPoint.transform.position, levelInfo[levelIndex].playerStartingPoint.rotation);
		player = spawnedVehicle.transform;
		// AssignValues reads player, so it must come after player is assigned.
		AssignValues();
		Instantiate(ghostVehciles[vehicleIndex], levelInfo[levelIndex].ghostPlayerStartingPoint.position, levelInfo[levelIndex].ghostPlayerStartingPoint.rotation);
		// The camera follows the spawned vehicle's first child, not its root.
		smoothFollow.target =player.GetChild(0);
        levelInfo[levelIndex].levelPath.transform.parent.gameObject.SetActive(true);
        levelInfo[levelIndex].levelPath.SetActive(true);
	}
	void AssignValues()
	{
		RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
		// Per-vehicle engine values from the save data replace whatever the prefab's controller
		// had.
		rcc.minEngineRPM = data.vehiclesData[vehicleIndex].engineValues.minRPM;
		rcc.maxEngineRPM = data.vehiclesData[vehicleIndex].engineValues.maxRpm;
		rcc.engineTorque = data.vehiclesData[vehicleIndex].engineValues.engineTorque;
		rcc.brakeTorque = data.vehiclesData[vehicleIndex].engineValues.brakeTorque;
		rcc.maxspeed = data.vehiclesData[vehicleIndex].engineValues.maxSpeed;
	}
	void SetEnvoirnment()
	{
		envoienmentSetting.envoirnments[envoirnmentIndex].SetActive(true);

	}
	#endregion
	void TimeCalculations()
	{

		TimeSpan time = TimeSpan.FromSeconds(levelTime);
		// For example, 75.5 seconds shows as "01 : 15 : 500". Only the minutes component is used,
		// so hours are not shown.
		string timeSet = string.Format("{0:d2} : {1:D2} : {2:D3}", time.Minutes, time.Seconds, time.Milliseconds);
		timeText.text = "Time :" + timeSet;

	}
	void CalculateDistance()
	{
		// Straight-line distance from the start point, not the length of the path driven.
		distance = Vector3.Distance(levelInfo[levelIndex].playerStartingPoint.position, player.transform.position);

		if (distance >= 0)
		{
			distanceText.text = (int)distance + "m";
		}
	}
    public void SaveInput()
    {
        // Overwrites the missionIndex slot with the current recording, time and distance, then
        // saves.
        data.levels[levelIndex].levelMission[missionIndex].inputs = VehicleInputManager.instance.Inputs();
        data.levels[levelIndex].levelMission[missionIndex].missionTime = levelTime;
        data.levels[levelIndex].levelMission[missionIndex].distance = distance;
        data.levels[levelIndex].levelMission[missionIndex].missionName = (int)distance + "m";
        DataManager.instance.Save(data);
    }
    void CalculateFuel()
    {
        // Fuel is measured in seconds. At 40, the value a fuel pickup sets, the vehicle runs for
        // about 40 seconds of play.
        fuelSlider.value -= Time.deltaTime;
        // Colour fades from red when empty to green when full, by the fraction of maxValue left.
        fuelImage.color = Color.Lerp(Color.red, Color.green, (fuelSlider.value) / fuelSlider.maxValue);
        if (fuelSlider.value <= 0)
        {
            
            // GameOver sets isGameOver, which stops Update calling this again. A fuel pickup in
            // TriggerController clears that flag and refills, so play can resume.
            GameOver(GameOverCondition.NO_FUEL);
        }
    }
    public void ChangeColor()
	{


	}
	/// <summary>
	/// Chooses the run the ghost replays. With exactly three stored missions, mission 0 is used.
	/// Otherwise each loop pass overwrites both values, so only the last mission decides: if its
	/// distance is at least the level's maxDistance, its inputs are used; if not, the level's saved
	/// inputs are. With no missions, the loop never runs and maxDistance stays 0.
	/// </summary>
	public void CheckMaxDistance()
    {
        if(data.levels[levelIndex].levelMission.Count == 3)
        {
            maxDistance = data.levels[levelIndex].levelMission[0].distance;
            inputData = data.levels[levelIndex].levelMission[0].inputs;
        }
        else  
        {
            for (int i = 0; i < data.levels[levelIndex].levelMission.Count; i++)
            {
                if (data.levels[levelIndex].levelMission[i].distance >= data.levels[levelIndex].maxDistance)
                {
                    maxDistance = data.levels[levelIndex].levelMission[i].distance;
                    inputData = data.levels[levelIndex].levelMission[i].inputs;
                }
                else
                {
                    maxDistance = data.levels[levelIndex].maxDistance;
                    inputData = data.levels[levelIndex].inputs;
                }
            }
        }
        Debug.Log(maxDistance);
    }
	public void Home()
	{
        // Ads only show while the "INapp" pref is 0; InAppScript sets it to 1 after a purchase.
        if (PlayerPrefs.GetInt("INapp") == 0)
        {
            UnityAdsHelper.ShowAd();
        }
		SceneManager.LoadScene("MainMenu");
	}
	#region Level Completed
	public void AddCoins(int amount, Vector3 coinsPosition)
	{
		// Moves the coin popup to the pickup, restarts its animation, and updates both the popup
		// and the running total.
		coins += amount;
		coinsDisplayPrefab.SetActive(true);
		coinsDisplayPrefab.transform.position = coinsPosition;
		coinsDisplayPrefab.GetComponent<Animator>().Play(0);
		coinsText.text = "+" + amount;
		coinsCounter.text = coins.ToString();
	}
    /// <summary>
    /// This order matters. isLevelCompleted must be set before SaveGameAtGameOver, because the save
    /// compares times only for completed runs and the ranking shows a time instead of a distance
    /// when the level is completed.
    /// </summary>
    public void GameOver(GameOverCondition cond)
    {
        gameOver.SetActive(true);
        carControls.SetActive(false);
        gameOverObjects.levelCoinsText.text = "coins:" + coins.ToString();
        TimeSpan time = TimeSpan.FromSeconds(levelTime);
        string timeSet = string.Format("{0:D2} : {1:D2}",  time.Minutes, time.Seconds);
        gameOverObjects.levelTimeText.text = timeSet;
        isGameOver = true;
        if (cond == GameOverCondition.LEVEL_COMPLETED)
        {
            isLevelCompleted = true;
            data.levels[levelIndex].isLevelCompleted = true;
        }
        SaveGameAtGameOver();
        // The camera keeps following only after a fall. For every other ending it is detached.
        if (cond != GameOverCondition.FELL_DOWN)
        {
            smoothFollow.target = null;
        }
        switch (cond)
        {
            case GameOverCondition.FELL_DOWN:
                FellDown();
                break;
            case GameOverCondition.LEVEL_COMPLETED:
                LevelCompleteFUn();
                break;
            case GameOverCondition.NO_FUEL:
                NoFuel();
                break;
            case GameOverCondition.VEHICLE_DESTROYED:
                LevelFailed();
                break;
        }
    }
    /// <summary>
    /// Runs after SaveGameAtGameOver has already saved, so it saves again to persist the level
    /// unlock. The player object is removed after 5 seconds.
    /// </summary>
    void LevelCompleteFUn()
    {
      
            isGameOver = true;
            if (PlayerPrefs.GetInt("INapp") == 0)
            {
                AdmobScript.instance.ShowInterstital();
            }
            gameOverObjects.gameOverCondtinText.text = "Level Completed";
            // Completing level 5 unlocks level 6. Level 6 unlocks nothing, so levels needs at
            // least seven entries.
            if (levelIndex < 6)
            {
                data.levels[levelIndex + 1].islevelUnlocked = true;

            }
            nextButton.SetActive(true);
            Destroy(player.gameObject, 5);
          
            DataManager.instance.Save(data);
    }
	#region Level Failed
	void FellDown()
    {
        isGameOver = true;
        gameOverObjects.gameOverCondtinText.text = "You Fell Down";
    }
    /// <summary>
    /// Hides the four character objects, which Start turns back on for the next session.
    /// </summary>
    void LevelFailed()
    {
        isGameOver = true;
        charcter.SetActive(false);
        charcter1.SetActive(false);
        charcter2.SetActive(false);
        charcter3.SetActive(false);
        if (PlayerPrefs.GetInt("INapp") == 0)
        {
            AdmobScript.instance.ShowInterstital();
        }
        gameOverObjects.gameOverCondtinText.text = "Vehicle Destroyed";

    }
    #endregion
    /// <summary>
    /// Ranks this run against the stored ones and fills the end-panel rows. Missions 0–2 are the
    /// stored runs and mission 3 is the player's, so at least four are needed. The player's
    /// position starts at 3 (last); meeting mission 0's distance makes it 2, meeting mission 1's
    /// makes it 1. Example: with runs of 100m and 150m, a 160m run reaches position 1, then
    /// position 0 if it was also faster than mission 2.
    /// </summary>
    void CheckGameOverPosition()
    {
        position = 3;

        for (int i = 0; i < 2; i++)
        {
            gameOverObjects.positionText[i].text = (int)data.levels[levelIndex].levelMission[i].distance + "m";
            // The rows for missions 0 and 1 are placed at sibling indices 3 and 2.
            gameOverObjects.positionText[i].transform.parent.SetSiblingIndex(3-i);
            if (data.levels[levelIndex].levelMission[3].distance >= data.levels[levelIndex].levelMission[i].distance)
            {
                position = (i == 0) ? 2 : 1;
            }
        }
        if (position == 1 && data.levels[levelIndex].levelMission[3].missionTime < data.levels[levelIndex].levelMission[2].missionTime)
        {
            position = 0;
        }
        //For Time in Last Postion
            TimeSpan lastPositionTime = TimeSpan.FromSeconds((int)data.levels[levelIndex].levelMission[2].missionTime);
            gameOverObjects.positionText[2].text = string.Format("{0:D2} : {1:D2}", lastPositionTime.Minutes, lastPositionTime.Seconds);
        //For current position
            TimeSpan time = TimeSpan.FromSeconds((int)data.levels[levelIndex].levelMission[3].missionTime);
         if(data.levels[levelIndex].isLevelCompleted)
            {
            gameOverObjects.positionText[3].text = string.Format("{0:D2} : {1:D2} ", time.Minutes, time.Seconds);
            }
         else
            {
            gameOverObjects.positionText[3].text = (int)data.levels[levelIndex].levelMission[3].distance + "m";

            }
        // Mission 2's row goes to the top first; the player's row is then inserted at its computed
        // position, which pushes the others down.
        gameOverObjects.positionText[2].transform.parent.SetSiblingIndex(0);
        gameOverObjects.positionText[3].transform.parent.SetSiblingIndex(position);
        foreach (Text v in gameOverObjects.positionNo)
        {
            // Rank labels come from each row's final sibling index, e.g. index 0 shows "1".
            v.text = (v.transform.parent.GetSiblingIndex()+1) + string.Empty;
            
          
        }
        foreach(Text v in gameOverObjects.namesText)
        {
            // Names are drawn without repeats by removing each one picked, so gameOverNames needs
            // at least as many entries as namesText.
            int index = UnityEngine.Random.Range(0, gameOverObjects.gameOverNames.Count);
            v.text = gameOverObjects.gameOverNames[index];
            gameOverObjects.gameOverNames.RemoveAt(index);
        }
    }
	#endregion
	/// <summary>
	/// Requires ChangeUIColor.instance to exist already, kept from an earlier scene by
	/// DontDestroyOnLoad.
	/// </summary>
	void ChangeImageColor()
	{
		foreach (Image i in colorChangeImages)
		{
			i.color = uiColor[ChangeUIColor.instance.colorIndex];
		}
	}
    /// <summary>
    /// Records this run. With exactly three missions, the run is appended as index 3. Otherwise it
    /// replaces index 3 if it went at least as far, or was a faster completion. Coins are added to
    /// the total earnings, the ranking is built, and everything is saved.
    /// </summary>
    void SaveGameAtGameOver()
    {
        if (distance > data.levels[levelIndex].maxDistance)
        {
            // This raises maxDistance first, so the last test at the loop below holds exactly when
            // this run is at least the old best.
            data.levels[levelIndex].maxDistance = distance;
        }
     
        LevelsMissionScript missionData = new LevelsMissionScript();
       
        data.totalEarning += coins;
        missionData.missionName = (int)distance + "M";
        missionData.missionTime = levelTime;
        missionData.distance = distance;
        missionData.inputs = VehicleInputManager.instance.Inputs();
       if (data.levels[levelIndex].levelMission.Count == 3)
        {
            data.levels[levelIndex].levelMission.Add(missionData);
        }
        else if (distance >= data.levels[levelIndex].levelMission[3].distance || (levelTime < data.levels[levelIndex].levelMission[3].missionTime && isLevelCompleted == true))
        {
            data.levels[levelIndex].levelMission[3] = missionData;
        }


        for (int i = 0; i < 3; i++)
        {
            // The level's saved inputs, used by CheckMaxDistance for the ghost, are replaced only
            // when this run matches or beats some stored run in both distance and time.
            if (distance >= data.levels[levelIndex].levelMission[i].distance && levelTime <= data.levels[levelIndex].levelMission[i].missionTime && distance >= data.levels[levelIndex].maxDistance)
            {
                data.levels[levelIndex].maxDistance = distance;
                data.levels[levelIndex].inputs = VehicleInputManager.instance.Inputs();
            }
        }
        CheckGameOverPosition();
        DataManager.instance.Save(data);
    }
    void NoFuel()
    {
        isGameOver = true;
        gameOverObjects.gameOverCondtinText.text = "Out of Fuel";
    }
}
