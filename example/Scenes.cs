/*
 * Builds every scene of the game in code and names each one for Engine, then lets Player feed
 * input to whichever scene is loaded. Each scene method creates its GameObjects through a few
 * helpers (Obj, Label, Box, Coin, Row) and fills the inspector fields of the game's components
 * with objects made in the same method. Register has to run before Engine.Load, because a scene is
 * looked up by the name given to it here. Player sets the mouse, sends messages to named objects
 * and advances frames with Engine.Step.
 */
using UnityEngine;

/// <summary>
/// What the scene files would hold: each scene's objects, components, inspector fields, tags and
/// layers, built in code. Art is left blank: clips, sounds and meshes are named placeholders.
/// Player passes the player's input in: swipes, taps on buttons and mouse drags.
/// </summary>
public static class Scenes {
    /// <summary>
    /// These names are the ones Engine.Load and Application.LoadLevel are called with. Program
    /// starts on map by default, and GameManager.loadLevel goes back to map when a run ends.
    /// </summary>
    public static void Register() {
        Engine.AddScene("menu", Menu);
        Engine.AddScene("map", Map);
        Engine.AddScene("Track1", Track1);
        Engine.AddScene("shop", Shop);
        Engine.AddScene("dogshop", DogShop);
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent. With no
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// An empty text leaves the tk2dTextMesh's own text untouched. Pass active false to build a
    /// label that starts hidden.
    /// </summary>
    static tk2dTextMesh Label(string name, string text = "", Transform parent = null, bool active = true) {
        tk2dTextMesh label = Obj(name, parent).AddComponent<tk2dTextMesh>();
        if (text != "") label.text = text;
        label.gameObject.SetActive(active);
        return label;
    }

    /// <summary>
    /// Boxes sit on the ground: x and z place the object at y 0, and the collider's center is
    /// raised by half its height. For example, sy 3 gives a center of 1.5 and a span of y 0 to 3.
    /// The z center is 0, so a box of depth sz spans z plus or minus sz/2. Trigger boxes let things
    /// pass through; solid ones block.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float z, bool trigger, float sx = 1, float sy = 1, float sz = 1, Transform parent = null, int layer = 0) {
        GameObject go = Obj(name, parent, x, 0, z);
        go.tag = tag;
        go.layer = layer;
        Collider box = go.AddComponent<Collider>();
        box.isTrigger = trigger;
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, sy / 2);
        return go;
    }

    /// <summary>
    /// A unit trigger box tagged as a coin, so the hero runs through it rather than into it.
    /// </summary>
    static GameObject Coin(string name, float x, float z, Transform parent = null) {
        GameObject coin = Box(name, HeroAI.strCoins, x, z, true, parent: parent);
        coin.AddComponent<MeshRenderer>();
        coin.AddComponent<CoinsAI>();
        return coin;
    }

    /// <summary>
    /// The MainCamera tag is what makes this camera Camera.main. Player.Drag needs it to turn an
    /// object's position into screen coordinates.
    /// </summary>
    static GameObject MainCamera(float y, float z, Transform parent = null) {
        GameObject cam = Obj("Main Camera", parent, 0, y, z);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>
    /// The MeshRenderer is added before Fader because Fader.Awake looks up its Renderer at once. In
    /// the other order rend would be null and every fade would fail.
    /// </summary>
    static void Fader() {
        Obj("Fader").AddComponent<MeshRenderer>().gameObject.AddComponent<Fader>();
    }

    /// <summary>
    /// Names count from 1, so Row("Star", p, 3) gives Star1, Star2 and Star3. Without text each
    /// entry is a plain object; with text each is a label showing it.
    /// </summary>
    static GameObject[] Row(string name, Transform parent, int count, string text = null) {
        GameObject[] row = new GameObject[count];
        for (int i = 0; i < count; i++) {
            row[i] = text == null ? Obj(name + (i + 1), parent) : Label(name + (i + 1), text, parent).gameObject;
        }
        return row;
    }

    /// <summary>
    /// The model has a Collider and DragWithMouse, and is the object the drag command moves (drag
    /// Model X Y).
    /// </summary>
    static void Menu() {
        MainCamera(1, -10);
        Obj("SkyCamera").AddComponent<CameraSky>();
        GameObject model = Obj("Model");
        model.AddComponent<Collider>();
        model.AddComponent<DragWithMouse>();
    }

    static void Map() {
        MainCamera(0, -10);
        Fader();
        MapAI map = Obj("Map").AddComponent<MapAI>();
        map.Camera3D = Obj("Camera3D").transform;
        map.curLevelLabel = Label("CurrentLevel");
        GameManager.MissionType[] types = { GameManager.MissionType.PowerUps, GameManager.MissionType.DestroyObstacles, GameManager.MissionType.AvoidBoss };
        int[] targets = { 2, 2, 1 };
        // Level i takes entry i-1 of both arrays. Btn1 is PowerUps with target 2, Btn2 is
        // DestroyObstacles with 2, and Btn3 is AvoidBoss with 1.
        for (int i = 1; i <= 3; i++) {
            GameObject btn = Obj("Btn" + i);
            MapBtnAI level = btn.AddComponent<MapBtnAI>();
            level.typeMission = types[i - 1];
            level.LevelNumber = i;
            level.target = targets[i - 1];
            level.stars = Row("Btn" + i + "Star", btn.transform, 3, "*");
            level.BacksStars = Row("Btn" + i + "BackStar", btn.transform, 3);
            level.label = Label("Btn" + i + "Label", "", btn.transform);
            level.locked = Label("Btn" + i + "Lock", "locked", btn.transform).gameObject;
        }
    }

    static void Track1() {
        GameObject hero = Obj("Hero");
        hero.tag = "Player";
        // The hero is on layer 10. The solid Barrier and blocks below are on layer 11, and every
        // other box is on layer 0.
        hero.layer = 10;
        CharacterController controller = hero.AddComponent<CharacterController>();
        controller.size = new Vector3(1, 2, 1);
        controller.center = new Vector3(0, 1);
        HeroAI heroAI = hero.AddComponent<HeroAI>();
        // One x per lane, packed into a Vector3: left -2, middle 0 and right 2. The track below is
        // laid out on these lanes.
        heroAI.swipePositionsX = new Vector3(-2, 0, 2);
        heroAI.idleAnim = "idle";
        // The model is a child of the hero, and animTest gets the very Animation that HeroAI
        // holds, so both drive the same clips.
        GameObject model = Obj("HeroModel", hero.transform);
        heroAI.heroPref = model;
        heroAI.animObject = model.AddComponent<Animation>();
        heroAI.skin = model.AddComponent<SkinnedMeshRenderer>();
        model.AddComponent<animTest>().anim = heroAI.animObject;
        // Each particle effect is a child of the hero, so it moves with it. Its EffectAI switches
        // it off time seconds after it gets onStartTimer.
        ParticleSystem Effect(string name) {
            GameObject effect = Obj(name, hero.transform);
            effect.AddComponent<EffectAI>();
            return effect.AddComponent<ParticleSystem>();
        }
        heroAI.coinsEffect = Effect("CoinsEffect");
        heroAI.stackEffect = Effect("StackEffect");
        heroAI.expEffect = Effect("ExpEffect");
        heroAI.getUpEffect = Effect("GetUpEffect");
        heroAI.windEffect = Effect("WindEffect");
        heroAI.shieldEffect = Obj("ShieldEffect", hero.transform);
        heroAI.magnetEffect = Obj("MagnetEffect", hero.transform);
        heroAI.rocketEffect = Obj("RocketEffect", hero.transform);
        heroAI.parashutEffect = Obj("ParashutEffect", hero.transform);
        heroAI.magnetPoint = Obj("MagnetPoint", hero.transform, 0, 1).transform;
        heroAI.loacalCamera = Obj("LocalCamera", hero.transform);
        GameObject pack = Obj("MonetPack");
        // Ten fly coins sit 4 apart along z (0 to 36) in the pack's own space.
        // GameManager.setupFlyMonetPack later moves the whole pack to 10 above and 10 ahead of the
        // hero and switches each coin back on.
        for (int i = 0; i < 10; i++) Coin("FlyCoin" + (i + 1), 0, i * 4, pack.transform);
        heroAI.monetPack = pack;

        // The anchor rides with the hero at (0, 3, -6). The rig starts at the same place but has
        // no parent, so it moves only as CameraMotion makes it follow the anchor. The camera sits
        // at the rig's origin and shakes inside it.
        GameObject anchor = Obj("CameraAnchor", hero.transform, 0, 3, -6);
        GameObject rig = Obj("CameraRig", null, 0, 3, -6);
        rig.AddComponent<CameraMotion>().target = anchor.transform;
        CameraShake shake = MainCamera(0, 0, rig.transform).AddComponent<CameraShake>();

        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        gm.hero = hero.transform;
        gm.cameraShake = shake;
        gm.cameraAnchor = anchor.transform;
        // GamePosition has the anchor's own offset, so moving the camera to the game position puts
        // the anchor back where it started. The rocket point is higher and further back; the
        // finish point is ahead of the hero.
        gm.gamePosition = Obj("GamePosition", hero.transform, 0, 3, -6).transform;
        gm.rocketPosition = Obj("RocketPosition", hero.transform, 0, 5, -8).transform;
        gm.finnishPosition = Obj("FinnishPosition", hero.transform, 0, 2, 5).transform;
        gm.gameGUI = Obj("GameGUI");
        gm.coinsLabel = Label("Coins", "0", gm.gameGUI.transform);
        gm.distanseLabel = Label("Distanse", "0", gm.gameGUI.transform);
        // This is the same 2 plus health-upgrade level that GameManager.Awake gives currentLifes,
        // so the label is right before the first change.
        gm.lifesLabel = Label("Lifes", (2 + PlayerPrefs.GetInt("health")).ToString(), gm.gameGUI.transform);
        // Hidden until GameManager.showGameGUI. The level-complete panel below likewise stays off
        // until onLevelComplete.
        gm.gameGUI.SetActive(false);

        gm.levelComplete = Obj("LevelComplete");
        LevelCompleteAI complete = gm.levelComplete.AddComponent<LevelCompleteAI>();
        complete.stars = Row("Star", gm.levelComplete.transform, 3, "*");
        complete.shine1 = Obj("Shine1", gm.levelComplete.transform);
        complete.shine2 = Obj("Shine2", gm.levelComplete.transform);
        complete.coinsLabel = Label("LevelCoins", "", gm.levelComplete.transform);
        complete.distanseLabel = Label("LevelDistanse", "", gm.levelComplete.transform);
        gm.levelComplete.SetActive(false);

        // A solid 6 by 3 by 1 box, 10 behind the start. It stays off until GameManager.onBossTime
        // switches it on after bossDelay and sends it onSetup.
        gm.boss = Box("Boss", "Boss", 0, -10, false, 6, 3, 1);
        BossAI boss = gm.boss.AddComponent<BossAI>();
        boss.runAnim = "run";
        boss.hitAnim = "hit";
        boss.deathAnim = "death";
        boss.maxLifes = 3;
        gm.boss.AddComponent<Animation>();
        gm.boss.AddComponent<Rigidbody>();
        gm.boss.SetActive(false);

        GameObject[] scenery = Row("Scenery", null, 3);
        // The three scenery parts stand end to end, 69.33 apart: at z 0, 69.33 and 138.66.
        for (int i = 0; i < 3; i++) scenery[i].transform.position = new Vector3(0, 0, i * 69.33F);
        Obj("Back").AddComponent<BackAI>().parts = scenery;
        Obj("EasyTouch").AddComponent<EasyTouch>();
        GameObject sound = Obj("SoundManager");
        SoundManager sm = sound.AddComponent<SoundManager>();
        sm.source = sound.AddComponent<AudioSource>();
        sm.turbine = sound.AddComponent<AudioSource>();
        // Each name must be a public field of SoundManager. GetField finds the field by name and
        // gives it a placeholder clip with the same name, so "jump" sets sm.jump. A name with no
        // such field makes GetField return null, and SetValue then throws.
        foreach (string clip in new[] { "jump", "swipe", "hit", "explode", "coins", "victory", "powerUps", "orc" }) {
            typeof(SoundManager).GetField(clip).SetValue(sm, new AudioClip { name = clip });
        }
        MissionControl mission = Obj("MissionControl").AddComponent<MissionControl>();
        // The progress label sits under gameGUI, so it shows and hides with it.
        mission.progressLabel = Label("Progress", "", gm.gameGUI.transform);
        mission.finish = Box("Finish", HeroAI.strFinished, 0, 0, true, 6, 4, 1);
        mission.finish.SetActive(false);
        Obj("Roads").AddComponent<RoadsAI>();
        Fader();

        // The track: lanes at x -2, 0 and 2.
        for (int i = 0; i < 5; i++) Coin("Coin" + (i + 1), 0, 5 + i * 2);
        // The middle lane gets coins at z 5 to 13 above; the left lane gets five more at z 28 to
        // 36, all 2 apart.
        for (int i = 0; i < 5; i++) Coin("LeftCoin" + (i + 1), -2, 28 + i * 2);
        // The pickup's name doubles as its activePowerUp, so it must be heart, rocket, magnet or
        // shield.
        void PowerUp(string name, float x, float z) {
            Box(name, HeroAI.strPowerUps, x, z, true).AddComponent<PowerUps>().activePowerUp = name;
        }
        PowerUp("heart", -2, 12);
        PowerUp("rocket", 2, 12);
        PowerUp("magnet", 0, 25);
        PowerUp("shield", 2, 45);
        // Unlike the trigger obstacles, the Barrier is solid and on layer 11. At 1.8 wide it fills
        // the middle lane only.
        Box("Barrier", HeroAI.strObstacles, 0, 55, false, 1.8F, 1, 0.5F, layer: 11);
        // Sits in the left lane at z 65; forceMoveNumber 1 sends the hero to the middle lane. Its
        // parent Track is at the origin, so its world position is the same as its local one.
        ObstaclesAI force = Box("ForceMove", HeroAI.strObstacles, -2, 65, true, 1.8F, 2, 1, Obj("Track").transform).AddComponent<ObstaclesAI>();
        force.isForceMove = true;
        force.forceMoveNumber = 1;
        GameObject train = Obj("Train");
        train.AddComponent<TrainAI>();
        // Three cars, each 3 deep, at z 75, 78 and 81 touch end to end in the middle lane. They
        // are children of Train.
        for (int i = 0; i < 3; i++) Box("Car" + (i + 1), HeroAI.strObstacles, 0, 75 + i * 3, true, 1.8F, 3, 3, train.transform);
        // Blocks alternate sides, left at z 90, 100 and 110 and right at 95, 105 and 115, leaving
        // the middle lane open.
        for (int i = 0; i < 3; i++) {
            Box("LeftBlock" + (i + 1), HeroAI.strObstacles, -2, 90 + i * 10, false, layer: 11);
            Box("RightBlock" + (i + 1), HeroAI.strObstacles, 2, 95 + i * 10, false, layer: 11);
        }
        // The tunnel trigger is 20 deep, spanning z 120 to 140. The two one-way gates below are
        // thin and full width, 4 apart at z 20 and 24.
        Box("Tunnel", HeroAI.strEnd, 0, 130, true, 6, 5, 20);
        Box("OneWayOn", HeroAI.strOneWay, 0, 20, true, 6, 5, 0.5F);
        Box("OneWayOff", HeroAI.strOneWay, 0, 24, true, 6, 5, 0.5F);
    }

    static void Shop() {
        ShopAI shop = Obj("Shop").AddComponent<ShopAI>();
        shop.coinsLabel = Label("ShopCoins");
        shop.leftLabel = Label("Left");
        shop.watchObject = Obj("Watch");
        // Each name is both the button's object name and its upgradeTag. "health" is also the
        // PlayerPrefs key GameManager reads for extra lives.
        foreach (string tag in new[] { "magnet", "health", "rocket", "shield", "swipe", "speed", "Jump" }) {
            GameObject go = Obj(tag);
            BtnUpgrade btn = go.AddComponent<BtnUpgrade>();
            btn.upgradeTag = tag;
            btn.loadForce = true;
            // Five prices, doubling from 100 to 1600, one for each of the five level marks.
            btn.prices = new[] { 100, 200, 400, 800, 1600 };
            btn.activeTabs = Row(tag + "Level", go.transform, 5, "#");
            btn.priceLabel = Label(tag + "Price", "", go.transform);
            btn.upBtn = Obj(tag + "Up", go.transform);
            btn.watchBtn = Obj(tag + "Watch", go.transform);
            btn.watchLabels = Label(tag + "WatchLabel", "", btn.watchBtn.transform);
            btn.watchControl = btn.watchBtn.AddComponent<WatchVideoDelayAI>();
            // The PlayerPrefs key WatchVideoDelayAI reads the last watch time from. There is one
            // per upgrade, so each ad button keeps its own wait.
            btn.watchControl.timerId = tag + "Timer";
            btn.watchControl.watchBtn = Obj(tag + "WatchBtn", btn.watchBtn.transform);
            btn.rateObj = Label(tag + "Rate", "Rate us", go.transform).gameObject;
        }
    }

    static void DogShop() {
        DogShopAI shop = Obj("DogShop").AddComponent<DogShopAI>();
        shop.dogCont = Obj("Dogs").transform;
        // Five dogs sit 2 apart along x (0 to 8) inside Dogs, and the first dog's price is 0.
        for (int i = 0; i < 5; i++) Obj("Dog" + (i + 1), shop.dogCont, i * 2);
        shop.prices = new[] { 0, 500, 1000, 1500, 2000 };
        shop.Coinslabel = Label("DogCoins");
        shop.buyBtn = Obj("Buy");
        shop.selectBtn = Obj("Select");
        shop.selected = Label("Selected", "selected").gameObject;
        shop.rateObject = Label("Rate", "Rate us to unlock").gameObject;
        shop.watchObject = Obj("DogWatch");
        shop.watchLeftlabel = Label("WatchLeft", "", shop.watchObject.transform);
        WatchVideoDelayAI delay = shop.watchObject.AddComponent<WatchVideoDelayAI>();
        delay.watchBtn = Obj("DogWatchBtn", shop.watchObject.transform);
        shop.priceLabel = Label("DogPrice", "", shop.buyBtn.transform);
        // Creates the UnityAdsAI for this scene. An ad shown for dogShop rewards through
        // DogShopAI.instanse.
        Obj("Ads").AddComponent<UnityAdsAI>();
    }
}

