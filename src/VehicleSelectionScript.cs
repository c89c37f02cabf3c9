/*
 * Drives the vehicle and level selection menu. Start loads saved player data, then shows the lock
 * state, price, balance and upgrade progress for the vehicle at the static vehicleIndex. Button
 * callbacks spend totalEarning on unlocking vehicles, upgrades or levels. Each purchase changes
 * the in-memory data, persists it through DataManager and refreshes the UI through SetLock and
 * SetValues. Choosing an owned vehicle starts an async load of the GamePlay scene, and a progress
 * bar grows as it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class VehicleSelectionScript : MonoBehaviour
{
    public List<Image> selectedImage;
    public GameObject buyButton;
    public GameObject selectAndPlayButton;
    public GameObject unlockFirstDialog;
    public GameObject insufficientDialog;
    public GameObject levelSelectionSelctButton;
    public GameObject levelSelectionBuyButton;
    public GameObject loading;
    public Button engineButton;
    public Button speedbutton;
    public Button brakeButton;
    public Image loadingbar;
    public Text totalEarningText;
    public Text priceText;
    public Text levelMessageText;
    public Text engineUpdatetext;
    public Text speedbuttonText;
    public Text brakeButtonText;
    /// <summary>
    /// Index into data.levels, used by SetLevel, by the level purchase and by
    /// LevelSelectionSelectButton; it is public but hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public int currentLevel;
    /// <summary>
    /// Static fields keep their values across scene loads, so the chosen vehicle, level and panel
    /// mode can still be read after GamePlay loads.
    /// </summary>
    public static bool isVehcileSelection;
    public static int vehicleIndex;
    public static int levelIndex;
    public static VehicleSelectionScript instance;
    public PlayerData data;
    /// <summary>
    /// Upgrade costs, indexed by a vehicle's current upgrade count, which runs from 0 to 4.
    /// </summary>
    public List<int> upgradeAmountList = new List<int>();

    /// <summary>
    /// Awake runs before Start, so the static state is reset to vehicle 0 and the vehicle panel
    /// before Start reads that vehicle's data.
    /// </summary>
    void Awake()
    {
        instance = this;
        isVehcileSelection = true;
        vehicleIndex = 0;
    }

    void Start()
    {
        // Data must be loaded before SetLock and Initialize run, because both index
        // data.vehiclesData.
        data = DataManager.instance.Load();
        SetLock();
        Initialize();
    }

    void Initialize()
    {
        // Dims the first entry as the selection, so selectedImage must not be empty.
        ChangeColorOFSelectedButton(selectedImage[0]);
        SetValues();
    }

    /// <summary>
    /// A count below 5 shows as progress, so 2 gives "2/ 5"; a count of 5 or more shows "Fully
    /// Upgraded".
    /// </summary>
    void SetValues()
    {
        float engineCount = data.vehiclesData[vehicleIndex].engineUpgradeCount;
        if (engineCount < 5f)
            engineUpdatetext.text = "" + engineCount.ToString() + "/ 5";
        else
            engineUpdatetext.text = "Fully Upgraded";

        float brakeCount = data.vehiclesData[vehicleIndex].brakeUpgradeCount;
        if (brakeCount < 5f)
            brakeButtonText.text = "" + brakeCount.ToString() + "/ 5";
        else
            brakeButtonText.text = "Fully Upgraded";

        float speedCount = data.vehiclesData[vehicleIndex].speedUpgradeCount;
        if (speedCount < 5f)
            speedbuttonText.text = "" + speedCount.ToString() + "/ 5";
        else
            speedbuttonText.text = "Fully Upgraded";
    }

    /// <summary>
    /// Refreshes the balance, the buy and play buttons and the upgrade labels for the current
    /// vehicleIndex, so it must be called after any change to data or vehicleIndex.
    /// </summary>
    public void SetLock()
    {
        Debug.Log(vehicleIndex);
        SetSpecificCar();
        // The cast truncates the balance, so 1234.9 shows as "You have: 1234".
        totalEarningText.text = "You have: " + (int)data.totalEarning;
        CheckPrefs();
        SetValues();
    }

    void SetSpecificCar()
    {
    }

    public void Save()
    {
        DataManager.instance.Save(data);
    }

    public void BuyButtonFunction()
    {
        // A vehicle is bought only when it is locked and its price is no more than totalEarning;
        // every other case opens insufficientDialog.
        if (!data.vehiclesData[vehicleIndex].isUnlocked && data.totalEarning >= data.vehiclesData[vehicleIndex].price)
        {
            data.totalEarning -= data.vehiclesData[vehicleIndex].price;
            data.vehiclesData[vehicleIndex].isUnlocked = true;
            DataManager.instance.Save(data);
            SetLock();
        }
        else
        {
            insufficientDialog.SetActive(true);
        }
    }

    /// <summary>
    /// First restores full alpha on every image in selectedImage, then sets the chosen image to 0.3
    /// alpha, so only the chosen one stays dimmed.
    /// </summary>
    public void ChangeColorOFSelectedButton(Image chageCOlorImage)
    {
        foreach (Image image in selectedImage)
        {
            Color c = image.color;
            image.color = new Color(c.r, c.g, c.b, 1f);
        }
        Color selected = chageCOlorImage.color;
        chageCOlorImage.color = new Color(selected.r, selected.g, selected.b, 0.3f);
    }

    /// <summary>
    /// Deducts the vehicle price, truncated to int by the cast, and unlocks the vehicle. It then
    /// refreshes the UI, saves, and replaces data with a freshly loaded copy.
    /// </summary>
    public void UnlockDialogYesButton()
    {
        data.totalEarning -= (int)data.vehiclesData[vehicleIndex].price;
        data.vehiclesData[vehicleIndex].isUnlocked = true;
        SetLock();
        DataManager.instance.Save(data);
        data = DataManager.instance.Load();
    }

    void CheckPrefs()
    {
        // For an owned vehicle this hides Buy and shows Select and Play with an ownership label;
        // for a locked one it does the reverse and shows the price.
        if (data.vehiclesData[vehicleIndex].isUnlocked)
        {
            buyButton.SetActive(false);
            selectAndPlayButton.SetActive(true);
            priceText.text = "You Owned This";
        }
        else
        {
            buyButton.SetActive(true);
            selectAndPlayButton.SetActive(false);
            priceText.text = data.vehiclesData[vehicleIndex].price.ToString();
        }
    }

    /// <summary>
    /// Runs as a coroutine and yields once per frame until the load finishes. The bar's x scale
    /// follows progress from 0 to 1, y is kept, and the two-argument Vector3 sets z to 0.
    /// </summary>
    IEnumerator LoadGame()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("GamePlay");
        while (!operation.isDone)
        {
            Debug.Log("loading " + operation.progress.ToString("n2"));
            loadingbar.transform.localScale = new Vector3(operation.progress, loadingbar.transform.localScale.y);
            yield return null;
        }
    }

    public void SaveChanges()
    {
        DataManager.instance.Save(data);
    }

    public void VehicleSeltionButton()
    {
        // Awake also sets this flag to true.
        isVehcileSelection = true;
    }

    public void LevelSelectinButton()
    {
        isVehcileSelection = false;
    }

    public void EngineUpgradeButton()
    {
        // Allows at most five engine upgrades. The count, cast to int, indexes upgradeAmountList,
        // so the list needs at least five entries. For example, if entry 2 is 1000, the upgrade
        // costs 1000 and passes 1000 / 10 = 100 to UpgradeEngine, and integer division drops any
        // remainder.
        if (data.vehiclesData[vehicleIndex].engineUpgradeCount < 5f)
        {
            int cost = upgradeAmountList[(int)data.vehiclesData[vehicleIndex].engineUpgradeCount];
            if (data.totalEarning >= cost)
            {
                data.totalEarning -= cost;
                data.vehiclesData[vehicleIndex].engineValues.UpgradeEngine(cost / 10);
                data.vehiclesData[vehicleIndex].engineUpgradeCount++;
                SetValues();
                SetLock();
                DataManager.instance.Save(data);
                data = DataManager.instance.Load();
            }
            else
            {
                insufficientDialog.SetActive(true);
            }
        }
    }

    public void SpeedUpgradeButton()
    {
        // Works the same way as the engine upgrade, but divides the cost by 100, so 1000 gives 10
        // and any cost under 100 gives 0.
        if (data.vehiclesData[vehicleIndex].speedUpgradeCount < 5f)
        {
            int cost = upgradeAmountList[(int)data.vehiclesData[vehicleIndex].speedUpgradeCount];
            if (data.totalEarning >= cost)
            {
                data.totalEarning -= cost;
                data.vehiclesData[vehicleIndex].engineValues.UpgrademaxSpeed(cost / 100);
                data.vehiclesData[vehicleIndex].speedUpgradeCount++;
                SetValues();
                SetLock();
                DataManager.instance.Save(data);
                data = DataManager.instance.Load();
            }
            else
            {
                insufficientDialog.SetActive(true);
            }
        }
    }

    public void BrakeUpgradeButton()
    {
        // Works the same way with cost / 10, but saves and reloads data before the UI refresh, so
        // the labels read the reloaded data.
        if (data.vehiclesData[vehicleIndex].brakeUpgradeCount < 5f)
        {
            int cost = upgradeAmountList[(int)data.vehiclesData[vehicleIndex].brakeUpgradeCount];
            if (data.totalEarning >= cost)
            {
                data.totalEarning -= cost;
                data.vehiclesData[vehicleIndex].engineValues.UpgradeBrake(cost / 10);
                data.vehiclesData[vehicleIndex].brakeUpgradeCount++;
                DataManager.instance.Save(data);
                data = DataManager.instance.Load();
                SetLock();
                SetValues();
            }
            else
            {
                insufficientDialog.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Parses an eight-digit hex string of red, green, blue and alpha, two characters per channel.
    /// A shorter string throws from Substring, and a non-hex digit throws from byte.Parse.
    /// </summary>
    Color HexToColor(string color)
    {
        byte r = byte.Parse(color.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(color.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(color.Substring(4, 2), NumberStyles.HexNumber);
        byte a = byte.Parse(color.Substring(6, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, a);
    }

    public void UpdatePanelBackButton()
    {
        DataManager.instance.Save(data);
    }

    public void SetLevel()
    {
        // A locked level shows the buy button and a hint; an unlocked one shows the select button.
        // currentLevel must be a valid index into data.levels.
        if (!data.levels[currentLevel].islevelUnlocked)
        {
            Debug.Log("Current level");
            levelSelectionBuyButton.SetActive(true);
            levelMessageText.text = "Please Play Previous Level or You can Buy this level";
            levelSelectionSelctButton.SetActive(false);
        }
        else
        {
            levelMessageText.text = "Press Arrow Button to Play Level";
            levelSelectionBuyButton.SetActive(false);
            levelSelectionSelctButton.SetActive(true);
        }
    }

    public void LevelSelectionBuyLevelButton()
    {
        // Every level costs a fixed 5000, whatever its index. On success the unlock is saved and
        // SetLevel refreshes the buttons.
        if (data.totalEarning >= 5000f)
        {
            data.totalEarning -= 5000f;
            data.levels[currentLevel].islevelUnlocked = true;
            DataManager.instance.Save(data);
            SetLevel();
        }
        else
        {
            insufficientDialog.SetActive(true);
        }
    }

    public void LevelSelectionSelectButton()
    {
        // The game starts only if the chosen vehicle is owned. The chosen level is stored in the
        // static levelIndex before the GamePlay load begins.
        if (data.vehiclesData[vehicleIndex].isUnlocked)
        {
            loading.SetActive(true);
            levelIndex = currentLevel;
            StartCoroutine(LoadGame());
        }
        else
        {
            unlockFirstDialog.SetActive(true);
        }
    }
}
