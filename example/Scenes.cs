/*
 * Builds the Game and Store scenes in code. Register hands each builder to Engine.AddScene under
 * the name Program loads. A builder creates objects with Obj, Ui and Text, attaches components
 * with Add, whose name/value pairs go to Engine.Set, and wires callbacks by wrapping lambdas in
 * UnityEvents with On. Game assembles the camera, skull, tower, HUD with two control modes, base
 * manager, soul generators, feedback, countdown, loading canvas and the game-over and settings
 * menus. Store assembles a turning skull preview and a database of skins and hats for StoreUI.
 * Objects that start hidden are deactivated after their children and handlers exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Game and Store scenes, built in code as their scene files would hold them (the scenes were
/// never written). Art and sound are blank placeholders: named sprites, textures and silent clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Souls are put on this layer, and BaseManager's detection mask is built from it as 1 &lt;&lt;
    /// 8, which is 256, so the two stay in step.
    /// </summary>
    public const int DetectionLayer = 8;
    // One soul's worth of goal distance; the tower's separation and the skull's step match it.
    const float Step = 21.2f;

    /// <summary>
    /// Each builder is passed as a delegate under the scene name that Program's Load uses.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Game", Game);
        Engine.AddScene("Store", Store);
    }

    static void Game()
    {
        GameObject cameraObject = Obj("MainCamera", null, 0, 0, -10);
        cameraObject.tag = "MainCamera";
        // Orthographic size 30 for the Game camera; the Store camera keeps its defaults.
        Add<Camera>(cameraObject, ("orthographicSize", 30f));
        // Its target is set further down, once the skull exists.
        CameraFollow follow = Add<CameraFollow>(cameraObject, ("smoothSpeed", 10f));
        Add<CameraControl>(cameraObject);

        // Both builders call Sound, so each scene gets its own sound controller and sources.
        Sound();

        GameObject skullObject = Obj("Skull", null, 0, 0, 0);
        // The Damage tag matches the damageTag given to every soul prefab in Soul<T>.
        skullObject.tag = "Damage";
        Add<Collider>(skullObject, ("radius", 1f));
        // The Animator is created inline and handed to the Skull as a field value.
        Skull skull = Add<Skull>(skullObject, ("animator", Add<Animator>(skullObject)), ("step", Step));
        Transform center = Obj("Center", skullObject.transform).transform;
        // The skull's particles: a goal shows their burst for its time.
        GameObject skullParticles = Obj("SkullParticles", skullObject.transform);
        Add<ParticleSystem>(skullParticles);
        GameObject burst = Obj("SkullBurst", skullParticles.transform);
        // ParticleTime sits on the burst child, and burst is deactivated only after both
        // components are added; ParticleTime.Show activates it again and hides it after its time.
        SoulParticle soulParticle = Add<SoulParticle>(skullParticles, ("particle", Add<ParticleTime>(burst, ("particles", Add<ParticleSystem>(burst)))));
        burst.SetActive(false);
        // A dark soul above and beside the skull: it turns to the skull when the countdown ends.
        GameObject darkObject = Obj("DarkSoul", null, 15, 15, 0);
        Add<Rigidbody>(darkObject);
        DarkSoul dark = Add<DarkSoul>(darkObject, ("target", skullObject.transform), ("speed", 1f));
        // Set after creation, because the skull did not exist when CameraFollow was added.
        Engine.Set(follow, "targetTransform", skullObject.transform);

        GameObject towerObject = Obj("Tower");
        var towers = new List<GameObject>();
        // The pieces hang one below another, Step apart: y = -1, -22.2 and -43.4.
        for (int i = 0; i < 3; i++)
            towers.Add(Obj("TowerPiece" + (i + 1), towerObject.transform, 0, -1 - i * Step));
        // TowerTop is a child of Tower placed at the world origin, since Obj positions objects in
        // world space.
        TowerGrowing tower = Add<TowerGrowing>(towerObject, ("towers", towers), ("fogMaterial", new Material("Fog")), ("separation", Step),
            ("HighestPositionObject", Obj("TowerTop", towerObject.transform).transform), ("fogEnd", 60f));
        GameObject goal = Obj("GoalMarker");

        // The HUD, its progress bar and the two ways of drawing.
        Transform hud = Ui("HUD", null, 540, 960, 1080, 1920).transform;
        // UI coordinates are screen pixels in a 1080 by 1920 frame centred at (540, 960); the
        // progress bar sits near the top at y = 1800.
        Image progress = Add<Image>(Ui("Progress", hud, 540, 1800, 800, 40));
        var lives = new GameObject[3];
        // Life icons at x = 80, 170 and 260, 90 pixels apart.
        for (int i = 0; i < 3; i++)
            lives[i] = Ui("Life" + (i + 1), hud, 80 + i * 90, 1860, 80, 80);
        TextMeshProUGUI coins = Text("Coins", hud, 950, 1860, "0");
        // The HUDUpdater added here is fetched back with GetComponent further down for the loading
        // canvas.
        Add<HUDUpdater>(hud.gameObject, ("pointsText", Text("Points", hud, 540, 1860, "0")), ("levelText", Text("Level", hud, 540, 1740, "1")),
            ("livesImage", lives), ("coinsText", coins));

        GameObject gestureArea = Ui("GestureArea", hud, 540, 900, 1080, 1200);
        Add<GestureDetection>(gestureArea);

        GameObject gestureButtons = Ui("GestureButtons", hud, 540, 150, 1080, 300);
        GestureUI gestureUI = gestureButtons.AddComponent<GestureUI>();
        RectTransform buttons = (RectTransform)Ui("Buttons", hud, 540, 150, 600, 300).transform;
        // Obj positions in world space, so the offsets are added to 540 and 150 by hand: Line at
        // (340, 300), V at (540, 350), Circle at (740, 300). Each type is one of the three names
        // also given to GestureMain.
        foreach (var (name, x, y) in new[] { ("Line", -200f, 150f), ("V", 0f, 200f), ("Circle", 200f, 150f) })
            Add<ButtonGesture>(Ui("Button" + name, buttons, 540 + x, 150 + y, 150, 150), ("type", name), ("gestureManager", gestureUI));
        RectTransform lineTarget = (RectTransform)Ui("LineTarget", hud, 540, 150, 10, 10).transform;
        // The line runs from the buttons container to LineTarget.
        GameObject lineObject = Obj("Line", hud);
        LineDrawing line = Add<LineDrawing>(lineObject, ("line", Add<LineRenderer>(lineObject)), ("start", buttons), ("target", lineTarget));
        // GestureUI gets its fields only now, after the buttons that reference it and the line
        // exist.
        Engine.Set(gestureUI, "buttonsContainer", buttons);
        Engine.Set(gestureUI, "animator", Add<Animator>(gestureButtons));
        Engine.Set(gestureUI, "lineTarget", lineTarget);
        Engine.Set(gestureUI, "line", line);

        // Drawing on the area and the symbol buttons are two control modes; one stays chosen.
        BtnGroup modes = Add<BtnGroup>(Obj("ModeGroup", hud));
        // DrawMode shows the drawing area and hides the buttons; ButtonsMode does the reverse.
        // Both share one BtnGroup, which resets every member but the clicked one, and only
        // DrawMode has pressAtStart set.
        Button("DrawMode", hud, 100, 1600, () => { gestureArea.SetActive(true); gestureButtons.SetActive(false); }, ("group", modes), ("autoReset", false), ("pressAtStart", true));
        Button("ButtonsMode", hud, 250, 1600, () => { gestureArea.SetActive(false); gestureButtons.SetActive(true); }, ("group", modes), ("autoReset", false));

        // Each curve has two keys; speed, for example, goes from (1, 2) to (10, 5). A reached goal
        // calls tower.SetMaterial with Step, makes the dark soul interact and turns on the skull's
        // burst particles.
        Add<BaseManager>(Obj("BaseManager"), ("detectionMask", (LayerMask)(1 << DetectionLayer)), ("camera", follow), ("center", center), ("skull", skull),
            ("speedCurve", Curve("Speed", 1, 2, 10, 5)), ("distanceCurve", Curve("Distance", 1, 3, 10, 10)), ("goalPrefab", goal), ("multiplier", 1f),
            ("image", progress), ("towerGrowing", tower), ("radius", 22f),
            ("OnGoalReachedEvent", On(() => { tower.SetMaterial(Step); dark.Interact(); soulParticle.EnableParticles(true); })));

        var gestures = new List<GestureMain.GestureDefinition>();
        // The same three names as the symbol buttons, each with its own symbol sprite.
        foreach (string name in new[] { "Line", "V", "Circle" })
            gestures.Add(new GestureMain.GestureDefinition { gestureClass = name, sprite = new Sprite("Symbol" + name) });
        Add<GestureMain>(Obj("GestureMain"), ("gestures", gestures));
        // Index 2 is the coin soul.
        Add<SessionManager>(Obj("SessionManager"), ("souls", new[] { new Sprite("SoulBlue"), new Sprite("SoulGreen"), new Sprite("SoulGold") }));

        // Soul<Boss> compiles only because Boss derives from LightSoul. SpawnTime falls from 3 at
        // key 1 to 1.5 at key 10; BossTime has a single key, so it evaluates to 40 everywhere.
        Add<BaseGenerator>(Obj("SoulGenerator"), ("souls", Soul<LightSoul>("Soul")), ("height", skullObject.transform), ("spawnTime", Curve("SpawnTime", 1, 3, 10, 1.5f)));
        Add<BaseGenerator>(Obj("BossGenerator"), ("souls", Soul<Boss>("Boss")), ("height", skullObject.transform), ("spawnTime", Curve("BossTime", 1, 40)));

        DamageUI damage = Add<DamageUI>(Obj("DamageUI", hud), ("canvasGroup", Add<CanvasGroup>(Obj("DamageFlash", hud))));
        GameObject particle = Obj("Particle");
        // The particle is configured once, then made into a prefab and pooled for VisualFeedBack.
        Add<ParticleTime>(particle, ("particles", Add<ParticleSystem>(particle)), ("time", 0.5f));
        // VisualFeedBack gets its own CoinsFeedback, aimed at the HUD coins label.
        Add<VisualFeedBack>(Obj("Feedback"), ("coinsFeedback", CoinsFeedback(coins.transform, hud)), ("particles", Pool(Engine.Prefab(particle))),
            ("comboText", Text("Combo", hud, 540, 1200, "")), ("damageUI", damage));

        GameObject countDown = Ui("CountDown", hud, 540, 960, 1080, 1920);
        TextMeshProUGUI countText = Text("CountDownText", hud, 540, 960, "");
        // The countdown starts at 3 and, when it finishes, initializes the dark soul.
        Add<CountDown>(countDown, ("starting", 3), ("text", countText), ("image", Add<Image>(countDown)), ("canvasGroup", Add<CanvasGroup>(countDown)),
            ("textCanvasGroup", Add<CanvasGroup>(countText.gameObject)), ("OnFinished", On(dark.Initialize)));

        CanvasLoading loading = Loading();
        HUDUpdater hudUpdater = hud.GetComponent<HUDUpdater>();
        // The restart button fades the loading canvas out, and its OnFadeOut restarts the level
        // through the HUDUpdater.
        Engine.Set(loading, "OnFadeOut", On(hudUpdater.RestartLevel));

        GameObject gameOver = Ui("GameOver", hud, 540, 960, 800, 1000);
        GameObject highScoreMessage = Text("HighScoreMessage", gameOver.transform, 540, 1300, "New high score!").gameObject;
        GameObject rateMenu = Text("RateMenu", gameOver.transform, 540, 600, "Rate the game?").gameObject;
        GameOverMenu gameOverMenu = Add<GameOverMenu>(gameOver, ("txtPlayerScore", Text("Score", gameOver.transform, 540, 1100, "")),
            ("txtHighScore", Text("HighScore", gameOver.transform, 540, 1000, "")), ("highScoreMessage", highScoreMessage), ("RateMenu", rateMenu));
        // The rate menu is a pop-up: Ok records the rating and closes it, Later only closes it.
        WindowNavigator rateNavigator = Add<WindowNavigator>(rateMenu, ("isPopUp", true), ("onOk", On(() => { gameOverMenu.Rate(); rateMenu.SetActive(false); })),
            ("onCancel", On(() => rateMenu.SetActive(false))));
        Button("RateOk", rateMenu.transform, 440, 500, rateNavigator.Ok);
        Button("RateLater", rateMenu.transform, 640, 500, rateNavigator.Cancel);
        // Both start hidden, after the rate buttons are added under rateMenu.
        highScoreMessage.SetActive(false);
        rateMenu.SetActive(false);
        // The restart button shows when the menu's animation ends.
        GameObject restart = Button("Restart", gameOver.transform, 540, 700, loading.FadeOut).gameObject;
        restart.SetActive(false);
        // The Show state gets a Finished event at 0.5 s, and MenuFinished's OnFinished shows the
        // restart button.
        Add<Animator>(gameOver, ("defaultState", "Show")).AddEvent("Show", 0.5f, "Finished");
        Add<MenuFinished>(gameOver, ("OnFinished", On(() => restart.SetActive(true))));
        gameOver.SetActive(false);
        // The menu opens on the skull's death and fills in its scores at that moment.
        Engine.Set(skull, "OnDeath", On(() => { gameOver.SetActive(true); gameOverMenu.SetScores(); }));

        // Escape opens the settings pop-up; Escape again closes it.
        MusicPlayer music = Add<MusicPlayer>(Obj("Music"), ("playAtStart", true), ("musicTag", "Game"));
        GameObject settings = Ui("Settings", hud, 540, 960, 600, 400);
        Add<WindowNavigator>(settings, ("isPopUp", true), ("onCancel", On(() => settings.SetActive(false))));
        // The switches sit at y = 800 and 1100 and are keyed by sfx and music.
        Switch("SoundSwitch", settings.transform, 800, "sfx", () => music.SetActiveSound(true), () => music.SetActiveSound(false));
        Switch("MusicSwitch", settings.transform, 1100, "music", () => music.SetActiveMusic(true), () => music.SetActiveMusic(false));
        settings.SetActive(false);
        Add<WindowNavigator>(Obj("Navigation"), ("isMain", true), ("onCancel", On(() => settings.SetActive(true))));

        Add<DontDestroy>(Obj("EventSystem"));
    }

    static void Store()
    {
        GameObject cameraObject = Obj("MainCamera", null, 0, 0, -10);
        cameraObject.tag = "MainCamera";
        // No follow or camera control in Store.
        Add<Camera>(cameraObject);
        Sound();

        Transform canvas = Ui("Canvas", null, 540, 960, 1080, 1920).transform;
        GameObject skull = Obj("SkullPreview");
        // The preview turns about the up axis at speed 30; hats mount on its child at world (0, 1,
        // 0).
        Add<RotateObject>(skull, ("rotationAxis", Vector3.up), ("speed", 30f));
        GameObject hats = Obj("Hats", skull.transform, 0, 1);
        StoreDataBase database = ScriptableObject.CreateInstance<StoreDataBase>();
        // Bone costs 0 and is always purchased; Gold costs 20, Crown 15 and Horns 30. Skins carry
        // a texture, hats a prefab.
        database.skins.Add(Item("Bone", 0, Add<SkinContent>(Obj("BoneSkin"), ("texture", new Texture("BoneTexture"))), true));
        database.skins.Add(Item("Gold", 20, Add<SkinContent>(Obj("GoldSkin"), ("texture", new Texture("GoldTexture")))));
        database.hats.Add(Item("Crown", 15, Add<HatContent>(Obj("CrownHat"), ("hatPrefab", Engine.Prefab(Obj("Crown"))))));
        database.hats.Add(Item("Horns", 30, Add<HatContent>(Obj("HornsHat"), ("hatPrefab", Engine.Prefab(Obj("Horns"))))));

        TextMeshProUGUI coins = Text("Coins", canvas, 950, 1860, "0");
        GameObject noCoins = Text("NoCoins", canvas, 540, 400, "Not enough coins").gameObject;
        // Shown only through StoreUI's OnCoinsFinished event.
        noCoins.SetActive(false);
        GameObject itemName = Obj("ItemName", canvas, 0, 3);
        // Purchase, Equip and the Equipped label share one spot at (540, 500).
        GameObject purchase = Ui("Purchase", canvas, 540, 500, 300, 120), equip = Ui("Equip", canvas, 540, 500, 300, 120), adReward = Ui("AdReward", canvas, 540, 200, 300, 120);
        StoreUI store = Add<StoreUI>(Obj("Store"), ("database", database), ("itemName", Add<TextMeshPro>(itemName)), ("itemCost", Text("ItemCost", canvas, 540, 700, "")),
            ("btnPurchase", purchase), ("btnEquip", equip),
            ("equipped", Text("Equipped", canvas, 540, 500, "Equipped").gameObject), ("costContainer", Ui("CostContainer", canvas, 540, 700, 300, 100)),
            ("textCoins", coins), ("OnCoinsFinished", On(() => noCoins.SetActive(true))), ("coinsFeedback", CoinsFeedback(coins.transform, canvas)),
            ("coinsOrigin", adReward.transform), ("animator", Add<Animator>(skull)),
            ("skullMaterial", new Material("Skull")), ("hats", hats));
        Button("Next", canvas, 900, 960, store.NextItem);
        Button("Prev", canvas, 180, 960, store.PrevItem);
        Button(purchase, store.PurchaseItem);
        Button(equip, store.Equip);
        Button(adReward, store.CoinsFromAd);
        // Its return value is unused; nothing in Store listens to the fade.
        Loading();
    }

    /// <summary>The sound controller with its tags, one silent clip each, and its pooled sources.</summary>
    static void Sound()
    {
        GameObject sound = Obj("Sound");
        GameObject source = Obj("SfxSource");
        Add<AudioSource>(source);
        // One SfxSource object becomes a pooled prefab; three named sources sit under Sound.
        SoundController controller = Add<SoundController>(sound, ("sfxSources", Pool(Engine.Prefab(source))),
            ("swipe", Add<AudioSource>(Obj("Swipe", sound.transform))), ("mainMusic", Add<AudioSource>(Obj("MainMusic", sound.transform))),
            ("secondaryMusic", Add<AudioSource>(Obj("SecondaryMusic", sound.transform))));
        // Six effect groups, each with one clip named after its tag in lower case; LevelUp, for
        // example, gives levelup.
        foreach (string tag in new[] { "Button", "Ok", "Combo", "Fail", "LevelUp", "Laugh" })
            SoundGroup(controller, "sounds", tag, new AudioClip(tag.ToLowerInvariant(), 0.3f));
        SoundGroup(controller, "music", "Game", new AudioClip("game-music", 60f));
    }

    static void SoundGroup(SoundController controller, string list, string tag, AudioClip clip)
    {
        // Reads the private instance field named by list through reflection and treats it as an
        // IList; GetField gives null for an unknown name, so this line throws.
        IList groups = (IList)typeof(SoundController).GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
        // The element type comes from the list's first generic argument, so the field must be a
        // generic list. One group is created, given its tag and a one-clip array, and appended.
        object group = System.Activator.CreateInstance(groups.GetType().GetGenericArguments()[0]);
        Engine.Set(group, "tag", tag);
        Engine.Set(group, "sounds", new[] { clip });
        groups.Add(group);
    }

    /// <summary>A soul prefab: its sprite, its symbol on a background, a collider on the detection layer.</summary>
    static SinglePool Soul<T>(string name) where T : LightSoul
    {
        GameObject soul = Obj(name);
        // Puts the soul on the layer that BaseManager's mask selects.
        soul.layer = DetectionLayer;
        Add<Rigidbody>(soul);
        Add<Collider>(soul);
        SpriteRenderer background = Add<SpriteRenderer>(Obj("SymbolBackground", soul.transform));
        background.sprite = new Sprite("SymbolBackground");
        // Every soul gets value 1 and the Damage tag the skull carries; its die state calls
        // OnDieFinished at 0.5 s.
        Add<T>(soul, ("damageTag", "Damage"), ("value", 1), ("spriteRenderer", Add<SpriteRenderer>(soul)), ("gestureBackground", background),
            ("gesture", Add<SpriteRenderer>(Obj("Symbol", soul.transform))), ("animator", Add<Animator>(soul).AddEvent("die", 0.5f, "OnDieFinished")));
        // The configured object becomes the pool's prefab.
        return Pool(Engine.Prefab(soul));
    }

    static CoinsFeedback CoinsFeedback(Transform target, Transform parent)
    {
        // Coins are 40 by 40 UI objects from a pool. Both scenes pass their own coins label as
        // coinTarget.
        return Add<CoinsFeedback>(Obj("CoinsFeedback"), ("coinTarget", target), ("parent", parent), ("coinsPool", Pool(Engine.Prefab(Ui("Coin", null, 0, 0, 40, 40)))));
    }

    static CanvasLoading Loading()
    {
        GameObject loading = Ui("CanvasLoading", null, 540, 960, 1080, 1920);
        // The default state is In; In and Out each get an event at 0.5 s, OnFadeInFinished and
        // OnFadeOutFinished.
        Animator animator = Add<Animator>(loading, ("defaultState", "In")).AddEvent("In", 0.5f, "OnFadeInFinished").AddEvent("Out", 0.5f, "OnFadeOutFinished");
        return Add<CanvasLoading>(loading, ("animator", animator));
    }

    static void Switch(string name, Transform parent, float y, string key, UnityAction on, UnityAction off)
    {
        GameObject obj = Ui(name, parent, 540, y, 200, 60);
        Scrollbar scrollbar = Add<Scrollbar>(obj);
        // The fill is a 190 by 60 child inside the 200 by 60 switch; the switch starts on and
        // loads its state under key.
        SwitchBtn button = Add<SwitchBtn>(obj, ("fill", Ui(name + "Fill", obj.transform, 540, y, 190, 60).transform), ("isOn", true), ("transitionSpeed", 0.1f),
            ("loadStateFrom", key), ("OnEvent", On(on)), ("OffEvent", On(off)));
        // Any change of the scrollbar value calls ChangeValue; the new value itself is ignored.
        scrollbar.onValueChanged.AddListener(value => button.ChangeValue());
    }

    static BtnBehaviour Button(string name, Transform parent, float x, float y, UnityAction onClick, params (string, object)[] fields)
    {
        // Named buttons are 200 by 120.
        return Button(Ui(name, parent, x, y, 200, 120), onClick, fields);
    }

    static BtnBehaviour Button(GameObject obj, UnityAction onClick, params (string, object)[] fields)
    {
        // The press and over offsets and OnClick are set first and the extra fields after them, so
        // a caller's value for the same name is set last.
        BtnBehaviour button = Add<BtnBehaviour>(obj, ("press", new Vector3(0, -10)), ("over", new Vector3(0, 5)), ("OnClick", On(onClick)));
        foreach (var (field, value) in fields)
            Engine.Set(button, field, value);
        return button;
    }

    static StoreItem Item(string name, int cost, ItemContent content, bool alwaysPurchased = false)
    {
        // The description repeats the name.
        return new StoreItem { name = name, cost = cost, content = content, alwaysPurchased = alwaysPurchased, description = name };
    }

    static SinglePool Pool(GameObject prefab)
    {
        // Engine.Set hands back the object it was given, typed here as SinglePool.
        return Engine.Set(new SinglePool(), "prefab", prefab);
    }

    static CurveSaved Curve(string name, params float[] timesAndValues)
    {
        // Values come as time/value pairs, so (1, 2, 10, 5) makes keys (1, 2) and (10, 5); an odd
        // trailing value is dropped by the integer division.
        var keys = new Keyframe[timesAndValues.Length / 2];
        for (int i = 0; i < keys.Length; i++)
            keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
        CurveSaved curve = ScriptableObject.CreateInstance<CurveSaved>();
        curve.curveName = name;
        curve.curve = new AnimationCurve(keys);
        return curve;
    }

    static UnityEvent On(UnityAction action)
    {
        var e = new UnityEvent();
        e.AddListener(action);
        return e;
    }

    static T Add<T>(GameObject obj, params (string, object)[] fields) where T : Component
    {
        // Fields are applied in the order given, after the component is added.
        T component = obj.AddComponent<T>();
        foreach (var (field, value) in fields)
            Engine.Set(component, field, value);
        return component;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        // The parent is set first, then the position, which is in world space, so children are
        // placed in world coordinates and not relative to their parent.
        obj.transform.SetParent(parent);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>A UI object; its position is in screen pixels, as a pointer's.</summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject obj = Obj(name, parent, x, y);
        obj.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return obj;
    }

    static TextMeshProUGUI Text(string name, Transform parent, float x, float y, string text)
    {
        // Labels are 300 by 80.
        TextMeshProUGUI label = Ui(name, parent, x, y, 300, 80).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }
}