/// <summary>
/// The player's hands: a swipe is a mouse press, drag and release over three frames; a tap sends a
/// button's message to the object on screen; a drag moves the mouse over an object.
/// </summary>
public static class Player {
    /// <summary>
    /// Left, right and up move the mouse 100 pixels that way from (400, 300); any other word swipes
    /// down. Each Engine.Step runs a frame on the mouse state just set: pressed at the start,
    /// pressed at the end, then released. EasyTouch therefore sees a 100-pixel move, over its
    /// 20-pixel minimum; left gives an angle of 180 degrees, which is sector 4, Left.
    /// </summary>
    public static void Swipe(string direction) {
        Vector3 from = new Vector3(400, 300);
        Vector3 to = from + (direction == "left" ? new Vector3(-100, 0) : direction == "right" ? new Vector3(100, 0)
            : direction == "up" ? new Vector3(0, 100) : new Vector3(0, -100));
        Input.SetMouse(from, true);
        Engine.Step();
        Input.SetMouse(to, true);
        Engine.Step();
        Input.SetMouse(to, false);
        Engine.Step();
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so a hidden button gets the "No ... on screen"
    /// message instead of the call. One frame runs after the message so its results show.
    /// </summary>
    public static void Tap(string name, string method) {
        GameObject go = GameObject.Find(name);
        if (go == null) {
            Debug.Log("No " + name + " on screen");
            return;
        }
        go.SendMessage(method);
        Engine.Step();
    }

    /// <summary>
    /// x and y are screen coordinates. The press starts at the object's screen point, found through
    /// Camera.main. OnMouseDown and OnMouseDrag are sent directly, each followed by one frame,
    /// before the button is released.
    /// </summary>
    public static void Drag(string name, float x, float y) {
        GameObject go = GameObject.Find(name);
        Input.SetMouse(Camera.main.WorldToScreenPoint(go.transform.position), true);
        go.SendMessage("OnMouseDown");
        Engine.Step();
        Input.SetMouse(new Vector3(x, y), true);
        go.SendMessage("OnMouseDrag");
        Engine.Step();
        Input.SetMouse(new Vector3(x, y), false);
        Engine.Step();
        Debug.Log(name + " at " + go.transform.position);
    }
}
