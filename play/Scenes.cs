// The game's scenes, built in code: which objects exist, which scripts sit on them, how their fields
// are linked and which button calls which handler. Art and sound are blank named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a scene for Engine.BuildScene: index 0 is the main menu, 1 the ball shop, 2 the theme
/// choice and every other index the play level. Each builder makes objects with Make and adds game
/// scripts through Script, so their art fields get named placeholders. It then wires script fields
/// and button handlers straight to script members. Popups and panels are made hidden so scripts can
/// show them later. Engine.Load runs these builders while it is building, so Awake waits until the
/// whole scene exists and every field set here is in place before any script wakes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Any index other than 0, 1 or 2, negative ones included, builds the play level.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0)
            MainMenu();
        else if (level == 1)
            Shop();
        else if (level == 2)
            ThemeSelection();
        else
            Level();
    }

    static void MainMenu()
    {
        var music = Make("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "MenuMusic" };
        music.AddComponent<DoNDestroy>();
        music.AddComponent<GoogleAnalytics>();

        var menu = Make("Menu");
        var functions = Script<MainMenuFunctions>(menu);
        // The menu's own AudioSource serves as the script's Click sound.
        functions.Click = menu.AddComponent<AudioSource>();
        // The info, medals and quit panels start hidden, each with a close button wired to the
        // matching script method; MedalsCounter's three texts sit inside the medals panel.
        functions.InfoObj = Make("InfoObj", menu, false);
        MakeButton("InfoClose", functions.InfoObj, functions.InfoCloseMethod);
        functions.MedalsObj = Make("MedalsObj", menu, false);
        var medals = functions.MedalsObj.AddComponent<MedalsCounter>();
        medals.GBadgeTxt = MakeText("GoldMedals", functions.MedalsObj);
        medals.SBadgeTxt = MakeText("SilverMedals", functions.MedalsObj);
        medals.BBadgeTxt = MakeText("BronzeMedals", functions.MedalsObj);
        MakeButton("MedalsClose", functions.MedalsObj, functions.MedalsCloseMethod);
        functions.QuitObj = Make("QuitObj", menu, false);
        MakeButton("Quit", functions.QuitObj, functions.Quit);
        MakeButton("QuitClose", functions.QuitObj, functions.QuitCloseMethod);
        functions.LoadImg = Make("LoadImg", menu, false);
        // MakeButton always makes a shown object, so FreeCoins is hidden afterwards and starts off
        // screen.
        functions.FreeCoins = MakeButton("FreeCoins", menu, () => functions.ShowUnityAd()).gameObject;
        functions.FreeCoins.SetActive(false);
        var sound = Make("Sound", menu);
        // Sound is built by hand because its Image must be the script's SoundBtn, while its button
        // runs SoundToggle.
        functions.SoundBtn = sound.AddComponent<Image>();
        sound.AddComponent<Button>().onClick = functions.SoundToggle;
        MakeButton("Play", menu, functions.BallsSelection).gameObject.AddComponent<ButtonAnim>();
        MakeButton("Info", menu, functions.Info);
        MakeButton("Medals", menu, functions.Medals);
        MakeButton("RateUs", menu, functions.RateUs);
        MakeButton("MoreGames", menu, functions.MoreGames);
    }

    static void Shop()
    {
        // The carousel gets its Animation and AudioSource before BallsSelection is added to the
        // same object.
        var carousel = Make("Carousel");
        carousel.AddComponent<Animation>();
        carousel.AddComponent<AudioSource>();
        var shop = Script<BallsSelection>(carousel);
        shop.PreviousBtn = MakeButton("Previous", carousel, shop.PreviousAnim);
        shop.NextBtn = MakeButton("Next", carousel, shop.NextAnim);
        shop.BuyButton = MakeButton("Buy", carousel, shop.BuyBall);
        shop.SelectButton = MakeButton("Select", carousel, shop.SelectBall);
        MakeButton("Back", carousel, shop.MainMenu);
        MakeButton("FreeCoins", carousel, () => shop.ShowUnityAd());
        shop.CoinsText = MakeText("Coins", carousel);
        // PricePanel is shown and holds the Price text. NotEnoughMoney starts hidden, and its
        // Close button hides it again without any script method.
        shop.PricePanel = Make("PricePanel", carousel);
        shop.BallPrice = MakeText("Price", shop.PricePanel);
        shop.CharText = MakeText("Power", carousel);
        shop.NotEnoughMoney = Make("NotEnoughMoney", carousel, false);
        MakeButton("Close", shop.NotEnoughMoney, () => shop.NotEnoughMoney.SetActive(false));
        shop.LoadImage = Make("LoadImage", carousel, false);

        var store = Make("Store");
        store.AddComponent<Purchaser>();
        var iap = store.AddComponent<IAPManager>();
        // Each purchase button calls the IAPManager method of the same name; the Purchaser sits on
        // the same Store object.
        MakeButton("Coins100", store, iap.COINS100);
        MakeButton("Coins250", store, iap.COINS250);
        MakeButton("Coins500", store, iap.COINS500);
        MakeButton("Coins1000", store, iap.COINS1000);
        MakeButton("Coins5000", store, iap.COINS5000);
        MakeButton("NoAds", store, iap.NoAds);
    }

    static void ThemeSelection()
    {
        // Functions makes the shared UI root with a hidden LoadImg, used by both the theme choice
        // and the level.
        var functions = Functions();
        var ui = functions.gameObject;
        MakeButton("Day", ui, functions.DayLevel);
        MakeButton("SunShine", ui, functions.SunShineLevel);
        MakeButton("Night", ui, functions.NightLevel);
        MakeButton("Cartooni", ui, functions.CartooniLevel);
        MakeButton("Snow", ui, functions.SnowLevel);
        MakeButton("Rainy", ui, functions.RainyLevel);
        MakeButton("Fantasy", ui, functions.FanstasyLevel);
        MakeButton("Balls", ui, functions.BallsMenu);
    }

    // The seven themes (3 to 9) share one layout.
    static void Level()
    {
        var functions = Functions();
        var ui = functions.gameObject;
        functions.InfoPanel = Make("InfoPanel", ui, false);
        // The panel is hidden after HideInfo returns, whatever that handler does with it.
        MakeButton("HideInfo", functions.InfoPanel, () =>
        {
            functions.HideInfo();
            functions.InfoPanel.SetActive(false);
        });

        // Game Manager is a hidden root that StartScript receives as GameManager below. ScoreObj
        // is shown inside it, so the score appears only once the manager itself is shown.
        var manager = Make("Game Manager", null, false);
        var score = Script<ScoreManager>(manager);
        manager.AddComponent<AudioSource>();
        score.ScoreObj = Animated("ScoreObj", manager, true);
        score.scoreTxt = MakeText("Score", score.ScoreObj);
        score.CoinTxt = MakeText("Coins", manager);
        score.MedalsBg = Make("MedalsBg", manager, false);
        score.BronzeMedal = Animated("BronzeMedal", manager, false);
        score.SilverMedal = Animated("SilverMedal", manager, false);
        score.GoldMedal = Animated("GoldMedal", manager, false);
        // Three hidden objects, Fireworks1 to Fireworks3.
        score.fireworks = Enumerable.Range(1, 3).Select(i => Make("Fireworks" + i, manager, false)).ToArray();

        // The ball is turned so that its own up, along which it rolls, is the track's z.
        var sphere = Make("Sphere");
        // Traced through Quaternion's multiply, (90, 0, 0) turns (0, 1, 0) into (0, 0, 1). The z
        // step leaves the vector unchanged, and the x step gives y = cos 90 = 0 and z = sin 90 =
        // 1.
        sphere.transform.rotation.eulerAngles = new Vector3(90, 0, 0);
        sphere.AddComponent<Collider>();
        sphere.AddComponent<Renderer>();
        sphere.AddComponent<AudioSource>();
        sphere.AddComponent<Animation>();
        sphere.AddComponent<PlayerMovement>();
        var ball = Script<InitializingScript>(sphere);
        // Six textures named Ball1 to Ball6, so index 0 holds Ball1.
        ball.textures = Enumerable.Range(1, 6).Select(i => new Texture { name = "Ball" + i }).ToArray();
        // Four life markers under UI, Life1 to Life4, of which only Life1 starts shown.
        ball.Chances = Enumerable.Range(1, 4).Select(i => Make("Life" + i, ui, i == 1)).ToArray();
        ball.FireParticle = Make("Fire", sphere, false);
        ball.LightC = Make("CoinLight", sphere, false);
        // The spawn point is a shown root at height 30, shared with CylinderRotation's spawner and
        // TreeInitialization.
        ball.spawnPoint = Make("SpawnPoint");
        ball.spawnPoint.transform.position = new Vector3(0, 30, 0);
        ball.MenuPanel = Make("MenuPanel", ui);
        ball.GameOverTag = Animated("GameOver", ui, true);
        ball.HighscoreTxt1 = MakeText("ScoreLabel", ball.GameOverTag);
        ball.HighscoreTxt2 = MakeText("ScoreValue", ball.GameOverTag);
        ball.HighscoreTxt3 = MakeText("BestLabel", ball.GameOverTag);
        ball.HighscoreTxt4 = MakeText("BestValue", ball.GameOverTag);
        ball.BestImg = Animated("BestImg", ball.GameOverTag, false);
        MakeButton("Replay", ball.GameOverTag, functions.ReloadLevel);
        MakeButton("Themes", ball.GameOverTag, functions.ThemeSelection);
        MakeButton("Balls", ball.GameOverTag, functions.BallsMenu);
        ball.RateUsPanel = Make("RateUsPanel", ui, false);
        MakeButton("RateUs", ball.RateUsPanel, functions.RateUs);
        ball.SaveLifePop = Make("SaveLifePop", ui, false);
        // Both popup buttons run their handler first and then hide the popup.
        MakeButton("SaveLife", ball.SaveLifePop, () =>
        {
            ball.SaveLife();
            ball.SaveLifePop.SetActive(false);
        });
        MakeButton("NoThanks", ball.SaveLifePop, () =>
        {
            ball.NoSaveLife();
            ball.SaveLifePop.SetActive(false);
        });
        ball.CountDownText = MakeText("CountDown", ui, false);
        // One hidden object serves as both the multiplier and the magnet effect, and one
        // AudioSource as both collection sounds. Both fields of each pair hold the same instance.
        ball.MultiplierColEffect = ball.MagnetColEffect = Make("PowerUpEffect", null, false);
        ball.MultiplierCollectionSound = ball.MagnetCollectionSound = Make("PowerUpSound").AddComponent<AudioSource>();
        ball.MultiplierBar = Make("MultiplierBar", ui, false);
        // Each bar's Image is the script's fill indicator, and Print shows its fill amount.
        ball.slider2x = ball.MultiplierBar.AddComponent<Image>();
        ball.Magnetbar = Make("MagnetBar", ui, false);
        ball.magnet = ball.Magnetbar.AddComponent<Image>();

        // The cylinder's ball and spawner are the sphere and the spawn point built above.
        var cylinder = Script<CylinderRotation>(Make("Cylinder"));
        cylinder.ball = sphere;
        cylinder.spawner = ball.spawnPoint;

        var start = Make("Start").AddComponent<StartScript>();
        start.GameManager = manager;
        start.PlayBtn = MakeButton("Play", ball.MenuPanel, start.GameStart);
        start.LeftBtn = MakeButton("Left", ball.MenuPanel, cylinder.goLeft);
        start.RightBtn = MakeButton("Right", ball.MenuPanel, cylinder.goRight);
        // Left and Right start not interactable, while Play is usable at once.
        start.LeftBtn.interactable = start.RightBtn.interactable = false;
        start.CoinTxt = MakeText("CoinTotal", ui);

        var camera = Make("Camera");
        // The camera starts 4 up and 8 behind the origin, and FollowScript makes it follow the
        // sphere.
        camera.transform.position = new Vector3(0, 4, -8);
        camera.AddComponent<FollowScript>().player = sphere;

        var pool = Make("Pool").AddComponent<ObjectPoolerScript>();
        // Four hidden prefabs sit under Pool: the first with a Magnet, the second with a
        // Multiplier2x, the others with neither. Track is a shown root segment carrying both
        // power-ups.
        pool.pooledObjectType1 = Segment("Segment1", pool.gameObject, "Magnet");
        pool.pooledObjectType2 = Segment("Segment2", pool.gameObject, "Multiplier2x");
        pool.pooledObjectType3 = Segment("Segment3", pool.gameObject);
        pool.pooledObjectType4 = Segment("Segment4", pool.gameObject);
        Segment("Track", null, "Magnet", "Multiplier2x");

        var trees = Make("Trees");
        trees.AddComponent<Collider>();
        trees.AddComponent<TreeInitialization>().spawnPoint = ball.spawnPoint;
        var tree = Make("Tree");
        tree.transform.position = new Vector3(-6, 10, 12);
        tree.AddComponent<TreeMovement>();
        var setUp = Make("SetUp");
        setUp.AddComponent<Rigidbody>();
        setUp.AddComponent<SetUpMovement>();
    }

    // A track segment: a coin, an obstacle and a Respawn marker one after another, and its power-ups.
    // Shown only when it has no parent; under the pool it is a hidden prefab.
    static GameObject Segment(string name, GameObject parent, params string[] powerUps)
    {
        var segment = Make(name, parent, parent == null);
        // Pieces sit at local z 3, 6 and 9, and power-ups at 4.5, between the coin and the
        // obstacle. Two power-ups share that spot, as they do on Track.
        Tagged("Coin", segment, 3).AddComponent<CoinRotation>();
        // The obstacle keeps the tag Enemy but is renamed, so Named and Find reach it as Obstacle
        // while touch commands still use Enemy.
        Tagged("Enemy", segment, 6).name = "Obstacle";
        Tagged("Respawn", segment, 9);
        foreach (var powerUp in powerUps)
            Tagged(powerUp, segment, 4.5f);
        return segment;
    }

    static GameObject Tagged(string tag, GameObject segment, float z)
    {
        // Each piece is named after its tag and carries a Collider, which Game.Touch hands to the
        // other side of a contact.
        var obj = Make(tag, segment);
        obj.tag = tag;
        // The position is local, so it is measured from the segment wherever the segment is
        // placed.
        obj.transform.localPosition = new Vector3(0, 0, z);
        obj.AddComponent<Collider>();
        return obj;
    }

    static GameObject Animated(string name, GameObject parent, bool active)
    {
        var obj = Make(name, parent, active);
        obj.AddComponent<Animation>();
        return obj;
    }

    static UIFUNCTIONS Functions()
    {
        var ui = Make("UI");
        var functions = Script<UIFUNCTIONS>(ui);
        functions.LoadImg = Make("LoadImg", ui, false);
        return functions;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        // Every object starts as a root, is moved under parent when one is given, and then gets
        // its own shown or hidden state.
        var obj = new GameObject(name);
        if (parent != null)
            obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        // The handler is assigned, not added, so it replaces whatever onClick held.
        button.onClick = onClick;
        return button;
    }

    static Text MakeText(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Text>();

    // Adds a script and gives each of its empty clip, sound, sprite and texture fields a blank placeholder named after the field.
    static T Script<T>(GameObject obj) where T : MonoBehaviour, new()
    {
        var script = obj.AddComponent<T>();
        var art = new[] { typeof(AnimationClip), typeof(AudioClip), typeof(Sprite), typeof(Texture) };
        // Only public fields whose declared type is exactly one of these four and that are still
        // null get a placeholder. For example, a public AudioClip field named Jump would get an
        // AudioClip named Jump.
        foreach (var field in typeof(T).GetFields().Where(f => art.Contains(f.FieldType) && f.GetValue(script) == null))
        {
            // Each placeholder comes from its type's parameterless constructor, so it carries only
            // its name.
            var placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            placeholder.name = field.Name;
            field.SetValue(script, placeholder);
        }
        return script;
    }
}
