// The host's five scenes, built in code with the objects, names and fields the scripts expect.
using System;
using System.Collections.Generic;
using AmberRespone;
using Rooster;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Game
{
    /// <summary>
    /// Parenting keeps local values, so x and y are relative to the parent. z is always 0, the
    /// layer is always set (default 0), and the tag is left as is when null.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = null, int layer = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        if (tag != null) go.tag = tag;
        go.layer = layer;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// Returns the same object, so deactivation can nest inside assignments.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    static UILabel Label(string name, string text, Transform parent)
    {
        var l = Add<UILabel>(Obj(name, 0, 0, parent));
        l.text = text;
        return l;
    }

    static GameObject Btn(string name, Transform parent, Action click, string text = null)
    {
        // The object gets the name and the Clicker, and its child label shows text or, failing
        // that, the name. Find reaches it either way: "More Games" by label, "MoreGames" by name.
        var go = Obj(name, 0, 0, parent);
        Add<Clicker>(go).onClick = click;
        Label(name + "Label", text ?? name, go.transform);
        return go;
    }

    static tk2dButton Tk(string name, Transform parent = null, string sprite = null)
    {
        var go = Obj(name, 0, 0, parent);
        Sprite(go, sprite);
        // A tk2dButton on a sprite object; Press in Game drives its Press and Release.
        return Add<tk2dButton>(go);
    }

    static T Tween<T>(GameObject go) where T : UITweener
    {
        var t = Add<T>(go);
        // Every tween built here lasts 0.3 s.
        t.duration = 0.3f;
        return t;
    }

    static void Services(bool menu)
    {
        var ga = Add<GoogleAnalyticManager>(Obj("GoogleAnalyticManager"));
        // Only the menu passes true. It sets init on the analytics manager and adds the purchase,
        // remote-config and cross-ad managers, which the game scene leaves out.
        ga.init = menu;
        ga.gameName = "Platformer";
        ga.version = "1.0.0";
        var gps = Add<GPSManager>(Obj("GPSManager"));
        gps.IsActive = true;
        gps.LeaderBoards = new List<string> { "YOUR_TOP_SCORE_LEADERBOARD_ID", "YOUR_MAX_LEVEL_LEADERBOARD_ID" };
        if (!menu) return;
        var iap = Add<InAppManager>(Obj("InAppManager"));
        iap.init = true;
        iap.skuListAndroid = new List<string> { "coins_100", "remove_ads" };
        iap.lincenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        iap.packageName = Constants.PackageName;
        var rc = Add<RConfigManager>(Obj("RConfigManager"));
        rc.InitGCM = true;
        rc.googleProject = "YOUR_GOOGLE_PROJECT_NUMBER";
        rc.oneSignalId = "YOUR_ONESIGNAL_APP_ID";
        Add<RoosterCrossAdManager>(Obj("RoosterCrossAdManager"));
    }

    static void RegisterScenes()
    {
        // Scene names map to builders; Boot loads MenuScene first.
        SceneManager.Register("MenuScene", MenuScene);
        SceneManager.Register("MapScene", MapScene);
        SceneManager.Register("LevelScene", LevelScene);
        // The loading scene is just a LoadingManager and its level label at the scene root.
        SceneManager.Register("LoadingGameScene", () => Add<LoadingManager>(Obj("LoadingManager")).txtLevel = Label("LevelText", "", null));
        SceneManager.Register("MainGameScene", MainGameScene);
    }

    static void MenuScene()
    {
        var mm = Add<MenuManager>(Obj("MenuManager"));
        // Menu buttons are tk2d with no label, so taps reach them only by object name.
        mm.btnPlay = Tk("Play", null, "button_play");
        mm.btnMusic = Tk("Music");
        mm.btnSound = Tk("Sound");
        mm.btnFacebook = Tk("Facebook", null, "button_facebook");
        mm.btnRank = Tk("Rank", null, "button_rank");
        mm.block = Off(Obj("Block"));

        var pc = Add<PopupConfirm>(Obj("PopupConfirm"));
        // Fade and popup start inactive, and the popup tween starts 800 below.
        pc.fade = Tween<TweenAlpha>(Off(Obj("Fade", 0, 0, pc.transform)));
        var pop = Off(Obj("Popup", 0, 0, pc.transform));
        pc.popup = Tween<TweenPosition>(pop);
        pc.popup.from = new Vector3(0, -800);
        pc.txtTitle = Label("Title", "", pop.transform);
        pc.txtMessage = Label("Message", "", pop.transform);
        var grid = Obj("Buttons", 0, -100, pop.transform);
        pc.GridButton = Add<UIGrid>(grid);
        // Yes and No are Clicker buttons in a UIGrid that call the popup's own handlers.
        pc.ButtonYes = Btn("Yes", grid.transform, pc.OnClickYes);
        pc.ButtonNo = Btn("No", grid.transform, pc.OnClickNo);

        var mg = Add<MoreGameManager>(Obj("MoreGameManager"));
        var panel = Obj("MorePanel", -600, 0, mg.transform);
        // The panel is built at x -600 and tweens from there; landscape and portrait items share
        // one prefab.
        mg.mainPanel = Tween<TweenPosition>(panel);
        mg.mainPanel.from = new Vector3(-600, 0);
        mg.type = ScreenType.Landscape;
        mg.grid = Add<UIGrid>(Obj("MoreGrid", 0, 0, panel.transform));
        mg.itemPrefL = mg.itemPrefP = Prefabs.Get("MoreGameItem");
        mg.fade = Off(Obj("MoreFade", 0, 0, mg.transform));
        mg.notifyIcon = Off(Obj("Notify", 0, 0, mg.transform));
        mg.txtNotify = Label("NotifyCount", "", mg.notifyIcon.transform);
        mg.commingSoon = Off(Label("ComingSoon", "Coming soon", mg.transform).gameObject);
        Btn("MoreGames", mg.transform, mg.OnClickButton, "More Games");
        Services(true);
    }

    static void MapScene()
    {
        var ms = Add<MapGameScene>(Obj("MapGameScene"));
        var t = ms.transform;
        ms.txtScore = Label("Score", "", t);
        ms.txtTime = Label("Time", "", t);
        ms.txtCoin = Label("Coins", "", t);
        ms.txtWorld = Label("World", "", t);
        ms.txtWorld1 = Label("WorldTitle", "", t);
        ms.txtLife = Label("Lives", "", t);
        Btn("Menu", t, ms.OnClickMenu);
        Btn("Play", t, ms.OnClickPlay);
        Btn("Rank", t, ms.OnClickRank);
        // GPSManager is added again here, active, but without leaderboards set.
        Add<GPSManager>(Obj("GPSManager")).IsActive = true;
        Add<StartAppBackPlugin>(Obj("StartAppBackPlugin"));
    }

    static void LevelScene()
    {
        var mm = Add<MapManager>(Obj("MapManager"));
        mm.itemLevel = Prefabs.Get("MapItem");
        // Level items come from the MapItem prefab, laid out 200 apart.
        mm.gridMain = Add<UIGrid>(Obj("Grid", 0, 0, mm.transform));
        mm.gridMain.cellWidth = 200;
        Btn("Back", mm.transform, mm.OnClickBack);
        var hand = Obj("Hand");
        Add<UISprite>(hand).spriteName = "hand_1";
        // The hand cycles three sprite names, with time 0.5.
        var anim = Add<NGUIAnimation>(hand);
        anim.time = 0.5f;
        anim.anims = new List<string> { "hand_1", "hand_2", "hand_3" };
    }

    static TextMeshPro Hud(string name, Transform parent) { return Add<TextMeshPro>(Obj(name, 0, 0, parent)); }

    static void MainGameScene()
    {
        // The HUD uses TextMeshPro and the popups use NGUI labels. Level fills txtTimer whenever a
        // GameUIManager exists at that point.
        Add<GameManager>(Obj("GameManager"));
        var ui = Add<GameUIManager>(Obj("GameUIManager"));
        var t = ui.transform;
        ui.txtScore = Hud("Score", t);
        ui.txtTimer = Hud("Timer", t);
        ui.txtLife = Hud("Lives", t);
        ui.txtCoin = Hud("Coins", t);
        ui.buttonPause = Tk("Pause", t, "button_pause");
        ui.block = Off(Obj("Block", 0, 0, t));
        // UIRoot and each popup start inactive.
        ui.UIRoot = Off(Obj("UIRoot", 0, 0, t));
        var root = ui.UIRoot.transform;

        ui.popupWin = Off(Obj("PopupWin", 0, 0, root));
        var win = Add<PopupWin>(ui.popupWin);
        t = win.transform;
        win.txtTimer = Label("WinTime", "", t);
        win.txtCoin = Label("WinCoins", "", t);
        win.txtScore = Label("WinScore", "", t);
        win.effectList = new List<GameObject>();
        for (int i = 1; i <= 5; i++) win.effectList.Add(Off(Obj("Firework" + i, 0, 0, t)));
        // The names Menu, Replay and Levels recur across popups, so a tap by name picks whichever
        // match the object search meets first.
        Btn("Next", t, win.OnClickNext);
        Btn("Menu", t, win.OnClickMenu);
        Btn("Levels", t, win.OnClickLevels);

        ui.popupLose = Off(Obj("PopupLose", 0, 0, root));
        var lose = Add<PopupLose>(ui.popupLose);
        t = lose.transform;
        lose.effect = Off(Obj("LoseEffect", 0, 0, t));
        Btn("Replay", t, lose.OnClickReplay);
        Btn("Menu", t, lose.OnClickMenu);
        Btn("Levels", t, lose.OnClickLevels);

        ui.popupSettings = Off(Obj("PopupSettings", 0, 0, root));
        var set = Add<PopupSettings>(ui.popupSettings);
        // The settings fade and popup are active themselves but sit under the inactive
        // PopupSettings.
        set.fade = Tween<TweenAlpha>(Obj("SettingsFade", 0, 0, set.transform));
        var pop = Obj("SettingsPopup", 0, 0, set.transform);
        set.popup = Tween<TweenScale>(pop);
        set.popup.from = Vector3.zero;
        Btn("Resume", pop.transform, set.OnClickResume);
        Btn("Menu", pop.transform, set.OnClickMenu);
        Btn("Replay", pop.transform, set.OnClickReplay);

        // BtnLeft, BtnRight and BtnJump carry both the tk2d sprite button and the EasyTouch one.
        var cm = Add<ControllerManager>(Obj("ControllerManager"));
        t = cm.transform;
        cm.buttonLeft = Tk("BtnLeft", t, "button_left");
        cm.buttonRight = Tk("BtnRight", t, "button_right");
        cm.buttonJump = Tk("BtnJump", t, "button_jump");
        // Press in Game invokes both components on these objects, so one tap drives the EasyTouch
        // callbacks and the tk2d press together.
        foreach (var b in new[] { cm.buttonLeft, cm.buttonRight, cm.buttonJump }) Add<ETCButton>(b.gameObject);
        cm.buttonFire = Tk("Fire", t, "button_fire");
        cm.buttonDown = Tk("Down", t, "button_down");
        cm.buttonJumpSmall = Tk("SmallJump", t, "button_jump_small");
        // The player is taken from the Player prefab's PlayerController.
        cm.playerPref = Prefabs.Get("Player").GetComponent<PlayerController>();

        var em = Add<EffectManager>(Obj("EffectManager"));
        // Indices follow the Effects array.
        em.enemyDeath = Fx(0);
        em.eatStar = Fx(1);
        em.eatMushRoom = Fx(2);
        em.playerDeath = Fx(3);
        em.explosion = Fx(4);
        em.lostMushRoom = Fx(5);
        em.downPiper = Fx(6);

        // The camera's right edge wakes the enemies it reaches.
        var cam = Obj("Camera", 0, 5);
        Add<APCamera>(cam);
        var edge = Obj("CameraEdge", 4.5f, 0, cam.transform);
        // A 9 by 40 trigger centred 4.5 to the right spans from the camera's x to 9 ahead, and it
        // has a kinematic body.
        Box(edge, 9, 40, true);
        Body(edge, true);
        Add<CameraActionEnemy>(edge);
        Services(false);
    }
}
