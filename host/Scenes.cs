// The build's two scenes, made in code as their scene files would: objects, names and inspector values only.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Builds both scenes in code. Each builder creates objects, assigns component fields and registers
/// spawnable prefabs; all behaviour comes from the components themselves.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps a prefab name to its template. Prefab fills it and the host's spawn command reads it.
    /// Each builder clears it first, and when a name repeats, the last object wins.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static void Register()
    {
        // These indices are the ones Application.LoadLevel uses; the host loads index 0 first.
        Engine.AddScene(0, "Menu", Menu);
        Engine.AddScene(1, "Gameplay", Gameplay);
    }

    // Scene 0: the kept GameController, the menu canvas with its eight screens, free cash, ad canvas and rate-us.
    static void Menu()
    {
        // Removes the other scene's entries. Menu registers no prefabs, so spawn finds nothing
        // here.
        Prefabs.Clear();
        // Singleton.Instance finds this GameController instead of creating a bare one, and the
        // SoundController child is kept along with it.
        var gc = Add<GameController>(Obj("GameController"));
        // The AudioSource goes on before SoundController because SoundController plays through the
        // AudioSource on its own object.
        var sc = Obj("SoundController", gc.gameObject);
        Add<AudioSource>(sc);
        gc.soundController = Add<SoundController>(sc);
        gc.soundController.ButtonClick = Clip("Click");
        gc.soundController.InGameMusic = Clip("GameMusic");

        var canvas = Obj("MenuCanvas");
        var handler = Add<UIScreensHandler>(canvas);
        // This order sets the index UIScreensHandler.setScreen uses (0 main menu, 1 missions, 2
        // levels, and so on), which is why MissionSelectionUI opens 2. Only MainMenu starts
        // active.
        string[] names = { "MainMenu", "MissionSelection", "LevelSelection", "Settings", "Exit", "Loading", "CashStore", "VideoReward" };
        handler.Screens = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++) handler.Screens[i] = Obj(names[i], canvas, i == 0);
        GameObject main = handler.Screens[0], levels = handler.Screens[2];
        var menu = Add<MainMenuUIController>(main);

        // The top bar sits beside the screens rather than among them, so setScreen never hides it.
        // The menu and level selection share it as Objs_toShow.
        var top = Obj("TopBar", canvas);
        menu.coinsText = Txt("CoinsText", top);
        menu.Objs_toShow = top;
        menu.clickClip = Clip("Click");
        // These buttons are stored in no field; the host's click reaches them by name.
        foreach (string n in new[] { "PlayBtn", "SettingsBtn", "ExitBtn", "FreeCashBtn", "StoreBtn", "RateBtn" }) Btn(n, main);
        // Index 1 is the remove-ads button, whose object is also remove_ads. Index 2 is the
        // watch-video button, whose Image becomes watchVdoBtn.
        menu.Btns = new[] { Btn("UnlockAllBtn", main), Btn("RemoveAdsBtn", main), Btn("WatchVideoBtn", main) };
        menu.remove_ads = menu.Btns[1].gameObject;
        menu.watchVdoBtn = Add<Image>(menu.Btns[2].gameObject);
        // The language, daily-spin, video-unavailable and more-games panels all start inactive.
        menu.Languages_Panel = Obj("LanguagesPanel", canvas, false);
        Btn("EnglishBtn", menu.Languages_Panel);
        Btn("FrenchBtn", menu.Languages_Panel);
        menu.refDailySpin = Obj("DailySpin", canvas, false);
        menu.VideoUnAvailable = Obj("VideoUnavailable", canvas, false);
        menu.MoreGames_Prefeb = Obj("MoreGames", canvas, false);

        Add<MissionSelectionUI>(handler.Screens[1]);
        Btn("Mission1Btn", handler.Screens[1]);
        Btn("Mission2Btn", handler.Screens[1]);

        var ls = Add<LevelSelectionUI>(levels);
        // Lists are indexed from 0 for levels 1 to 15. Each inactive lock object sits under its
        // level button, and stagesArray holds the lock, not the button.
        ls.stagesArray = new GameObject[15];
        ls.LevelsReward = new List<int>();
        ls.ShipsInLevel = new List<int>();
        ls.HeliInLevel = new List<int>();
        for (int i = 1; i <= 15; i++)
        {
            var b = Btn("Level" + i, levels).gameObject;
            Obj("Highlight", b, false);
            ls.stagesArray[i - 1] = Add<Image>(Obj("Lock" + i, b, false)).gameObject;
            // The reward is 100 per level, ships are 1 + level/5 and helicopters are level/8,
            // using integer division. Level 5 gets 500, 2 and 0; level 15 gets 1500, 4 and 1.
            ls.LevelsReward.Add(100 * i);
            ls.ShipsInLevel.Add(1 + i / 5);
            ls.HeliInLevel.Add(i / 8);
        }
        ls.RewardPanel = Obj("RewardPanel", levels, false);
        ls.RewardText = Txt("RewardText", ls.RewardPanel);
        // The object behind ShipsText is named KillsText, a name the gameplay panel uses as well.
        ls.ShipsText = Txt("KillsText", ls.RewardPanel);
        ls.HeliText = Txt("HeliText", ls.RewardPanel);
        Btn("StartBtn", ls.RewardPanel);
        ls.coins = Txt("LevelCoinsText", levels);
        ls.Objs_toShow = top;
        ls.LevelUp = Obj("LevelUp", levels, false);
        ls.LevelFail = Obj("LevelFail", levels, false);

        var fc = Add<FreeCashPanel>(Obj("FreeCash", canvas, false));
        menu.ref_FreeCash = fc.gameObject;
        fc.FreeCashTimeTxt = Txt("FreeCashTimeText", fc.gameObject);
        Add<Animator>(Obj("FreeCashAnim", fc.gameObject));
        // This order sets each PanelSystem index, and every panel gets a title text named after it
        // plus _Title.
        string[] panels = { "MainPanel", "TimerRewardPanel_No_Timer", "TimerRewardPanel_timer_running", "VideoCashPanel" };
        fc.Panels = new FreeCashPanel.PanelSystem[panels.Length];
        for (int i = 0; i < panels.Length; i++)
        {
            var p = Obj(panels[i], fc.gameObject, false);
            fc.Panels[i] = new FreeCashPanel.PanelSystem { panel = p, TitleMsg = Txt(panels[i] + "_Title", p) };
        }

        // The ad canvas is a separate inactive root whose Ui points back at the menu canvas.
        var ad = Add<Ad_Canvas>(Obj("AdCanvas", null, false));
        ad.Ui = canvas;
        Btn("AdCloseBtn", ad.gameObject);
        // The menu receives the popup child, not the RateUs root object.
        menu.RateUsPopUp = RateUs();
    }

    // Scene 1: level data, player, camera rig, guards, CCTVs, gameplay UI and the tutorial canvas.
    static void Gameplay()
    {
        // After the clear, only this scene's Enemy, Bullet and five drops can be spawned.
        Prefabs.Clear();
        var gcObj = Obj("GameController");
        // Game_Controller is a separate type from the menu's GameController singleton. The alarm
        // source sits on the same object.
        var gc = Add<Game_Controller>(gcObj);
        var alarm = Add<AudioSource>(gcObj);
        gc.GamePlayMusic = Clip("GamePlayMusic");
        // The source and gc.Alarm share one clip. The source loops but starts disabled.
        alarm.clip = gc.Alarm = Clip("Alarm");
        alarm.loop = true;
        alarm.enabled = false;

        // The template is tagged Enemy and has an inactive Enemy_E child. gc.Enemy receives the
        // result of Engine.Prefab, not the scene object.
        var enemy = Obj("Enemy");
        enemy.tag = "Enemy";
        Add<Enemy_Behaviour>(enemy).Enemy_E = Obj("Enemy_E", enemy, false);
        gc.Enemy = Prefab(enemy);
        var bullet = Obj("Bullet");
        Add<Bullet_Move>(bullet);
        Prefab(bullet);
        // This order sets the gc.Drop_Objs indices: bat 0, pistol 1, rifle 2, key 3, cash 4.
        string[] drops = { "BatPickup", "PistolPickup", "RiflePickup", "ExitKey", "CashPickup" };
        gc.Drop_Objs = new GameObject[drops.Length];
        for (int i = 0; i < drops.Length; i++) gc.Drop_Objs[i] = Prefab(Obj(drops[i]));

        var cctvs = new GameObject[2];
        var icons = new[] { new Sprite { name = "CamRed" }, new Sprite { name = "CamBlue" } };
        // Two cameras, named Mover and Move, stand at x 20 and 40, height 3, z 30, turned 0 and 60
        // degrees about y. Each has a guard spawn point below it at z 25, shares the icon pair,
        // and starts its map marker on icons[0].
        for (int i = 0; i < 2; i++)
        {
            var c = At(i == 0 ? "Mover" : "Move", 20 + 20 * i, 3, 30);
            c.transform.rotation = Quaternion.Euler(0, 60 * i, 0);
            var cam = Add<CCTV_CAM>(c);
            cam.Guard = enemy;
            cam.S_Point = At("CCTVSpawn" + (i + 1), 20 + 20 * i, 0, 25);
            cam.C_Icon = icons;
            cam.Cam_AlertSound = Clip("CamAlert");
            Add<AudioSource>(c);
            Add<MapMarker>(c).markerSprite = icons[0];
            cctvs[i] = c;
        }

        string[] attacks = { "Unarmed", "Knife", "Pistol", "Rifle" };
        gc.Levels = new Game_Controller.Level_Design[30];
        // Thirty levels, each grouped under L1 to L30 at x = 100 × level. Names repeat after
        // fifteen, so index 15 is also named Level 1. The timer, 120 + 10 × index, runs from 120
        // to 410, and enemy counts cycle 3, 4, 5.
        for (int i = 0; i < 30; i++)
        {
            var group = Obj("L" + (i + 1));
            float x = 100 * (i + 1);
            // Creates a named point offset from the level's x and parents it under the level
            // group; its position is set in world space.
            GameObject P(string n, float dx, float dz) { var p = At("L" + (i + 1) + "_" + n, x + dx, 0, dz); p.transform.parent = group.transform; return p; }
            // All thirty levels share the same two CCTVs and a lock-pick time of 30.
            var l = new Game_Controller.Level_Design
            {
                Level_name = "Level " + (i % 15 + 1), E_NotAlert = 1, Passcode_Provider = 2, Timer = 120 + 10 * i, Door_LockPick_Time = 30,
                PlayerInJail_Pos = new[] { P("Jail1", 0, 0), P("Jail2", 0, 5) }, PlayerStartPosition = P("Start", 0, 10),
                LockPickUp_Door = P("LockDoor", 5, 10), Passcode_Door = P("CodeDoor", 10, 10), CCTVS = cctvs,
                EnemyPostions = new GameObject[3 + i % 3], E_Pos = new Game_Controller.Enemy_Move_Points[3 + i % 3]
            };
            for (int k = 0; k < l.EnemyPostions.Length; k++)
            {
                // Enemies at odd k walk between points A and B at z 25, three apart in x. Enemies
                // at even k stand still with an empty Move_Pos.
                bool walk = k % 2 == 1;
                l.EnemyPostions[k] = P("E" + (k + 1), 5 * k, 20);
                // AttackType cycles by (i + k) % 4; for example, level index 2 with k 3 gives 5 %
                // 4 = 1, Knife.
                l.E_Pos[k] = new Game_Controller.Enemy_Move_Points
                {
                    AttackType = attacks[(i + k) % 4], Walk = walk,
                    Move_Pos = walk ? new[] { P("E" + (k + 1) + "_A", 5 * k, 25), P("E" + (k + 1) + "_B", 5 * k + 3, 25) } : new GameObject[0]
                };
            }
            gc.Levels[i] = l;
        }

        var player = Obj("Player");
        var pbc = Add<Player_BehaviourController>(player);
        pbc.Player_Anim = Add<Animator>(player);
        pbc.Weapon = Obj("Weapon", player, false);
        // Player_Controller must share the player object because
        // Player_BehaviourController.Return_Back_toLife enables it through GetComponent.
        var pc = Add<Player_Controller>(player);
        var camObj = At("Main Camera", 0, 3, -5);
        // Player_Controller and Game_Controller share this camera object, which later carries the
        // camera-rig components.
        pc.Cam = gc.Cam = camObj;
        // This is the only joystick, and the host's stick command finds it. Its name matches the
        // class default.
        Add<EasyJoystick>(Obj("Joystick")).joystickName = "Joy_Controller";

        var ui = Obj("GameplayCanvas");
        gc.Gameplay = Obj("Gameplay", ui);
        var panel = gc.Gameplay_Panel = Obj("Gameplay_Panel", gc.Gameplay);
        pc.StealthBar = Add<Image>(Obj("StealthBar", panel));
        // This order sets GameUI_Texts: kills 0, level 1, health 2, timer 3. The timer's Animator
        // starts disabled.
        gc.GameUI_Texts = new[] { Txt("KillsText", panel), Txt("LevelText", panel), Txt("HealthText", panel), Txt("TimerText", panel) };
        Add<Animator>(gc.GameUI_Texts[3].gameObject).enabled = false;
        gc.T_E = Txt("TotalEnemiesText", panel);
        gc.GO_Msg = Txt("MessageText", panel);
        Btn("PauseBtn", panel);
        Btn("FireBtn", panel);
        gc.WC_Btn = Btn("WeaponChangeBtn", panel, false).gameObject;
        gc.Pk_Msg = Txt("PickupMsg", panel, false).gameObject;
        gc.Medkit = Btn("MedkitBtn", panel).gameObject;
        gc.Cash_Msg = Txt("CashMsg", panel, false).gameObject;
        gc.TIP = Txt("Hint", panel, false).gameObject;
        gc.TipText = Txt("TipText", panel, false).gameObject;
        // Passcode_Texts holds the three panel passcode texts at 0 to 2 and the three CodeLock
        // texts at 3 to 5.
        gc.Passcode_imgs = new GameObject[3];
        gc.Passcode_Texts = new Text[6];
        var code = Obj("CodeLock", ui, false);
        gc.C_Lock = code;
        Add<CodePanel>(code);
        for (int i = 0; i < 3; i++)
        {
            gc.Passcode_imgs[i] = Obj("Passcode" + (i + 1), panel, false);
            gc.Passcode_Texts[i] = Txt("PasscodeText" + (i + 1), gc.Passcode_imgs[i]);
            gc.Passcode_Texts[i + 3] = Txt("CodeText" + (i + 1), code);
        }
        var lockObj = gc.F_Lock = Obj("Lock", ui, false);
        Add<Moving_Pin>(lockObj);
        gc.Lock_Txt = Txt("LockTimeText", lockObj);

        gc.Lvl_Completed = Obj("LevelCompleted", ui, false);
        gc.Acc = Txt("AccuracyText", gc.Lvl_Completed);
        gc.T = Txt("TimeText", gc.Lvl_Completed);
        gc.Lvl_Failed = Obj("LevelFailed", ui, false);
        gc.Cash_Txt = Txt("CashText", gc.Lvl_Failed);
        gc.Msg_Txt = Txt("FailMsgText", gc.Lvl_Failed);
        gc.Xp_Img = Add<Image>(Obj("XpBar", gc.Lvl_Failed));
        gc.ContinueBtns = new GameObject[3];
        string[] conts = { "VideoContinueBtn", "CashContinueBtn", "ContinueBtn" };
        // The order is video continue 0, cash continue 1, plain continue 2; all three start
        // hidden.
        for (int i = 0; i < 3; i++) gc.ContinueBtns[i] = Btn(conts[i], gc.Lvl_Failed, false).gameObject;
        gc.Lvl_Paused = Obj("LevelPaused", ui, false);
        Btn("ResumeBtn", gc.Lvl_Paused);
        gc.TouchArea = Add<Image>(Obj("TouchArea", ui, false)).gameObject;
        // At always creates an active object, so the changer is switched off separately.
        gc.Lock_Scene_Changer = At("LockDoorChanger", 0, 0, 0);
        gc.Lock_Scene_Changer.SetActive(false);
        gc.indicat = Obj("Indicator", ui);
        Add<Indicator>(gc.indicat);
        gc.Fade_C = Obj("FadeControl", ui);
        Add<fadeControl>(gc.Fade_C);
        Add<Animator>(gc.Fade_C);
        gc.Fader = Obj("GameplayFade", ui);
        Add<gameplay_Fade>(gc.Fader);
        Add<Animator>(gc.Fader);
        // These roots are created inactive and with no parent, outside the canvas.
        gc.Animations = Obj("Animations", null, false);
        gc.GC_Anim = Obj("GameCompleteAnim", null, false);
        gc.GCA_Part = new[] { Obj("EndAnim1", gc.GC_Anim, false), Obj("EndAnim2", gc.GC_Anim, false), Obj("EndAnim3", gc.GC_Anim, false) };
        gc.P_Cruiser = new GameObject[2];
        // Each cruiser gets two colliders, and Enemy_FrontView.Kill_Colliders disables both.
        for (int i = 0; i < 2; i++)
        {
            gc.P_Cruiser[i] = At("Cruiser" + (i + 1), -20, 0, 20 * i);
            Add<Enemy_FrontView>(gc.P_Cruiser[i]);
            Add<Collider>(gc.P_Cruiser[i]);
            Add<Collider>(gc.P_Cruiser[i]);
        }

        // The follow point, far point and close point are children of the player, placed in world
        // space. The collision checker is a child of the camera.
        var follower = At("CamFollower", 0, 3, -5, player);
        var cf = Add<Camera_Follow>(camObj);
        cf.Follower = follower;
        cf.Player = player;
        Add<MouseLooking_TC>(camObj);
        // AutoCam starts off while MouseLooking_TC is active, and only the auto-camera button is
        // shown.
        Add<AutoCam>(camObj).enabled = false;
        var crc = Add<Cam_Rotation_Controller>(camObj);
        crc.Auto_Button = Btn("AutoCamBtn", panel).gameObject;
        crc.Manual_Button = Btn("ManualCamBtn", panel, false).gameObject;
        var checker = At("CamChecker", 0, 3, -5, camObj);
        var ccc = Add<Cam_Collison_Checker>(checker);
        ccc.Cam = camObj;
        ccc.Far_Pos = At("CamFarPos", 0, 3.5f, -6, player);
        var cd = Add<Cam_Dis>(camObj);
        cd.Close_Pos = At("CamClosePos", 0, 2, -2, player).transform;
        cd.Col = checker.transform;

        var tc = Obj("TutorialCanvas");
        // Both tutorial components share the Tutorial_Panel box, and the whole canvas is also
        // gc.Tutorial_Panel.
        var tut = Add<Tutorial>(tc);
        var mt = Add<MainTutorial>(tc);
        gc.Tutorial_Panel = tc;
        var box = Obj("Tutorial_Panel", tc);
        tut.Tutorial_Panel = mt.Tutorial_Panel = box;
        tut.Tip = Txt("Tip", tc, false).gameObject;
        tut.Gameplay = gc.Gameplay;
        tut.Languages_Panel = Obj("TutorialLanguages", tc, false);
        var fader = Obj("TutorialFader", tc);
        Add<Animator>(fader);
        var steps = new GameObject[6];
        // Of the six steps, only the first starts active.
        for (int i = 0; i < 6; i++) steps[i] = Obj("Panel" + (i + 1), box, i == 0);
        for (int i = 0; i < 6; i++)
        {
            var t = Add<Tutorial_Controller>(steps[i]);
            t.ThisCam = steps[i];
            // Each step's NextCam is the following panel; the last step points to itself.
            t.NextCam = steps[System.Math.Min(i + 1, 5)];
            t.Fader = fader;
            t.Tip = Obj("Tip" + (i + 1), steps[i], false);
            t.Message = Txt("Message" + (i + 1), steps[i], false).gameObject;
            t.Canvas = tc;
            Btn("NextBtn" + (i + 1), steps[i]);
        }
        // This third step is the one MainTutorial.Active_Panel3 reopens.
        mt.Panel3 = steps[2];

        var animRoot = At("StealthTarget", 5, 0, 5);
        // StealthKill is a separate root. Its Enemy is a child of StealthTarget, one unit further
        // along z.
        Add<Animation_Test>(Obj("StealthKill")).Enemy = At("StealthTargetEnemy", 5, 0, 6, animRoot);
        // The returned popup is not stored here, but the RateUs object with its RateUS_Popup still
        // joins the scene.
        RateUs();
    }

    /// <summary>
    /// Parenting happens before activation. A child of an inactive parent stays inactive in the
    /// hierarchy whatever its own flag says.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The object is always active, and its position is set after parenting, so it is a world
    /// position.
    /// </summary>
    static GameObject At(string name, float x, float y, float z, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static Text Txt(string name, GameObject parent, bool active = true)
    {
        return Add<Text>(Obj(name, parent, active));
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        return Add<Button>(Obj(name, parent, active));
    }

    static AudioClip Clip(string name)
    {
        // Clips get only a name, so show prints them by that name.
        return new AudioClip { name = name };
    }

    static GameObject Prefab(GameObject go)
    {
        // Registers the object under its name, replacing any earlier entry with that name.
        Prefabs[go.name] = go;
        return Engine.Prefab(go);
    }

    // An active "RateUs" object with RateUS_Popup and its inactive popup panel; returns the popup.
    static GameObject RateUs()
    {
        var r = Add<RateUS_Popup>(Obj("RateUs"));
        // The popup starts inactive, so RateUS_Popup.CheckRateUS decides whether it appears.
        r.Popup = Obj("RateUsPopUp", r.gameObject, false);
        Btn("RateBtn", r.Popup);
        return r.Popup;
    }
}
