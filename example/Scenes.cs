// The engine's part for the example: builds each scene's objects in code when SceneManager loads it,
// and wires the scripts' fields as the engine's scene files would. Art is blank: materials and
// sprites are empty placeholders with names.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sdkbox;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Each call adds another handler; the build runs during SceneManager.Apply, which holds Awake
    /// and OnEnable back until it ends, so scripts see the fields wired below.
    /// </summary>
    public static void Register() => SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

    /// <summary>
    /// First object with that name in creation order, active or not; null when none.
    /// </summary>
    public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Parent is set before position, so x and z are world coordinates: Obj("IKTarget", robot, x:
    /// -19) lands at -19 wherever the robot is; y is always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, 0, z);
        // Deactivation comes last, while the object has no scripts yet, so no OnDisable runs.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A fresh material per name on each call, so no two renderers share one.
    /// </summary>
    static Material[] Mats(params string[] names) => names.Select(n => new Material { name = n }).ToArray();

    static void Build(string scene)
    {
        // The name prints on every load; a scene with no builder stays empty.
        Console.WriteLine("scene " + scene);
        if (scene == "MainMenu") Menu();
        else if (scene == "LevelSelection") Levels(10);
        else if (scene == "CharacterSelection" || scene == "VehicleSelection") Selection();
        else if (scene == "GamePlay") GamePlay();
    }

    static void Menu()
    {
        // Music survives scene loads via DontDestroyOnLoad, so on a return to the menu it is found
        // by its tag and not built twice.
        if (!GameObject.FindGameObjectWithTag("Music"))
        {
            var music = Obj("Music", tag: "Music");
            music.AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(music);
        }
        var menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.btnSound = menu.gameObject.AddComponent<AudioSource>();
        menu.exitPanel = Obj("ExitPanel", active: false);
        menu.loading = Obj("Loading", active: false);
        menu.removeAdsBtn = Obj("RemoveAdsButton");
        var policy = Obj("PrivacyPolicy").AddComponent<PrivacyPolicy>();
        policy.privacyPanel = Obj("PrivacyPanel");
        policy.privacyLink = "https://www.example.com/privacy-policy";
        Obj("RewardedVideo").AddComponent<RewardedVideo>();
        Obj("Store").AddComponent<IAP>();
    }

    static void Levels(int levels)
    {
        var select = Obj("LevelSelection").AddComponent<LevelSelection>();
        select.btnSound = select.gameObject.AddComponent<AudioSource>();
        select.loading = Obj("Loading", active: false);
        select.levelLockedPanel = Obj("LevelLockedPanel", active: false);
        select.storePanel = Obj("StorePanel", active: false);
        // Lock1 to Lock10, one per level; index i-1 holds level i's lock.
        select.locks = Enumerable.Range(1, levels).Select(i => Obj("Lock" + i)).ToArray();
        select.selectBtn = Obj("SelectButton");
        Obj("Store").AddComponent<IAP>();
    }

    static void Selection()
    {
        // Both selection scenes reuse the level screen with an empty locks array, then add the
        // vehicle and character pickers.
        Levels(0);
        var vehicle = Obj("Vehicle").AddComponent<SelectVehicle>();
        vehicle.largeCar = Obj("LargeCar", vehicle.gameObject);
        vehicle.smallCar = Obj("SmallCar", vehicle.gameObject);
        var character = Obj("Character").AddComponent<LoadPlayer>();
        character.objectsToRender = new[] { Obj("Character1", character.gameObject), Obj("Character2", character.gameObject) };
    }

    static void GamePlay()
    {
        var gpm = Obj("GamePlayManager").AddComponent<GamePlayManager>();
        gpm.BtnSound = gpm.gameObject.AddComponent<AudioSource>();
        gpm.listener = gpm.gameObject.AddComponent<AudioListener>();
        gpm.crashSound = Obj("CrashSound").AddComponent<AudioSource>();
        var lm = gpm.lm = Obj("LevelManager").AddComponent<LevelManager>();
        lm.gpm = gpm;
        // Ten inactive levels and their start points along x: StartPoint3 sits at (300, 0, 5).
        lm.levels = Enumerable.Range(1, 10).Select(i => Obj("Level" + i, active: false)).ToArray();
        lm.startingPoints = Enumerable.Range(1, 10).Select(i => Obj("StartPoint" + i, x: 100 * i, z: 5)).ToArray();

        var robot = gpm.robot = Obj("Robot", active: false, x: -20);
        robot.AddComponent<Animator>();
        robot.AddComponent<IKHandling>().IKTarget = Obj("IKTarget", robot, x: -19, z: 1).transform;
        // Slot 1 holds the paint, matching MaterialLayerNumber 1; Paint1 and Paint2 are the
        // choices for it, and the truck model below repeats this setup.
        robot.AddComponent<SkinnedMeshRenderer>().materials = Mats("RobotBody", "RobotPaint");
        var robotPaint = robot.AddComponent<LoadPlayer>();
        robotPaint.isMaterial = robotPaint.isSkinMesh = true;
        robotPaint.MaterialLayerNumber = 1;
        robotPaint.materialToRender = Mats("Paint1", "Paint2");
        gpm.roboCam = Obj("RobotCamera", active: false);
        gpm.roboCam.AddComponent<SmoothMouseLook>();
        gpm.roboCam.AddComponent<Rigidbody>();

        // Truck and its model are both tagged Player; Touch passes the model's BoxCollider as the
        // trigger collider.
        var truck = gpm.player = Obj("Truck", tag: "Player");
        truck.AddComponent<Rigidbody>();
        var model = gpm.truckModel = Obj("TruckModel", truck, tag: "Player");
        model.AddComponent<BoxCollider>();
        model.AddComponent<MeshRenderer>().materials = Mats("TruckBody", "TruckPaint");
        var truckPaint = model.AddComponent<LoadPlayer>();
        truckPaint.isMaterial = true;
        truckPaint.MaterialLayerNumber = 1;
        truckPaint.materialToRender = Mats("Paint1", "Paint2");
        var vehicle = truck.AddComponent<SelectVehicle>();
        vehicle.largeCar = Obj("LargeTruck", truck);
        vehicle.smallCar = Obj("SmallTruck", truck);
        truck.AddComponent<SirenScript>().siren = Enumerable.Range(1, 4).Select(i => Obj("SirenLight" + i, truck)).ToArray();
        gpm.mainCam = Obj("CarCamera", z: -10);
        gpm.mainCam.AddComponent<SmoothFollowCSharp>().target = truck.transform;

        var canvas = gpm.mainCanvas = Obj("MainCanvas");
        gpm.carControls = Obj("CarControls", canvas);
        // RobotControls starts hidden under the canvas, leaving the car controls showing; the
        // change button starts with the buttons sprite.
        gpm.roboControls = Obj("RobotControls", canvas, false);
        gpm.changeControlsBtn = Obj("ChangeControlsButton", canvas);
        gpm.steeringBtn = new Sprite { name = "SteeringSprite" };
        gpm.ButtonBtn = new Sprite { name = "ButtonsSprite" };
        gpm.changeControlsBtn.AddComponent<Image>().sprite = gpm.ButtonBtn;
        gpm.pickGarbageBtn = Obj("PickGarbageButton", canvas, false);
        gpm.pickGarbageBtn2 = Obj("PickGarbageButton2", canvas, false);
        var dialog = gpm.dialogScript = Obj("Dialog", active: false).AddComponent<DialogScript>();
        dialog.gpm = gpm;
        dialog.objBox = Obj("ObjectiveBox", canvas, false);
        dialog.objText = dialog.objBox.AddComponent<Text>();
        gpm.radialProgressBar = Obj("RadialProgressBar");
        gpm.loadingBar = Obj("LoadingBar", gpm.radialProgressBar);
        // The bar starts empty.
        gpm.loadingBar.AddComponent<Image>().fillAmount = 0;
        gpm.radialProgressBar.AddComponent<RadialLoadingBar>().loadingBar = gpm.loadingBar.transform;

        gpm.pausePanel = Obj("PausePanel", active: false);
        gpm.pausePanel.AddComponent<MyTest>();
        gpm.levelFailPanel = Obj("LevelFailPanel", active: false);
        gpm.levelCompletePanel = Obj("LevelCompletePanel", active: false);
        // A child of the complete panel, so it shows only while that panel is active.
        gpm.nextBtn = Obj("NextButton", gpm.levelCompletePanel);
        gpm.confirmPanel = Obj("ConfirmPanel", active: false);
        gpm.rateUsPanel = Obj("RateUsPanel", active: false);
        gpm.unlockPanel = Obj("UnlockPanel", active: false);
        gpm.rewardText = Obj("RewardText", gpm.unlockPanel).AddComponent<Text>();
        gpm.time = Obj("Timer").AddComponent<Timer>();
        // 300 seconds, or 9000 frames of 1/30 s.
        gpm.time.timeLeft = 300;

        gpm.traffic = Obj("Traffic");
        // The traffic car is a child of Traffic, so toggling gpm.traffic toggles it; the tram
        // stands alone.
        Obj("TrafficCar", gpm.traffic, x: 30).AddComponent<StraightTraffic>();
        Obj("Tram", x: 40).AddComponent<StraightTram>();
        // The assignment inside the call sets gpm.garbageScene before Garbage parents objects
        // under it; the second set uses suffix 2 at x 80.
        gpm.GT = Garbage(gpm, gpm.garbageScene = Obj("GarbageScene", active: false), "", 50);
        gpm.GT2 = Garbage(gpm, gpm.garbageScene2 = Obj("GarbageScene2", active: false), "2", 80);

        var water = Obj("Water").AddComponent<MyParticleSystem>();
        water.gameObject.AddComponent<ParticleSystem>();
        water.gpm = gpm;
        // Only the high fire starts active; Spray's hits carry this object.
        water.fireHigh = Obj("FireHigh", x: 60);
        water.fireMedium = Obj("FireMedium", active: false, x: 60);
        water.fireLow = Obj("FireLow", active: false, x: 60);
        // Tags differ in case: "obstacle" for the obstacle at x 200, "End" for the end at x 300,
        // which is set as Arrow's MyLookAt target.
        Hazard(gpm, "Obstacle", "obstacle", 200);
        var end = Hazard(gpm, "End", "End", 300);
        gpm.arrow = Obj("Arrow", active: false);
        gpm.arrow.AddComponent<MyLookAt>().target = end.transform;
        gpm.arrow2 = Obj("Arrow2", active: false);
        gpm.arrow2.AddComponent<LookAtMe>().gpm = gpm;
        // Tower is built at the origin as the helicopter's target.
        Obj("Helicopter", x: 10).AddComponent<RotateAround>().target = Obj("Tower");
    }

    static GarbageTruck Garbage(GamePlayManager gpm, GameObject scene, string n, float x)
    {
        // One garbage setup laid out along z at the given x: for n "2" and x 80, GT2 sits at (80,
        // 0, 0), Hooks2 at z 1, TrashCan2 at z 3, Civilian2 at z 10.
        var gt = Obj("GT" + n, scene, x: x).AddComponent<GarbageTruck>();
        gt.gpm = gpm;
        gt.gameObject.AddComponent<Animator>();
        gt.hooks = Obj("Hooks" + n, gt.gameObject, x: x, z: 1);
        gt.trashCan = Obj("TrashCan" + n, scene, x: x, z: 3);
        // The civilian alone is tagged Human.
        gt.civilian = Obj("Civilian" + n, scene, tag: "Human", x: x, z: 10);
        gt.civilian.AddComponent<Animator>();
        var walk = gt.civilian.AddComponent<MyWayPoint>();
        walk.gpm = gpm;
        walk.speed = 2;
        walk.minDistance = 0.5f;
        walk.path = Obj("Path" + n, scene);
        // Two waypoints, a at z 7 then b at z 4, both under the path object.
        walk.waypoints = new[] { Obj("Waypoint" + n + "a", walk.path, x: x, z: 7), Obj("Waypoint" + n + "b", walk.path, x: x, z: 4) };
        return gt;
    }

    static Obstacles Hazard(GamePlayManager gpm, string name, string tag, float x)
    {
        // Each hazard gets its own Animator with isAnimator set, its own named material, and a
        // fresh FlashMaterial as materialToRender.
        var hazard = Obj(name, tag: tag, x: x).AddComponent<Obstacles>();
        hazard.gpm = gpm;
        hazard.isAnimator = true;
        hazard.gameObject.AddComponent<Animator>();
        // Setting material writes slot 0 of the renderer's single default slot.
        hazard.gameObject.AddComponent<MeshRenderer>().material = new Material { name = name + "Material" };
        hazard.materialToRender = new Material { name = "FlashMaterial" };
        return hazard;
    }
}
