// The host's part, what Unity's scene files hold: the build list, and each scene's objects with the public fields the
// scene sets. Blank objects stand where art would be; prefabs are kept as inactive objects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Handed to SceneManager as the build list, so a scene's index is its place here; Build fills
    /// a scene only when its name matches one of its cases.
    /// </summary>
    public static readonly string[] buildList = { "Splash", "MainMenu", "GamePlay", "RopeLamp", "RopeSimple" };
    /// <summary>
    /// Three UI colours shared by the menu and the race HUD; the menu gets this array itself,
    /// GameManager a list of its own made by ToList.
    /// </summary>
    static readonly Color[] theme = { new Color(1, 0.5f, 0), new Color(0, 0.6f, 1), new Color(0.4f, 0.8f, 0.2f) };
    // What the session reaches that no script hands on.
    public static LevelSelectionScript levelSelection;
    public static InAppScript inApp;
    public static IAPButton store;
    /// <summary>
    /// These fields are overwritten each time their scene is built, so after a reload they name the
    /// new scene's objects.
    /// </summary>
    public static PauseMenuScript pauseMenu;

    /// <summary>
    /// Called for every loaded scene through the sceneLoaded handler Host registers; it fills the
    /// scene by name, and a name with no case leaves the scene empty.
    /// </summary>
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        System.Console.WriteLine("=== scene loaded: " + scene.name);
        switch (scene.name)
        {
            case "Splash":
                SplashController splash = Add<SplashController>("Splash");
                splash.levelName = "MainMenu";
                splash.levelTime = 2;
                break;
            case "MainMenu":
                MainMenuScene();
                break;
            case "GamePlay":
                GamePlayScene();
                break;
            case "RopeLamp":
                // Both rope scenes use one object holding LogicGlobal and the scene's own sample
                // logic beside it.
                Add<LogicGlobal>("Logic").gameObject.AddComponent<LogicLamp>();
                break;
            case "RopeSimple":
                Add<LogicGlobal>("Logic").gameObject.AddComponent<LogicSimpleRopes>();
                break;
        }
    }

    /// <summary>
    /// The parent is set before the active state; objects made with active false stand for prefabs
    /// and closed panels.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();
    /// <summary>
    /// Many names objects by appending the index: Many&lt;Image&gt;(3, "Menu Image ", canvas) gives
    /// Menu Image 0, 1 and 2, each holding one Image.
    /// </summary>
    static List<T> Many<T>(int count, string name, GameObject parent) where T : Component, new() => Enumerable.Range(0, count).Select(i => Add<T>(name + i, parent)).ToList();

    /// <summary>
    /// Tagged MainCamera so that Camera.main finds it.
    /// </summary>
    static GameObject MainCamera()
    {
        GameObject camera = Obj("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static void MainMenuScene()
    {
        MainCamera();
        Add<ChangeUIColor>("Color Theme");
        GameObject canvas = Obj("Canvas");
        MainMenu menu = canvas.AddComponent<MainMenu>();
        menu.allUIElements = Many<Image>(3, "Menu Image ", canvas);
        menu.uiColor = theme;
        menu.loading = Obj("Loading", canvas, false);
        menu.exitDialog = Obj("Exit Dialog", canvas, false);
        menu.click = new AudioClip { name = "click" };

        // Both panels start closed; the buttons and texts below are children of the vehicle panel,
        // so they show only while it is open.
        VehicleSelectionScript vehicles = Add<VehicleSelectionScript>("Vehicle Selection Panel", canvas, false);
        GameObject v = vehicles.gameObject;
        levelSelection = Add<LevelSelectionScript>("Level Selection Panel", canvas, false);
        // Seven level buttons, as many as GamePlayScene builds levels, all starting
        // non-interactable.
        levelSelection.levelButton = Many<Button>(7, "Level Button ", levelSelection.gameObject);
        levelSelection.levelButton.ForEach(b => b.interactable = false);
        levelSelection.vehicleSelectionPanel = v;
        // One Loading object is shared by the menu, the level panel and the vehicle panel.
        levelSelection.loading = menu.loading;
        menu.levelSelectionPanel = levelSelection.gameObject;

        vehicles.selectedImage = Many<Image>(3, "Vehicle Selector ", v);
        vehicles.buyButton = Obj("Buy Button", v);
        vehicles.selectAndPlayButton = Obj("Select And Play Button", v);
        // The dialogs hang from the canvas, not from the panel, so they can show whether or not
        // the panel is open.
        vehicles.unlockFirstDialog = Obj("Unlock First Dialog", canvas, false);
        vehicles.insufficientDialog = Obj("Insufficient Dialog", canvas, false);
        vehicles.levelSelectionSelctButton = Obj("Play Level Button", v);
        vehicles.levelSelectionBuyButton = Obj("Buy Level Button", v);
        vehicles.loading = menu.loading;
        vehicles.engineButton = Add<Button>("Engine Button", v);
        vehicles.speedbutton = Add<Button>("Speed Button", v);
        vehicles.brakeButton = Add<Button>("Brake Button", v);
        vehicles.loadingbar = Add<Image>("Loading Bar", menu.loading);
        vehicles.totalEarningText = Add<Text>("Earnings", v);
        vehicles.priceText = Add<Text>("Price", v);
        vehicles.levelMessageText = Add<Text>("Level Message", v);
        vehicles.engineUpdatetext = Add<Text>("Engine Upgrades", v);
        vehicles.speedbuttonText = Add<Text>("Speed Upgrades", v);
        vehicles.brakeButtonText = Add<Text>("Brake Upgrades", v);
        vehicles.upgradeAmountList = new List<int> { 500, 1000, 1500, 2000, 2500 };

        inApp = Add<InAppScript>("Coin Shop", v);
        inApp.purchaseSuccessFullDialog = Obj("Purchase Success Dialog", canvas, false);
        inApp.purchaseFailedDialog = Obj("Purchase Failed Dialog", canvas, false);
        // The store button sits on the coin shop's own object, and its two callbacks lead to the
        // shop's success and failure methods.
        store = inApp.gameObject.AddComponent<IAPButton>();
        store.onPurchaseComplete = inApp.PurcahseSuccesful;
        store.onPurchaseFailed = inApp.PurchaseFialed;
    }

    static void GamePlayScene()
    {
        MainCamera().AddComponent<SmoothFollowCSharp>();
        GameManager game = Add<GameManager>("Game Manager");
        GameObject ui = Obj("Canvas");
        pauseMenu = Add<PauseMenuScript>("Pause Menu", ui);
        pauseMenu.pausePanel = Obj("Pause Panel", ui, false);
        pauseMenu.exitDialog = Obj("Exit Dialog", ui, false);

        game.colorChangeImages = Many<Image>(2, "HUD Image ", ui);
        game.uiColor = theme.ToList();
        game.gameOver = Obj("Game Over Panel", ui, false);
        game.carControls = Obj("Car Controls", ui);
        game.loading = Obj("Loading", ui, false);
        // Next Button is itself inactive inside the inactive Game Over Panel, so opening the panel
        // alone does not show it.
        game.nextButton = Obj("Next Button", game.gameOver, false);
        // An inactive root object kept as a template; its Text sits three levels down, at Coins
        // Display/Pop/Bubble/Label.
        game.coinsDisplayPrefab = Obj("Coins Display", null, false);
        game.coinsDisplayPrefab.AddComponent<Animator>();
        game.coinsDisplayPrefab.AddComponent<DisableGameObject>();
        Obj("Label", Obj("Bubble", Obj("Pop", game.coinsDisplayPrefab))).AddComponent<Text>();
        game.fuelSlider = Add<Slider>("Fuel Slider", ui);
        // The fuel slider has a maximum of 40 and starts at it.
        game.fuelSlider.maxValue = 40;
        game.fuelSlider.value = 40;
        Obj("Background", game.fuelSlider.gameObject);
        Add<Image>("Fill", Obj("Fill Area", game.fuelSlider.gameObject));
        game.distanceText = Add<Text>("Distance", ui);
        game.timeText = Add<Text>("Time", ui);
        game.coinsCounter = Add<Text>("Coins", ui);
        game.coinsSprites = Obj("Coins Sprites", ui);
        game.charcter = Obj("Character 0", ui);
        game.charcter1 = Obj("Character 1", ui);
        game.charcter2 = Obj("Character 2", ui);
        game.charcter3 = Obj("Character 3", ui);
        game.envoienmentSetting = new EnvoirnemtSetting { envoirnments = Enumerable.Range(0, 3).Select(i => Obj("Environment " + i, null, false)).ToList() };

        // Four result rows each get a Place and a Result text, but only rows 0 to 2 get a Name, so
        // namesText ends with three entries against four in positionNo and positionText.
        GameOver results = game.gameOverObjects = new GameOver { positionText = new Text[4], positionNo = new Text[4], namesText = new List<Text>() };
        results.gameOverNames = new List<string> { "Max", "Mia", "Kai", "Zoe", "Ivy", "Noa", "Ben", "Ada", "Eli" };
        GameObject table = Obj("Results Table", game.gameOver);
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Obj("Row " + i, table);
            results.positionNo[i] = Add<Text>("Place", row);
            if (i < 3) results.namesText.Add(Add<Text>("Name", row));
            results.positionText[i] = Add<Text>("Result", row);
        }
        results.gameOverCondtinText = Add<Text>("Game Over Reason", game.gameOver);
        results.levelCoinsText = Add<Text>("Level Coins", game.gameOver);
        results.levelTimeText = Add<Text>("Level Time", game.gameOver);

        // One inactive explosion template with a DieTimer of 1.5 seconds, shared by every player
        // car.
        GameObject explosion = Obj("Explosion", null, false);
        explosion.AddComponent<DieTimer>().SecondsToDie = 1.5f;
        // Three player cars tagged Player and three ghost cars tagged Ghost, all inactive when
        // built; Host.Player and Host.Ghost find them by these tags.
        game.playerVehicles = Enumerable.Range(0, 3).Select(i => Car("Vehicle " + i, "Player", explosion)).ToList();
        game.ghostVehciles = Enumerable.Range(0, 3).Select(i => Car("Ghost " + i, "Ghost", explosion)).ToList();
        for (int i = 0; i < 7; i++) game.levelInfo.Add(Level(i));
    }

    /// <summary>A level runs along z from its start: coins, fuel and a falling slab on its path, then the finish;
    /// the fall trigger lies beside it.</summary>
    static LevelInfoScript Level(int index)
    {
        // The level and its path both start inactive; the start points and triggers inside are
        // active themselves, so they appear once level and path are switched on.
        GameObject level = Obj("Level " + index, null, false);
        GameObject path = Obj("Path", level, false);
        // Each trigger's tag equals its name, and its position is local to the path, so it moves
        // with the level.
        Collider Trigger(string tag, float x, float z)
        {
            Collider c = Obj(tag, path, true, tag).AddComponent<Collider>();
            c.isTrigger = true;
            c.transform.localPosition = new Vector3(x, 0, z);
            return c;
        }
        // Along the path, z 20, 30 and 40 hold coins, 50 fuel, 60 the slab and 100 the finish;
        // they stand at least 10 apart, more than twice Host's trigger radius of 4, so a car
        // reaches them one at a time.
        Trigger("coins10", 0, 20);
        Trigger("coins20", 0, 30);
        Trigger("coins100", 0, 40);
        Trigger("Fuel", 0, 50);
        GameObject slab = Trigger("Slab", 0, 60).gameObject;
        // The slab gets a wait time of 1 and a kinematic Rigidbody.
        slab.AddComponent<SlabsScripts>().waitTime = 1;
        slab.AddComponent<Rigidbody>().isKinematic = true;
        // FellDown sits 20 to the side at z 50, far outside the 4-unit reach of a car driving
        // along x 0 to 3.
        Trigger("FellDown", 20, 50);
        GameObject start = Obj("Start", level), ghostStart = Obj("Ghost Start", level);
        // The ghost starts 3 units to the side, inside the trigger radius of 4, so a car driving
        // straight along z from here still passes through the path's triggers at x 0.
        ghostStart.transform.localPosition = new Vector3(3, 0, 0);
        // Levels sit 50 apart in x: Level(2) starts at x 100 with its finish at (100, 0, 100), so
        // no level's triggers come within 4 units of another level's path.
        level.transform.position = new Vector3(index * 50, 0, 0);
        // levelName counts from 1, so index 0 is Level 1; the Finish trigger is made last, inside
        // this expression.
        return new LevelInfoScript { levelName = "Level " + (index + 1), playerStartingPoint = start.transform, ghostPlayerStartingPoint = ghostStart.transform, levelEndingPoint = Trigger("Finish", 0, 100).transform, levelPath = path };
    }

    static GameObject Car(string name, string tag, GameObject explosion)
    {
        // The car root carries the body Collider that Host.MoveCars tests against triggers; the
        // Destroy child carries a second one.
        GameObject car = Obj(name, null, false, tag);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        RCC_CarControllerV3 rcc = car.AddComponent<RCC_CarControllerV3>();
        Obj("Body", car);
        Add<Collider>("Destroy", car);
        Obj("Door", car, true, "DeAttach");
        Obj("Hood", car, true, "DeAttach");
        // Four wheel objects, each a WheelCollider with an RCC_WheelCollider beside it, given to
        // the controller as front left, front right, rear left, rear right.
        List<RCC_WheelCollider> wheels = Many<WheelCollider>(4, "Wheel ", car).Select(w => w.gameObject.AddComponent<RCC_WheelCollider>()).ToList();
        rcc.FrontLeftWheelCollider = wheels[0];
        rcc.FrontRightWheelCollider = wheels[1];
        rcc.RearLeftWheelCollider = wheels[2];
        rcc.RearRightWheelCollider = wheels[3];
        TriggerController triggers = car.AddComponent<TriggerController>();
        triggers.particles = new[] { Add<ParticleSystem>("Exhaust", car) };
        triggers.rotationSpeed = 5;
        // Player cars get the explosion, the destroy script and the input recorder; ghost cars get
        // VehicleInputController instead.
        if (tag == "Player")
        {
            car.AddComponent<DestroyVehicle>().explosion = explosion;
            car.AddComponent<VehicleInputManager>();
        }
        else car.AddComponent<VehicleInputController>();
        return car;
    }
}
