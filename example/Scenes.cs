// The scenes and the network prefab that the game's editor would hold, built in code with the
// inspector fields wired as the scripts use them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Utility;

/// <summary>
/// Each builder runs inside Engine.Build when its scene loads, so every object here is new for that
/// load, and Awake waits until all fields are wired.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Splash", () => Make("SlpashScene").AddComponent<SlpashScene>());
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("LevelSelection", LevelSelection);
        Engine.Register("GamePlay", GamePlay);
        Engine.Register("GamePlay(Multiplayer)", Multiplayer);
        // The prefab is stored as a builder, not a built object, so each call of NinjaPrefab makes
        // a new ninja; the key is the name Program's join command passes.
        PhotonNetwork.prefabs["_Ninja_Custom"] = NinjaPrefab;
    }

    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy already follows the parent;
    /// SetActive(false) finds no awake scripts to disable yet, because builders run with Awake held
    /// back.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();
    static AnimationClip Clip(string name, float length = 1) => new AnimationClip { name = name, length = length };

    static void MainMenu()
    {
        var menu = Make("MainMenuScript").AddComponent<MainMenuScript>();
        menu.MainMenu = Make("MainMenu");
        // The panels other than MainMenu start hidden, so only the main menu shows on load.
        menu.helpScreen = Make("HelpScreen", active: false);
        menu.exit_Panel = Make("ExitPanel", active: false);
        menu.rate_Us_Panel = Make("RateUsPanel", active: false);
        menu.Mode_Panel = Make("ModePanel", active: false);
        // TxtName sits under the hidden mode panel; Program.Find still reaches it, because it
        // falls back to inactive objects.
        menu.TxtName = Label("TxtName", menu.Mode_Panel);

        var character = Make("Character");
        character.AddComponent<Animation>();
        character.AddComponent<MainMenuAnimationToggle>().clipAnims = new[] { "Idle", "Roar", "Attack" }.Select(n => Clip(n)).ToList();

        var play = Make("BtnPlay", menu.MainMenu);
        play.AddComponent<Image>();
        play.AddComponent<TintSprite>().transitionType = TransitionType.tintColor;
        var help = Make("BtnHelp", menu.MainMenu);
        // The Image starts with the very Sprite object that is set as spriteNormal.
        var helpSprite = new Sprite { name = "help" };
        help.AddComponent<Image>().sprite = helpSprite;
        var swap = help.AddComponent<TintSprite>();
        swap.spriteNormal = helpSprite;
        swap.spritePressed = new Sprite { name = "help_pressed" };

        // Menu effects on timers: a glow shows at 1 s and goes at 3 s, smoke goes at 2 s, a flash after 1 s.
        var glow = Make("Glow", active: false);
        var smoke = Make("Smoke");
        var timers = Make("Timers").AddComponent<TimedObjectActivator>();
        timers.entries.entries = new[] {
            new TimedObjectActivator.Entry { target = glow, action = TimedObjectActivator.Action.Activate, delay = 1 },
            new TimedObjectActivator.Entry { target = glow, action = TimedObjectActivator.Action.Deactivate, delay = 3 },
            new TimedObjectActivator.Entry { target = smoke, action = TimedObjectActivator.Action.Destroy, delay = 2 } };
        Make("Flash").AddComponent<TimedObjectDestructor>();
    }

    static void LevelSelection()
    {
        var selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.pleaseWait = Make("PleaseWait");
        selection.LoadingBar = Make("LoadingBar", selection.pleaseWait).AddComponent<Image>();
        // The bar starts empty; show reports its fillAmount as loading goes on.
        selection.LoadingBar.fillAmount = 0;
        selection.lockSprite = new Sprite { name = "lock" };
        // Five buttons, Level1 to Level5, each get a child named lock that holds an Image; every
        // lock child shares that name, so Find "lock" gives the first active one.
        selection.levels = Enumerable.Range(1, 5).Select(n =>
        {
            var button = Make("Level" + n).AddComponent<Button>();
            Make("lock", button.gameObject).AddComponent<Image>();
            return button;
        }).ToArray();
    }

    /// <summary>The part both gameplay scenes share: GameManager with its levels, panels and texts.</summary>
    static GameManager Gameplay()
    {
        // Both gameplay scenes call this, so the GameManager, its five levels and its panels are
        // built alike in each.
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.Levels = Enumerable.Range(1, 5).Select(Level).ToArray();
        manager.ironMan2 = Make("ironMan2", active: false);
        manager.LevelComplete = Make("LevelComplete", active: false);
        manager.GameOver = Make("GameOver", active: false);
        manager.pausePanel = Make("Pause", active: false);
        manager.pnPleaseWait = Make("PleaseWait");
        manager.LoadingBar = Make("LoadingBar", manager.pnPleaseWait).AddComponent<Image>();
        // The ten labels sit under the two hidden panels, LC_ under LevelComplete and GO_ under
        // GameOver, and stay inactive until their panel shows.
        manager.LC_Wins = Label("LC_Wins", manager.LevelComplete);
        manager.LC_Looses = Label("LC_Looses", manager.LevelComplete);
        manager.LC_Life_Height = Label("LC_Life_Height", manager.LevelComplete);
        manager.LC_Highest_Height = Label("LC_Highest_Height", manager.LevelComplete);
        manager.LC_Last_Height = Label("LC_Last_Height", manager.LevelComplete);
        manager.GO_Wins = Label("GO_Wins", manager.GameOver);
        manager.GO_Looses = Label("GO_Looses", manager.GameOver);
        manager.GO_Life_Height = Label("GO_Life_Height", manager.GameOver);
        manager.GO_Highest_Height = Label("GO_Highest_Height", manager.GameOver);
        manager.GO_Last_Height = Label("GO_Last_Height", manager.GameOver);
        // The Image starts disabled, which Program's show command reports as hidden.
        Make("bloodSprite").AddComponent<Image>().enabled = false;
        Make("DeathZone", tag: "GameOver").AddComponent<Collider>();
        // Tagged MainCamera so that HeroCamera's FindGameObjectWithTag finds it.
        Make("Main Camera", tag: "MainCamera");
        return manager;
    }

    /// <summary>Level n holds n patrolling enemies, Ninja1..Ninja{n}, each with a sword.</summary>
    static GameObject Level(int n)
    {
        // Levels start inactive, so none of their ninjas run until one level is switched on.
        var level = Make("Level" + n, active: false);
        for (int k = 1; k <= n; k++)
        {
            var ninja = Make("Ninja" + k, level, tag: "NinjaAI");
            // Ninja k stands at x = 3k, z = 10, so Level3 holds ninjas at x 3, 6 and 9.
            ninja.transform.position = new Vector3(3 * k, 0, 10);
            ninja.AddComponent<Collider>();
            ninja.AddComponent<Animation>();
            var ai = ninja.AddComponent<NinjaAI>();
            ai.idle = Clip("idle");
            ai.walk = Clip("walk");
            ai.attacks.Add(Clip("attack"));
            // The hit clip lasts half a second; the others use Clip's one-second default.
            ai.getHit.Add(Clip("getHit", 0.5f));
            ai.death = Clip("death");
            ai.isPatrol = true;
            // Names are unique within a level but repeat across levels, so Find prefers the copy
            // in the active level.
            Make("Ninja" + k + "Sword", ninja).AddComponent<SwordCollision>();
        }
        return level;
    }

    static void GamePlay()
    {
        Gameplay();
        var slider = Make("SliderHealth").AddComponent<Slider>();
        var hero = Make("Hero", tag: "Player");
        hero.AddComponent<Collider>();
        var player = hero.AddComponent<Player>();
        player.sliderHealth = slider;
        player.srcGetHit = hero.AddComponent<AudioSource>();
        hero.AddComponent<HeroCtrl>();
        hero.AddComponent<HeroCamera>();
        var sword = Make("HeroSword", hero).AddComponent<SwordCollision>();
        // This sets the SwordCollision's own tag member; the HeroSword object's tag stays
        // Untagged.
        sword.tag = "NinjaAI";
        sword.damage = 35;

        // The HUD, with its special button and joystick, starts hidden; StoryPanel receives it as
        // hudSystem.
        var hud = Make("HUD", active: false);
        var special = Make("SpecialButton", hud).AddComponent<ActiveSpecialButton>();
        special.btnActive = Make("BtnSpecial", hud);
        special.btnDisabled = Make("BtnSpecialDisabled", hud);
        special.activeInLevel = 3;
        var joystick = Make("Joystick", hud);
        joystick.AddComponent<JoystickCircle>();
        joystick.AddComponent<JoystickGetAxis>();

        var panel = Make("StoryPanel");
        var story = panel.AddComponent<StoryManager>();
        story.panelStory = panel;
        story.hudSystem = hud;
        story.txtLevel = Label("TxtLevel", panel);
        story.txtStory = Label("TxtStory", panel);
        story.txtStory.gameObject.AddComponent<AutoType>();
        // TxtStory carries AutoType but starts inactive, so AutoType neither wakes nor starts
        // until it is shown.
        story.txtStory.gameObject.SetActive(false);
    }

    static void Multiplayer()
    {
        var manager = Gameplay();
        var network = Make("NetworkScript").AddComponent<NetworkScript>();
        network.GM = manager;
        network.SpawnPoint1 = Make("SpawnPoint1").transform;
        // The two spawn points sit 6 units apart on x, at -3 and 3.
        network.SpawnPoint1.position = new Vector3(-3, 0, 0);
        network.SpawnPoint2 = Make("SpawnPoint2").transform;
        network.SpawnPoint2.position = new Vector3(3, 0, 0);
        network.WaitingPanel = Make("WaitingPanel");
        network.Player2Image = Make("Player2Image", network.WaitingPanel).AddComponent<Image>();
        network.PSpirite = new[] { "ninja_red", "ninja_blue", "ninja_green" }.Select(n => new Sprite { name = n }).ToArray();
        // A null parent makes both labels root objects.
        network.DeviceName = new[] { Label("DeviceName1", null), Label("DeviceName2", null) };
        network.HudSys = Make("HudSys", active: false);
        // HudSys starts hidden, so its HudGamePlay and bl_HudManager do not start until it is
        // shown.
        network.HudSys.AddComponent<HudGamePlay>().targetTexture = new Texture2D { name = "marker" };
        network.HudSys.AddComponent<bl_HudManager>().Huds.Add(new bl_HudInfo());
    }

    static GameObject NinjaPrefab()
    {
        var ninja = Make("_Ninja_Custom", tag: "Player");
        ninja.AddComponent<Collider>();
        ninja.AddComponent<PhotonView>();
        ninja.AddComponent<Player>().srcGetHit = ninja.AddComponent<AudioSource>();
        ninja.AddComponent<Hero_Network>();
        ninja.AddComponent<NewtorkPlayer>();
        // Disabled, so the engine never runs its Start or LateUpdate; without this, every spawned
        // ninja would move the one MainCamera.
        ninja.AddComponent<HeroCamera>().enabled = false;
        ninja.AddComponent<ShowInfoOfPlayer>();
        return ninja;
    }
}
