// The host's part of the start: builds in code the objects that each scene's scripts look up (no
// scene files; sprites, sounds and textures are blank placeholders with names) and registers the
// five scenes the scripts load.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects and wires their fields: Engine holds back Awake while a
/// builder runs and wakes the root objects once it returns.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These are the names the scripts ask to load; LoadScene only logs an error for a name not
        // registered here.
        Engine.Register("Splash", Splash);
        Engine.Register("MainMenu", MainMenu);
        // Vehicleselect and LevelSelection each get a fresh screen-sized canvas and the same
        // builders the main menu uses for its canvases 1 and 2.
        Engine.Register("Vehicleselect", () => LionScreen(NewCanvas("Canvas")));
        Engine.Register("LevelSelection", () => LevelScreen(NewCanvas("Canvas")));
        // Only Level1 has a builder, so every level played gets this one layout.
        Engine.Register("Level1", Level);
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // A null parent makes a root object. Loading a scene destroys the root objects that are
        // not kept, and their children with them.
        go.transform.parent = parent;
        return go;
    }

    static GameObject Ui(string name, Transform parent)
    {
        var go = Make(name, parent);
        // Program.Size casts the transform to RectTransform, so any object that gets an Image is
        // made here rather than with Make.
        go.AddComponent<RectTransform>();
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// These assets carry only a name, which is what Program.Show prints for an image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    static Canvas NewCanvas(string name)
    {
        var go = Ui(name, null);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        return go.AddComponent<Canvas>();
    }

    static Camera NewCamera()
    {
        var go = Make("Main Camera");
        // Camera.main finds the first active object tagged MainCamera that has a Camera.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    static void Splash()
    {
        Make("Splash").AddComponent<Splash>();
        Make("LoadingScreen").AddComponent<LoadingScreen>().loadingTexture = new Texture { name = "loading" };
    }

    static void MainMenu()
    {
        var fly = NewCamera().gameObject.AddComponent<Flying_Camera>();
        fly.alltarget = Enumerable.Range(0, 4).Select(i => Make("Mount" + i).transform).ToArray();
        // The mounts lie along x, with Mount i at (10 i, 2, -5), so Mount2 is at (20, 2, -5); the
        // camera starts on Mount0.
        for (int i = 0; i < 4; i++) fly.alltarget[i].position = new Vector3(i * 10, 2, -5);
        fly.currentMount = fly.alltarget[0];
        fly.allcanvas = Enumerable.Range(0, 4).Select(i => Make("Backdrop" + i)).ToArray();

        var menu = Make("MainMenu").AddComponent<MainMenuBttn_Click>();
        menu.flyingCamera = fly;
        // This order fixes the indexes used below: 0 is the menu with score and sound button, 1
        // the lion choice, 2 the level choice and 3 the quit warning.
        menu.canv = new[] { "MenuCanvas", "LionCanvas", "LevelCanvas", "QuitCanvas" }.Select(NewCanvas).ToArray();
        menu.floatingCanvas = menu.canv.Select(c => c.transform).ToArray();
        Label("ScoreText", menu.canv[0].transform);
        menu.soudnBttn = Ui("SoundButton", menu.canv[0].transform).AddComponent<Image>();
        menu.soundBttnTexture = new[] { Art("sound_on"), Art("sound_off") };
        menu.bgSound = menu.gameObject.AddComponent<AudioSource>();
        // The panel starts inactive, so Show and taps skip it and its label until a script
        // activates it.
        menu.warning_panel = Ui("warning_panel", menu.canv[3].transform);
        menu.warning_panel.SetActive(false);
        Label("warning", menu.warning_panel.transform, "Quit the game?");
        // The menu's lion and level screens come from the same builders as the standalone scenes,
        // placed on canvases 1 and 2.
        menu.carSelection = LionScreen(menu.canv[1]);
        menu.levelselection = LevelScreen(menu.canv[2]);

        var lion = Make("MenuLion");
        lion.AddComponent<Animation>();
        lion.AddComponent<DelayAnimation>().roarSound = lion.AddComponent<AudioSource>();
    }

    static CarSelection LionScreen(Canvas canvas)
    {
        var root = canvas.transform;
        var cars = Ui("CarSelection", root).AddComponent<CarSelection>();
        cars.smooth = 5;
        cars.TotalCoin = Label("TotalCoin", root);
        cars.insufficient = Label("insufficient", root);
        cars.car = new[] { Art("lion1"), Art("lion2"), Art("lion3") };
        cars.car_ = Ui("car_", root).AddComponent<Image>();
        cars.lockIcon = new[] { Ui("lockIcon", root).AddComponent<Image>() };
        cars.buy = Ui("Buy", root).AddComponent<Button>();
        cars.BuyText = new[] { Label("BuyText", cars.buy.transform, "BUY").gameObject };
        cars.CostText = new[] { Label("CostText", Ui("Cost", root).transform).gameObject };
        cars.storePanel = Ui("storePanel", root);
        Label("store", cars.storePanel.transform, "Not enough coins: STORE");
        // Each bar stretches across one 100-wide parent; specsSize's negative widths cut it short.
        var bars = Ui("specs", root).transform;
        cars.specs = Enumerable.Range(1, 4).Select(i => Ui("spec" + i, bars).AddComponent<Image>()).ToArray();
        foreach (var bar in cars.specs.Select(b => b.rectTransform()))
        {
            bar.anchorMin = new Vector2(0, 0.5f);
            bar.anchorMax = new Vector2(1, 0.5f);
        }
        // Nothing here keeps a reference to Prev and Next; the call command finds them by name as
        // tapped buttons.
        Ui("Prev", root).AddComponent<Button>();
        Ui("Next", root).AddComponent<Button>();
        return cars;
    }

    static LevelSelection LevelScreen(Canvas canvas)
    {
        var levels = Ui("LevelSelection", canvas.transform).AddComponent<LevelSelection>();
        levels.minSwipeDistX = 50;
        levels.ExtraTexture = Enumerable.Range(1, 5).Select(i => Art("level_icon" + i)).ToArray();
        levels.btnContainer = Ui("btnContainer", canvas.transform).AddComponent<Image>();
        for (int i = 1; i <= 20; i++)
        {
            // Buttons are named 1_Level to 20_Level, but every child text is named Label. A call
            // command can tap a level button by its own name, while a lookup of Label finds only
            // the first object with that name.
            var button = Ui(i + "_Level", levels.btnContainer.transform);
            button.AddComponent<Image>().sprite = Art("level_button");
            button.AddComponent<Button>();
            Label("Label", button.transform);
        }
        return levels;
    }

    static void Level()
    {
        // Every level script sits on this one root, where the call command's search by type finds
        // it.
        var root = Make("GamePlay");
        root.AddComponent<AD>();
        root.AddComponent<soundControll>();
        root.AddComponent<TrollyManagement>();
        // 1 << 8 is 256, the mask for layer 8, which is the Ground's layer below; Physics.Raycast
        // tests mask & (1 << layer).
        root.AddComponent<LionControll>().moveSetting.ground = 1 << 8;
        var play = root.AddComponent<GamePlay>();
        play.gametype = GamePlay.GameType.Beta;
        // These targets are named CameraTarget1 to CameraTarget3 and are handed to the follow
        // camera at the end.
        var targets = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 3), new Vector3(0, 3, -2) }
            .Select((p, i) => { var t = Make("CameraTarget" + (i + 1), root.transform).transform; t.localPosition = p; return t; }).ToArray();
        play.arrow = Make("Arrow", root.transform);

        var canvas = NewCanvas("Canvas").transform;
        // play.UI is indexed by position: 0 LevelComplete to 6 Loading, 7 and 8 empty, 9 Hud, 10
        // Tutorial, 11 ExtraLife, 12 ExtraTime and 13 LifeHud. The indexes 3, 5, 9 and 13 used
        // below depend on this order.
        string[] panels = { "LevelComplete", "LevelFailed", "AllLevelsDone", "Paused", "TimeUp", "TimerHud", "Loading", null, null,
            "Hud", "Tutorial", "ExtraLife", "ExtraTime", "LifeHud" };
        play.UI = panels.Select(n => n == null ? null : Ui(n, canvas)).ToArray();
        // Every panel except Hud, TimerHud and LifeHud gets a title label; for example, Paused
        // gets PausedTitle reading Paused. The null slots are skipped.
        foreach (var panel in play.UI.Where(p => p != null && !p.name.EndsWith("Hud"))) Label(panel.name + "Title", panel.transform, panel.name);
        var ad = Ui("HouseAd", play.UI[3].transform);
        ad.AddComponent<Image>();
        // There are eight sprites because RandomAd picks an index from 0 to 7.
        ad.AddComponent<RandomAd>().adSprites = Enumerable.Range(0, 8).Select(i => Art("game" + i)).ToArray();
        Label("timer_txt", play.UI[5].transform).gameObject.AddComponent<timer>().gamePlay = play;
        foreach (var name in new[] { "parking_txt", "coin_txt", "Distance_mesh" }) Label(name, play.UI[9].transform);
        Label("FPS", play.UI[13].transform);
        // The health slider, the minimap and its button all live on LifeHud, index 13.
        play.healthSlider = Ui("health", play.UI[13].transform);
        play.healthSlider.AddComponent<Slider>();
        play.MiniMap = Ui("MiniMap", play.UI[13].transform);
        play.miniMap = play.MiniMap.AddComponent<bl_MiniMap>();
        play.miniMapButton = Ui("miniMapButton", play.UI[13].transform);
        Label("Label", play.miniMapButton.transform, "-");
        Label("score_txt", canvas);
        var area = Ui("TouchArea", canvas);
        area.AddComponent<Image>();
        area.AddComponent<ETCArea>();

        // The floor box spans -500 to 500 in x and z and -1 to 0 in y, so its top is at y 0.
        var ground = Make("Ground");
        ground.layer = 8;
        var floor = ground.AddComponent<Collider>();
        floor.center = new Vector3(0, -0.5f, 0);
        floor.size = new Vector3(1000, 1, 1000);
        play._EnemyPosition = Make("EnemyPosition");
        // There are 27 points in rows of five, 20 apart: point i sits at x = 20 (i / 5), z = 20 (i
        // % 5), so Point26 is at (100, 0, 20). AIAnimal walks to child waypointsNumber, which must
        // lie between 0 and 26.
        for (int i = 0; i < 27; i++)
        {
            var point = Make("Point" + i, play._EnemyPosition.transform);
            point.transform.position = new Vector3(i / 5 * 20, 0, i % 5 * 20);
            point.AddComponent<Renderer>();
        }
        play.EnemyContainer = Make("EnemyContainer");
        play.levelPropsPostion = Make("PropsPosition");

        // Prefabs sit under an inactive holder, so they never run themselves.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        // Instantiate copies each object's own active flag and leaves the copy without a parent,
        // so copies of these prefabs run even though the holder stays inactive.
        play.levelProps = Enumerable.Range(1, 20).Select(i => Make("Props" + i, prefabs.transform)).ToArray();
        play.Players = Enumerable.Range(1, 3).Select(i =>
        {
            var lion = Make("Lion" + i, prefabs.transform);
            lion.tag = "Player";
            lion.AddComponent<Rigidbody>();
            var reach = lion.AddComponent<Collider>();
            reach.isTrigger = true;
            // The reach box is 4 by 4 around the lion and spans y 0 to 2 above it. Lion counts an
            // AIAnimal's box entering it as in reach.
            reach.center = new Vector3(0, 1, 0);
            reach.size = new Vector3(4, 2, 4);
            // Instantiate points references inside the copied tree at the copies, but this
            // GamePlay lies outside it, so every copy shares the one original.
            lion.AddComponent<Lion>().gamePlay = play;
            var voice = lion.AddComponent<lionAudioControl>();
            voice.lionSound_1 = Sound("bite");
            voice.lionSound_2 = Sound("pounce");
            voice.lionSound_3 = Sound("run");
            Make("Lion", lion.transform).AddComponent<Animation>();
            return lion;
        }).ToArray();
        // There are seven animals, each with a solid unit box and a child Sight trigger spanning
        // 15 units each way. In a copy, PlayerDetect's link points to that copy's own AIAnimal.
        play.Enemy_ = new[] { "Zebra", "Deer", "Buffalo", "Antelope", "Boar", "Giraffe", "Gazelle" }.Select(name =>
        {
            var animal = Make(name, prefabs.transform);
            var ai = animal.AddComponent<AIAnimal>();
            ai.gamePlay = play;
            animal.AddComponent<AudioSource>();
            animal.AddComponent<bl_MiniMapItem>();
            animal.AddComponent<Collider>().center = new Vector3(0, 0.5f, 0);
            var sight = Make("Sight", animal.transform);
            var eyes = sight.AddComponent<Collider>();
            eyes.isTrigger = true;
            eyes.size = new Vector3(30, 2, 30);
            sight.AddComponent<PlayerDetect>().aianimal = ai;
            Make("Label", animal.transform).AddComponent<CameraFacingBillboard>();
            return animal;
        }).ToArray();

        var follow = NewCamera().gameObject.AddComponent<SmoothFollowCSharp>();
        // The camera starts on CameraTarget1, which is also target1.
        follow.target = follow.target1 = targets[0];
        follow.target2 = targets[1];
        follow.target3 = targets[2];
        Make("HitEffect").AddComponent<delete>();
    }
}
