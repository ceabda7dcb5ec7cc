// The scenes the code loads, in build order, built as a Unity scene would wire them; art is blank placeholders.
using System.Linq;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Popups start at x = Hidden, which Host.Show reports as off screen.
    /// </summary>
    const float Hidden = 5000;

    /// <summary>
    /// Reordering these calls changes which scene Host.Start's LoadLevel(0) opens, since the
    /// registration order is the build order.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Splash", () => Obj("Splash").AddComponent<splashScreen>());
        Engine.Register("MainMenu", MainMenuScene);
        Engine.Register("MapSelection", MapSelection);
        Engine.Register("CharacterSelection", CharacterSelectionScene);
        Engine.Register("Weapon", Weapon);
        Engine.Register("Targets", TargetsScene);
        Engine.Register("stageSelection", StageSelectionScene);
        Engine.Register("Loading", LoadingScene);
        Engine.Register("Gameplay", Gameplay);
        Engine.Register("Leaderboard_Local", LeaderboardLocal);
        Engine.Register("Leaderboard", Leaderboard);
        Engine.Register("Login", Login);
        Engine.Register("forgot", Forgot);
        Engine.Register("my_account", MyAccount);
        Engine.Register("Buycoins", Buycoins);
        Engine.Register("GameSettings", GameSettings);
        Engine.Register("ContactUs", ContactUs);
        Engine.Register("AboutGame", AboutGame);
        Engine.Register("Instructions", Instructions);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent. With no
        // parent, the object is a root placed at (x, y).
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Button Btn(string name, UnityAction onClick, GameObject parent = null, float x = 0, float y = 0)
    {
        // The Button is returned so callers can reach its gameObject and add an Image or Text to
        // the same object.
        var b = Obj(name, parent, x, y).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Text Txt(string name, GameObject parent = null, float x = 0, float y = 0) => Obj(name, parent, x, y).AddComponent<Text>();

    static Image Img(string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null)
    {
        var i = Obj(name, parent, x, y).AddComponent<Image>();
        // The sprite name defaults to the object's name. For example, Img("ConfirmPop", …) gets a
        // sprite named "ConfirmPop".
        i.sprite = Spr(sprite ?? name);
        return i;
    }

    static InputField Field(string name, GameObject parent) => Obj(name, parent).AddComponent<InputField>();

    /// <summary>
    /// Each placeholder sprite carries only a name, which Host.Show prints as sprite=NAME.
    /// </summary>
    static Sprite Spr(string name) => new Sprite { name = name };

    /// <summary>
    /// Fill copies the given values into the start of an array that already exists and leaves later
    /// entries as they were. If the array is shorter than the values, CopyTo throws.
    /// </summary>
    static void Fill(int[] values, params int[] first) => first.CopyTo(values, 0);

    /// <summary>
    /// Set looks up a public field by name. If the target's type has no such field, GetField gives
    /// null and nothing is set, so a misspelled name fails silently. A value of the wrong type
    /// makes SetValue throw.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field)?.SetValue(target, value);

    // A sprite button found by Physics.Raycast.
    static GameObject SpriteButton(string name, float x, float y, GameObject parent = null)
    {
        var g = Obj(name, parent, x, y);
        g.AddComponent<SpriteRenderer>().sprite = Spr(name);
        // The collider is a 3D BoxCollider, not a Collider2D, and the object has no Button. Host's
        // "click" therefore answers "no button" for these objects.
        g.AddComponent<BoxCollider>();
        return g;
    }

    static void BackButton(string scene, GameObject parent)
    {
        // The back button sits at (-8, 5) relative to its parent, and its click runs onBackClick
        // with LeveltoLoad set to the given scene.
        var back = Obj("Back", parent, -8, 5).AddComponent<BackButtonScript>();
        back.LeveltoLoad = scene;
        back.gameObject.AddComponent<Button>().onClick.AddListener(back.onBackClick);
    }

    static void EscapeTo(string scene) => Obj("EscapeBack").AddComponent<p_back_script>().l = scene;

    static void MainMenuScene()
    {
        Obj("MainMenu").AddComponent<MainMenu>().m = ManagerPrefab();
        var canvas = Obj("Canvas");
        var buttons = Obj("MainMenuButtons", canvas).AddComponent<MainMenuButtons>();
        buttons.inn = Spr("login");
        buttons.outt = Spr("logout");
        buttons.soundOn = Spr("music-on");
        buttons.soundOff = Spr("music-off");
        Btn("Play", buttons.onPlayclick, canvas, 0, 1);
        Btn("Leaderboards", buttons.onLeaderboardsClick, canvas, 0, -1);
        Btn("Instructions", buttons.onInstructionClick, canvas, 0, -2);
        // The Image is added to the Login button's own object, so the button and the image that
        // buttons.Login_button refers to are one object. The Music button is built the same way.
        buttons.Login_button = Btn("Login", buttons.onLoginClick, canvas, 0, -3).gameObject.AddComponent<Image>();
        buttons.soundButton = Btn("Music", buttons.soundclick, canvas, 8, -5).gameObject.AddComponent<Image>();
        SideBar(canvas);
    }

    static SideBarScript SideBar(GameObject canvas)
    {
        var panel = Obj("SidePanel", canvas);
        var bar = Obj("SideBar", panel).AddComponent<SideBarScript>();
        // SideToggle hangs on the canvas, not on SidePanel, so it stays active in the hierarchy
        // even when SidePanel's object is turned off.
        Btn("SideToggle", bar.onActiveClick, canvas, -9, 5);
        // Welcome and SideLogin each get a Text on the button's own object, and that Text is what
        // the side bar keeps.
        bar.Welocme_note = Btn("Welcome", bar.onWelcomeClick, panel, -6, 5).gameObject.AddComponent<Text>();
        bar.LoginButtonText = Btn("SideLogin", bar.OnLoginButtonCLicked, panel, -6, 4).gameObject.AddComponent<Text>();
        Btn("SideLeaderboard", bar.OnLead, panel, -6, 3);
        Btn("SideInstructions", bar.onHowtoPlayClick, panel, -6, 2);
        Btn("SideMap", bar.onGameMapClick, panel, -6, 1);
        Btn("SideAccount", bar.onMyAccountClick, panel, -6, 0);
        Btn("SideCoins", bar.onBuyCoinsClick, panel, -6, -1);
        Btn("SideSettings", bar.onSettingsClick, panel, -6, -2);
        Btn("SideContact", bar.onContactUsClick, panel, -6, -3);
        Btn("SideAbout", bar.onABoutClick, panel, -6, -4);
        Btn("SideSignup", bar.OnSignupClick, panel, -6, -5);
        // SideQuit sits at y = -5.5, half a unit below SideSignup at -5.
        Btn("SideQuit", bar.onGameQuitClick, panel, -6, -5.5f);
        return bar;
    }

    // The "m" prefab: prices, black balloon counts, clips, its two audio sources and the six characters.
    static GameObject ManagerPrefab()
    {
        var g = Obj("m");
        var m = g.AddComponent<Manager>();
        // audBG goes on the prefab's root. aud goes on a child named "sfx", so the manager holds
        // two separate AudioSources.
        m.audBG = g.AddComponent<AudioSource>();
        m.aud = Obj("sfx", g).AddComponent<AudioSource>();
        m.lNumberOfCharacters = 6;
        m.lNumberOfStages = 10;
        m.lIsFirstPlay = true;
        // The six price entries match lNumberOfCharacters = 6. The ten black balloon counts,
        // rising from 0 to 5, match lNumberOfStages = 10. Manager must already allocate these
        // arrays at least that long.
        Fill(m.lPrice, 0, 1700, 800, 3000, 400, 1300);
        Fill(m.lTargetPrice, 700, 600, 400, 6000, 900, 1200);
        Fill(m.BlackBalloonCounts, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5);
        // Every public AudioClip field of Manager gets a placeholder clip named after the field,
        // so an added clip field is filled without changing this code.
        foreach (var f in typeof(Manager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(m, new AudioClip { name = f.Name });
        // Each index 0 to 5 is passed to Character as its gun number, which picks that character's
        // controller script.
        m.Characters = Enumerable.Range(0, 6).Select(Character).ToArray();
        return Engine.Prefab(g);
    }

    // Child 0 holds the animator, child 1 the sprite; "gun"/"shooter", "HandGun", "shooter", "s" and "fire" as the guns look them up.
    static GameObject Character(int gun)
    {
        var c = Obj("character" + gun);
        Obj("body", c).AddComponent<Animator>();
        Obj("sprite", c).AddComponent<SpriteRenderer>().sprite = Spr("character" + gun);
        // There are two objects named "shooter": one under the "gun" barrel at its local (1, 0),
        // and one directly under the character at (2, 0).
        var barrel = Obj("gun", c, 1, 0);
        barrel.AddComponent<MachineGunMOve>();
        Obj("shooter", barrel, 1, 0);
        Obj("HandGun", c, 1, 0).AddComponent<MachineGunMOve>();
        Obj("shooter", c, 2, 0);
        Obj("s", c, 0.5f, 0);
        var fire = Obj("fire", c, 2, 0).AddComponent<SpriteRenderer>();
        // Indices 0 to 4 map to their own controllers. Any other index, here only 5, gets the
        // machine gun controller.
        MonoBehaviour controller = gun switch
        {
            0 => c.AddComponent<HandGun_CharacterController>(),
            1 => c.AddComponent<RifleScript>(),
            2 => c.AddComponent<DeltaPController>(),
            3 => c.AddComponent<TommyGunScript>(),
            4 => c.AddComponent<BazookaScript>(),
            _ => c.AddComponent<MachineGun_CharacterController>(),
        };
        // The controllers are different types, so their fields are filled by name through Set. A
        // controller lacking one of these fields simply doesn't get it. Each character gets a new
        // bullet prefab of its own.
        Set(controller, "Bullet", BulletPrefab());
        Set(controller, "BulletVelocity", 20f);
        Set(controller, "fire", fire);
        return Engine.Prefab(c);
    }

    static GameObject BulletPrefab()
    {
        var b = Obj("bullet");
        // The "Bullet" tag is what Host's "hit" command searches for when it makes every active
        // bullet touch a target.
        b.tag = "Bullet";
        var script = b.AddComponent<BulletScript>();
        script.Scored = ValueText("ScoreText");
        script.Nuggeted = ValueText("NuggetText");
        // The shell is built as a root object and made a separate prefab, not a child of the
        // bullet.
        var shell = Obj("shell");
        shell.AddComponent<Rigidbody2D>();
        shell.AddComponent<SpriteRenderer>().sprite = Spr("shell");
        script.shell = Engine.Prefab(shell);
        b.AddComponent<Rigidbody2D>();
        b.AddComponent<BoxCollider2D>();
        b.AddComponent<SpriteRenderer>().sprite = Spr("bullet");
        return Engine.Prefab(b);
    }

    /// <summary>
    /// ValueText builds a fresh Text-plus-ValueShowers prefab on every call. Bullets, targets and
    /// the zombie each get their own ScoreText and NuggetText copies.
    /// </summary>
    static GameObject ValueText(string name)
    {
        var g = Obj(name);
        g.AddComponent<Text>();
        g.AddComponent<ValueShowers>();
        return Engine.Prefab(g);
    }

    static void SoundSwitches(GameObject parent)
    {
        // Both switches are SpriteButtons, so they are reached by position (sound at (8, -5), sfx
        // at (6, -5)) rather than by Host's "click". Each keeps an Off sprite.
        var sound = SpriteButton("sound", 8, -5, parent).AddComponent<SoundButton>();
        sound.Off = Spr("sound-off");
        var sfx = SpriteButton("sfx", 6, -5, parent).AddComponent<SoundButton>();
        sfx.Off = Spr("sfx-off");
    }

    static void MapSelection()
    {
        var canvas = Obj("Canvas");
        var map = Obj("MapSelectionButtons", canvas).AddComponent<MapSelectionButtons>();
        map.BGAnimator = Obj("MapBG", canvas).AddComponent<Animator>();
        map.dropLike = Btn("Stages", map.onStagesButtonCLick, canvas, 0, 2).gameObject.AddComponent<Image>();
        Btn("Level", map.OnLevelbuttonClick, canvas, 0, 0);
        Btn("Back", map.onBackButtonClick, canvas, -8, 5);
        // Home is a SpriteButton with a Buttons script pointed at "MainMenu", not a UI Button.
        SpriteButton("Home", 8, 5, canvas).AddComponent<Buttons>().LevelToBeloaded = "MainMenu";
        SoundSwitches(canvas);
        EscapeTo("MainMenu");
    }

    static void CharacterSelectionScene()
    {
        var canvas = Obj("Canvas");
        var login = Obj("Login", canvas, 8, 5);
        // The Login object carries the script, the Image and the Button together at (8, 5). The
        // listener is added after the script exists, because it binds buttons.onLoginClick.
        var buttons = login.AddComponent<CharacterSelectionButtons>();
        buttons.loginButton = login.AddComponent<Image>();
        buttons.loggedIn = Spr("login");
        buttons.loggedOut = Spr("logout");
        login.AddComponent<Button>().onClick.AddListener(buttons.onLoginClick);
        Btn("Leaderboard", buttons.onLeaderboardClick, canvas, 4, -4);
        Btn("Play", buttons.onPlayClick, canvas, 0, -4);
        Btn("Back", buttons.onBackButtonClick, canvas, -8, 5);
        Btn("FireArm", buttons.onFireArmClick, canvas, -4, 0);
        Btn("Target", buttons.onTargetClick, canvas, 0, 0);
        Btn("Level", buttons.onLevelClick, canvas, 4, 0);
        // The SideBarScript that SideBar returns is stored in buttons.s.
        buttons.s = SideBar(canvas);
    }

    // Shop buttons "0".."N-1", each with a child of its own name holding the item's image, a price text and a Watch button.
    static void ShopScene(string selectionName, int count, System.Func<GameObject, MonoBehaviour> selection)
    {
        var canvas = Obj("Canvas");
        var holder = Obj(selectionName, canvas);
        // The three popups are created before the shop script, so their objects exist when the
        // script's fields are filled, and they start off screen at x = Hidden.
        var confirm = Img("ConfirmPop", canvas, Hidden);
        var buyCoins = Img("BuyCoinPop", canvas, Hidden);
        var code = Img("CodePop", canvas, Hidden);
        var shop = selection(holder);
        // Both shop types are filled through one dynamic reference. The members are resolved at
        // run time, so a type missing any of them throws a RuntimeBinderException here, unlike
        // Set, which skips quietly.
        dynamic s = shop;
        s.ConfermationPop = confirm.gameObject;
        s.BuyCoinPop = buyCoins.gameObject;
        s.UseCodePop = code.gameObject;
        s.CurrentGUn = Img("CurrentGun", confirm.gameObject);
        s.Pricetext = Txt("Pricetext", confirm.gameObject);
        s.t = Txt("CodeStatus", code.gameObject);
        s.codef = Field("Code", code.gameObject);
        s.s = new Color(1, 0.8f, 0);
        // The lambdas call through the dynamic reference, so each method is looked up when the
        // button is clicked, not when the scene is built.
        Btn("Buy", () => s.OnGunPurchase(), confirm.gameObject);
        Btn("NotNow", () => s.NotNow(), confirm.gameObject);
        Btn("UseCode", () => s.UseCodePopDisplay(), confirm.gameObject);
        Btn("KeepPlaying", () => s.KeepPlaying(), buyCoins.gameObject);
        Btn("Submit", () => s.SubmitMessage(), code.gameObject);
        Btn("Cancel", () => s.Cancel(), code.gameObject);
        Btn("Play", () => s.onPlayClick(), canvas, 6, -5);
        Btn("Back", () => s.onBackClick(), canvas, -8, 5);
        Txt("Nuggets", canvas, 6, 5).gameObject.AddComponent<NuggetPlate>();
        var texts = new Text[count];
        var images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            // Items are spaced 3 units apart from x = -6. The six weapons sit at -6 to 9 and the
            // four targets at -6 to 3, all within Show's on-screen range.
            var item = Obj(i.ToString(), canvas, -6 + 3 * i, 0);
            images[i] = item.AddComponent<Image>();
            // The item object holds the back Image kept in images[i]. Its child of the same name
            // shows "gun"+i or "target"+i.
            Img(i.ToString(), item, 0, 0, (selectionName == "WeaponSelection" ? "gun" : "target") + i);
            texts[i] = Txt("Price" + i, item, 0, -1);
            var button = item.AddComponent<Button>();
            if (selectionName == "WeaponSelection")
            {
                var cb = item.AddComponent<CharacterButton>();
                // This cast only runs in the WeaponSelection branch, where Weapon's selector has
                // returned a CharacterSelection.
                cb.cs = (CharacterSelection)shop;
                button.onClick.AddListener(cb.onCharacterButtonClick);
                Btn("Watch" + i, cb.OnWatchClick, item, 0, -2);
            }
            else
            {
                var tb = item.AddComponent<TargetButton>();
                button.onClick.AddListener(tb.onTargetButtonClick);
                Btn("Watch" + i, tb.OnWatchClick, item, 0, -2);
            }
        }
        // The two shop types name their price-text and back-image arrays differently. Set fills
        // whichever name applies and does nothing if the field is missing.
        Set(shop, selectionName == "WeaponSelection" ? "CharacterPriceText" : "TargetPriceText", texts);
        Set(shop, selectionName == "WeaponSelection" ? "CharacterBackimages" : "TargetBackImage", images);
    }

    static void Weapon() => ShopScene("WeaponSelection", 6, g =>
    {
        var cs = g.AddComponent<CharacterSelection>();
        cs.n = new Color(1, 1, 1);
        return cs;
    });

    static void TargetsScene() => ShopScene("TargetSelection", 4, g => g.AddComponent<TargetSelection>());

    static void StageSelectionScene()
    {
        var canvas = Obj("Canvas");
        var stages = Obj("StageSelection", canvas).AddComponent<StageSelection>();
        var bg = Obj("BG", canvas);
        for (int i = 0; i < 10; i++)
        {
            // Ten level buttons are spaced 1.5 apart from x = -7, so level 9 sits at 6.5. The
            // sprite names count from 1: object "0" shows "level1".
            var level = Obj(i.ToString(), bg, -7 + 1.5f * i, 0);
            var script = level.AddComponent<LevelButton>();
            script.c_sel = new Color(1, 0.8f, 0);
            script.c_nor = new Color(1, 1, 1);
            level.AddComponent<Image>().sprite = Spr("level" + (i + 1));
            level.AddComponent<Button>().onClick.AddListener(script.LevelButtonClick);
        }
        Btn("Play", stages.OnPlayCLick, canvas, 0, -4);
        Btn("Back", stages.onBackButtonClick, canvas, -8, 5);
    }

    static void LoadingScene()
    {
        var loading = Obj("Loading").AddComponent<Loading>();
        loading.LoadBar = Img("Bar");
        loading.LevelToLoad = "Gameplay";
    }

    static void Gameplay()
    {
        var canvas = Obj("Canvas");
        // StageManager sits at (-7, 0) on a trigger BoxCollider2D.
        var smObject = Obj("StageManager", null, -7, 0);
        smObject.AddComponent<BoxCollider2D>().isTrigger = true;
        var sm = smObject.AddComponent<StageManager>();
        sm.gameTime = 60;
        sm.blackPointReduction = 20;
        // Hit points rise from the outer ring (10) through the middle (20) and inner (30) rings to
        // the target (100). Nugget points rise the same way: 1, 2, 3, then 5.
        sm.OuthitPoints = 10;
        sm.MidHitPoints = 20;
        sm.InHitPoints = 30;
        sm.TargetHitPoints = 100;
        sm.OutNuggetPoints = 1;
        sm.MidNuggetPoints = 2;
        sm.InNuggetPoints = 3;
        sm.TargetNuggetPoints = 5;
        sm.NuggetMultiplier = 2;
        sm.rotationSpeed = 0.5f;
        sm.black = 1;
        sm.c1 = new Color(0, 0, 0);
        // There are twelve balloon sprites, the same count as the balloons placed on each ring
        // below.
        sm.bubbles = Enumerable.Range(0, 12).Select(i => Spr("balloon" + i)).ToArray();
        sm.Goldlvl0 = Spr("gold0");
        sm.Goldlvl1 = Spr("gold1");
        sm.Goldlvl2 = Spr("gold2");
        sm.Goldlvl3 = Spr("gold3");
        sm.UnlimitedAmmo = Spr("unlimited");

        sm._level = Txt("Level", canvas, -2, 5);
        sm._time = Txt("Time", canvas, 0, 5);
        sm._Score = Txt("Score", canvas, 2, 5);
        sm._HighScore = Txt("Best", canvas, 4, 5);
        sm._NuggetNumber = Txt("NuggetNumber", canvas, 6, 5);
        sm._reload = Txt("ReloadText", canvas, -8, 4);
        // The reload text starts disabled, and Host.Show prints a Text only while it is enabled.
        sm._reload.enabled = false;
        sm.Gold = Img("Gold", canvas, 8, 5, "gold0");
        sm.d = Txt("Debug", canvas, 0, -6);
        var reloadTrans = Obj("ReloadTrans", canvas, -8, 5);
        // Six ammo images named "0" to "5" sit 0.5 apart under ReloadTrans, followed by the
        // unlimited-ammo image "unT" at x = 3.
        for (int i = 0; i < 6; i++) Img(i.ToString(), reloadTrans, 0.5f * i, 0, "ammo");
        Img("unT", reloadTrans, 3, 0, "unlimited");
        sm.ReloadTrans = reloadTrans.transform;

        sm.TimeUpPop = Img("TimeUp", canvas, Hidden);
        Btn("TimeUpRetry", sm.onRetryClick, sm.TimeUpPop.gameObject, -1, -1);
        Btn("TimeUpBack", sm.onBackClick, sm.TimeUpPop.gameObject, 1, -1);
        sm.WinPopUp = Img("winpop", canvas, Hidden);
        Btn("Next", sm.onNextClick, sm.WinPopUp.gameObject, 1, -1);
        Btn("Retry", sm.onRetryClick, sm.WinPopUp.gameObject, 0, -1);
        Btn("Back", sm.onBackClick, sm.WinPopUp.gameObject, -1, -1);
        sm.CompleteGamePopUp = Img("complete", canvas, Hidden);
        Txt("CompleteText", sm.CompleteGamePopUp.gameObject);
        Btn("Continue", sm.StartZombieStage, sm.CompleteGamePopUp.gameObject, 0, -1);
        // ReloadPopUp is parked at y = 1000 instead of x = Hidden, which still puts it outside
        // Show's |y| ≤ 6 range.
        sm.ReloadPopUp = Img("reload", canvas, 0, 1000);
        Btn("Reload", sm.Reload, sm.ReloadPopUp.gameObject);
        sm.losePop = Img("lose", canvas, Hidden);
        Btn("LoseBack", sm.onBackClick, sm.losePop.gameObject, 0, -1);
        sm.loginPop = Img("loginpop", canvas, Hidden).gameObject;
        Btn("PopLogin", sm.LoginPop, sm.loginPop, -1, -1);
        Btn("PopSignup", sm.OnSignupClick, sm.loginPop, 1, -1);
        sm.LoginScreen = Img("LoginPanel", canvas, Hidden).gameObject;
        // The in-game login form lives inside LoginScreen, so it starts off screen with that
        // panel.
        var inGame = Obj("InGameLogin", sm.LoginScreen).AddComponent<login>();
        inGame.lec = " ";
        inGame.login_status = Txt("GameLoginStatus", sm.LoginScreen, 0, 1);
        inGame.uname = Field("GameUsername", sm.LoginScreen);
        inGame.pass = Field("GamePassword", sm.LoginScreen);
        Btn("GameLoginSubmit", inGame.SubmitName, sm.LoginScreen, 0, -1);
        Obj("settings", canvas);
        sm.SettingScreen = Img("SettingScreen", canvas, Hidden).gameObject;
        Btn("SettingsOpen", sm.onSettingClick, canvas, 8, -5);
        Btn("SettingsClose", sm.OnSettingOut, sm.SettingScreen);

        var rings = Obj("Rings", null, 3, 0);
        // Three rings, Out, Mid and In, with radii 4, 3 and 2, each hold twelve balloons spaced
        // 30° (π/6) apart around the Rings centre at (3, 0). For example, balloon "3" of Out is at
        // angle π/2, local (0, 4), world (3, 4).
        var ringTransforms = new[] { ("Out", 4f), ("Mid", 3f), ("In", 2f) }.Select(r =>
        {
            var ring = Obj(r.Item1, rings);
            for (int i = 0; i < 12; i++)
            {
                var angle = i * System.Math.PI / 6;
                var balloon = Obj(i.ToString(), ring, r.Item2 * (float)System.Math.Cos(angle), r.Item2 * (float)System.Math.Sin(angle));
                balloon.AddComponent<SpriteRenderer>();
                balloon.AddComponent<CircleCollider2D>();
                balloon.AddComponent<Animator>();
            }
            return ring.transform;
        }).ToArray();
        sm.Out = ringTransforms[0];
        sm.Mid = ringTransforms[1];
        sm.In = ringTransforms[2];
        // The target shares the rings' centre at (3, 0).
        var target = Obj("Target", null, 3, 0);
        target.AddComponent<SpriteRenderer>().sprite = Spr("target");
        target.AddComponent<CircleCollider2D>();
        target.AddComponent<Animator>();

        // Each tuple is name, x, y and score. For example, RCPlane sits at (0, -4) worth 100.
        sm.Targets = new[] { ("SureShot", 0f, 4f, 50), ("Salute", 7f, 4f, 30), ("RCPlane", 0f, -4f, 100) }.Select(t =>
        {
            var g = Obj(t.Item1, null, t.Item2, t.Item3);
            g.AddComponent<SpriteRenderer>().sprite = Spr(t.Item1);
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            g.AddComponent<Animator>();
            // Only Salute gets saluteScript. The two script types differ, so their fields are
            // filled by name through Set.
            MonoBehaviour script = t.Item1 == "Salute" ? g.AddComponent<saluteScript>() : g.AddComponent<Targets_Behaviour_Script>();
            Set(script, "Score", t.Item4);
            Set(script, "RenewTime", 3);
            Set(script, "Scored", ValueText("ScoreText"));
            Set(script, "Nuggeted", ValueText("NuggetText"));
            Set(script, "hitted", new AudioClip { name = "hit" });
            return g;
        }).ToArray();

        var wall = Obj("Wall", null, 11, 0);
        // The wall sits at x = 11, just past Show's on-screen limit of |x| ≤ 10, and carries the
        // "KillBullet" tag.
        wall.tag = "KillBullet";
        wall.AddComponent<BoxCollider2D>();
        for (int i = 0; i < 2; i++)
        {
            // Two backgrounds start at x = -20 and x = 0, move at speed 0.5, and respawn at (-20,
            // 0, 0).
            var bg = Obj("BG" + i, null, -20 + 20 * i, 0).AddComponent<BGMove>();
            bg.Speed = 0.5f;
            bg.respawntime = 40;
            bg.respawnPostion = new Vector3(-20, 0, 0);
        }

        var zombie = Obj("zombie");
        zombie.tag = "zombie";
        zombie.AddComponent<SpriteRenderer>().sprite = Spr("zombie");
        zombie.AddComponent<BoxCollider2D>();
        zombie.AddComponent<Animator>();
        var walker = zombie.AddComponent<ZombieBehaviourScript>();
        // The zombie's speed is -1. The zombie is handed to StageManager only as the single prefab
        // in Zombies.
        walker.speed = -1;
        walker.Scored = ValueText("ScoreText");
        walker.Nuggeted = ValueText("NuggetText");
        sm.Zombies = new[] { Engine.Prefab(zombie) };
    }

    static void Login()
    {
        var canvas = Obj("Canvas");
        var login = Obj("LoginForm", canvas).AddComponent<login>();
        login.uname = Field("Username", canvas);
        login.pass = Field("Password", canvas);
        login.login_status = Txt("Status", canvas, 0, -2);
        Btn("Submit", login.SubmitName, canvas, 0, -1);
        Btn("Signup", login.OnSignupClick, canvas, -2, -3);
        Btn("Forgot", login.OnForgetClick, canvas, 2, -3);
        EscapeTo("MainMenu");
    }

    static void Forgot()
    {
        var canvas = Obj("Canvas");
        var recover = Obj("RecoverPassword", canvas).AddComponent<RecoverPassword>();
        recover.email = Field("Email", canvas);
        recover.t = Txt("Status", canvas, 0, -2);
        Btn("Submit", recover.SubmitMessage, canvas, 0, -1);
        EscapeTo("Login");
    }

    static void Leaderboard()
    {
        var canvas = Obj("Canvas");
        var boards = Obj("Leaderboards", canvas);
        // topscores and Leaderboards share one object. topscores writes into the Scores text.
        boards.AddComponent<topscores>().HighScores = Txt("Scores", canvas);
        var script = boards.AddComponent<Leaderboards>();
        Btn("Back", script.OnBackClick, canvas, -8, 5);
        Btn("Local", script.onLocalClick, canvas, 8, 5);
        EscapeTo("MainMenu");
    }

    static void LeaderboardLocal()
    {
        var canvas = Obj("Canvas");
        var local = Obj("LocalLeaderboards", canvas).AddComponent<LocalLeaderboards>();
        local.LeaderBoardsText = Txt("Scores", canvas);
        Btn("Back", local.OnBackClick, canvas, -8, 5);
    }

    static void MyAccount()
    {
        var canvas = Obj("Canvas");
        // Each plate gets the label s that precedes its value.
        Txt("Username", canvas, 0, 3).gameObject.AddComponent<UsernamePlate>().s = "Username : ";
        Txt("Levels", canvas, 0, 2).gameObject.AddComponent<levelPlate>().s = "Levels completed : ";
        Txt("TotalScore", canvas, 0, 1).gameObject.AddComponent<Total_score_plate>().s = "Total score : ";
        Txt("Nuggets", canvas, 0, 0).gameObject.AddComponent<NuggetPlate>();
        var logoutButton = Obj("Logout", canvas, 0, -2);
        // The Logout button gets no listener here. The logout script receives the button's object
        // instead.
        logoutButton.AddComponent<Button>();
        Obj("LogoutScript", canvas).AddComponent<logout>().logoutbtn = logoutButton;
        BackButton("MainMenu", canvas);
    }

    static void Buycoins()
    {
        var canvas = Obj("Canvas");
        Txt("Nuggets", canvas, 6, 5).gameObject.AddComponent<NuggetPlate>();
        IAPScript last = null;
        foreach (var pack in new[] { "100", "200", "300", "400", "500", "600" })
        {
            // Only the first digit of the pack name sets x = -7.5 + 2.5 × digit. "100" lands at -5
            // and "600" at 7.5, so pack names need distinct first digits.
            last = Obj(pack, canvas, -7.5f + 2.5f * (pack[0] - '0'), 0).AddComponent<IAPScript>();
            last.gameObject.AddComponent<Button>().onClick.AddListener(last.OnCLickingBuy);
        }
        // Back is wired to the last IAPScript, the "600" pack's. The pack list is not empty, so
        // last is never null here.
        Btn("Back", last.back, canvas, -8, 5);
    }

    static void GameSettings()
    {
        var canvas = Obj("Canvas");
        var settings = Obj("GameSetting", canvas).AddComponent<GameSetting>();
        settings.sfx = Obj("SFX", canvas, 0, 1).AddComponent<Toggle>();
        settings.music = Obj("MusicToggle", canvas, 0, 0).AddComponent<Toggle>();
        settings.s = Obj("Volume", canvas, 0, -1).AddComponent<Slider>();
        // ChangeVol listens on the slider. Host's "set" command sets the value and then invokes
        // onValueChanged.
        settings.s.onValueChanged.AddListener(settings.ChangeVol);
        BackButton("MainMenu", canvas);
    }

    static void ContactUs()
    {
        var canvas = Obj("Canvas");
        var form = Obj("Form", canvas);
        var contact = Obj("ContactUs", canvas).AddComponent<ContactUs_Script>();
        contact.Name = Field("Name", form);
        contact.Email = Field("Email", form);
        contact.Message = Field("Message", form);
        // The form object holds the three fields and Submit, and the script keeps the form as all.
        contact.all = form;
        contact.t = Txt("Status", canvas, 0, -3);
        Btn("Submit", contact.SubmitMessage, form, 0, -2);
        BackButton("MainMenu", canvas);
    }

    static void AboutGame()
    {
        var canvas = Obj("Canvas");
        // The About object's aboutGame script is created inline just to bind its LoadLink to the
        // Link button.
        Btn("Link", Obj("About", canvas).AddComponent<aboutGame>().LoadLink, canvas, 0, -2);
        BackButton("MainMenu", canvas);
        EscapeTo("MainMenu");
    }

    static void Instructions()
    {
        var canvas = Obj("Canvas");
        var screen = Obj("InstructionScreen", canvas).AddComponent<InstructionScreen>();
        screen.fill = Spr("dot-filled");
        screen.empty = Spr("dot-empty");
        screen.mes = Txt("Message", canvas);
        // Nine dots sit one unit apart from x = -4 to 4, and all start with the empty sprite.
        screen.dots = Enumerable.Range(0, 9).Select(i => Img("Dot" + i, canvas, -4 + i, -3, "dot-empty")).ToArray();
        Btn("Next", screen.NextClick, canvas, 6, 0);
        Btn("Prev", screen.BackClick, canvas, -6, 0);
        Btn("Back", screen.BackButtonClick, canvas, -8, 5);
        EscapeTo("MainMenu");
    }
}
