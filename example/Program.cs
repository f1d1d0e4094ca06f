// The start: does the engine's part of running the game. It registers the scenes it builds, loads
// scene 0 (the title menu), feeds a player's input, steps frames and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs one scripted session against the game's scripts. The static fields are filled by BuildTitle
/// and BuildFarm as each scene is built, and Main and the helpers read them, so a field holds a
/// usable object only once its scene has loaded. After the switch to the farm, menu, scheme and
/// language still refer to the title scene's components, because nothing reassigns them.
/// </summary>
static class Program
{
    static mainMenu menu;
    static MainMenuSelectScheme scheme;
    static LanguageChangerMenu language;
    static TMP_Dropdown languageDropdown;
    static Button playButton, normalButton;
    static moneyCount hud;
    static playerController player;
    static Collider seedTrigger;
    static plantCrop plot;
    /// <summary>
    /// Holds the last line ShowFarm printed; it is null at first, so the first ShowFarm always
    /// prints.
    /// </summary>
    static string farmShown;

    /// <summary>
    /// Both scenes are registered before the first LoadScene because LoadScene accepts only build
    /// indexes already in Host.Scenes and logs an error for any other.
    /// </summary>
    static void Main()
    {
        Host.Reset();
        // Each entry pairs a scene name with its builder: LoadScene by name searches these names,
        // and applying a load calls the builder after the previous scene's objects are unloaded.
        Host.Scenes[0] = ("MainMenu", BuildTitle);
        Host.Scenes[1] = ("NormalLevel", BuildFarm);

        // LoadScene only queues index 0. BuildTitle runs when the queued load is applied at the
        // end of a frame, so the Step that follows must come before anything reads menu, scheme or
        // language.
        SceneManager.LoadScene(0);
        Host.Step();
        Host.Run(0.6f);
        Show("Title menu");

        Console.WriteLine("> The player picks the keyboard scheme.");
        // Invoking onClick runs the button's listeners directly, with no pointer or selection
        // event. The listener BuildTitle gave Option1 is empty, so any change printed next comes
        // from other listeners on that button.
        scheme.buttonOpcion1.onClick.Invoke();
        Show("Scheme chosen");

        Console.WriteLine("> The player switches the language to Spanish.");
        // This goes through the dropdown's value setter: 1 differs from the current 0 and is
        // clamped to 0..8 for the nine options. The caption becomes "Español", and onValueChanged
        // is raised with 1. Setting 1 a second time would do nothing.
        languageDropdown.value = 1;
        Show("Language");

        Console.WriteLine("> The player opens Play.");
        playButton.onClick.Invoke();
        Show("Play panel");
        Console.WriteLine($"  nightmare mode: {(menu.nightmareButton.interactable ? "unlocked" : "locked")}");

        Console.WriteLine("> The player starts a normal run.");
        normalButton.onClick.Invoke();
        // Starting the run is split into Run(1f) and Run(1.1f), so the volume and black-screen
        // alpha are printed partway through, before the active scene is read.
        Host.Run(1f);
        Console.WriteLine($"  volume {AudioListener.volume:0.0}, black screen alpha {menu.blackScreen.canvasRenderer.GetAlpha():0.00}");
        Host.Run(1.1f);
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"Scene loaded: {scene.buildIndex} ({scene.name}); menu left behind: {(menu == null ? "none" : "still there")}");
        ShowFarm();

        Console.WriteLine("> The player walks to the first seed and takes it.");
        WalkTo(seedTrigger);
        Tap("Interact");
        ShowFarm();

        Console.WriteLine("> The player walks to the plot and plants a seed.");
        WalkTo(plot.GetComponent<Collider>());
        Tap("Plant");
        ShowFarm();
        // Three rounds, each one Water tap and then Run(10.5f, 0.5f), printing the crop animator's
        // current state after each wait.
        for (int i = 1; i <= 3; i++)
        {
            Console.WriteLine($"> The player waters the crop ({i} of 3) and waits for it to grow.");
            Tap("Water");
            ShowFarm();
            Host.Run(10.5f, 0.5f);
            Console.WriteLine($"  the crop grows: {plot.plantAnim.currentState}");
        }

        Console.WriteLine("> The player harvests the crop.");
        // Harvesting uses the same Water tap as watering; here it is the fourth tap, after the
        // third wait.
        Tap("Water");
        ShowFarm();
    }

    static void Show(string title)
    {
        // A frame is stepped before anything is read, so the printed state comes after one more
        // frame has run.
        Host.Step();
        Console.WriteLine($"[{title}]");
        Console.WriteLine($"  scene {SceneManager.GetActiveScene().name}, selected: {EventSystem.current.currentSelectedGameObject?.name ?? "none"}");
        Console.WriteLine($"  panels: play {Open(menu.levelPanel)}, options {Open(menu.optionsPanel)}, scheme choice {(scheme.gameObject.activeSelf ? "shown" : "hidden")}");
        // Until a script writes them, each label shows its own field name, such as play_Text,
        // because BuildTitle sets every label's text to the name of its field.
        Console.WriteLine($"  labels: {language.play_Text.text} / {language.options_Text.text} / {language.quit_Text.text}; controls: {language.dropdownControls.captionText.text}");
    }

    /// <summary>
    /// A panel counts as open only while its animator's openMenu bool is true.
    /// </summary>
    static string Open(Animator panel) { return panel.GetBool("openMenu") ? "open" : "closed"; }

    // Prints the coins, seeds and water when they have changed.
    static void ShowFarm()
    {
        Host.Step();
        // BuildFarm sets maxWater to 30, so a full bar prints "water 30/30". The :0 format rounds
        // both floats to whole numbers, so 12.6 prints as 13.
        string now = $"  coins {hud.text.text}, seeds {hud.numSeeds1}, water {hud.water:0}/{hud.maxWater:0}";
        // The assignment inside WriteLine both prints and records the line, so a state equal to
        // the last one printed prints nothing.
        if (now != farmShown) Console.WriteLine(farmShown = now);
    }

    // The player walks right up to the thing; where they meet, the host declares the overlap.
    static void WalkTo(Collider target)
    {
        // Holds Horizontal at 1 and steps frames until the player's x is within 0.5 of the
        // target's. For the seed at x 3, the walk stops once the player reaches x 2.5. The loop
        // ends only if the player moves right, so the target must lie to the right of where the
        // player stands.
        Host.SetAxis("Horizontal", 1f);
        while (player.transform.position.x < target.transform.position.x - 0.5f) Host.Step();
        // The axis is released before the touch so the player does not keep walking in the frames
        // that follow.
        Host.SetAxis("Horizontal", 0f);
        Host.Touch(player.GetComponent<Collider>(), target);
        Console.WriteLine($"  the player reaches the {target.name} at x {player.transform.position.x:0.0}");
    }

    static void Tap(string button)
    {
        // The button is held only for the single Step between press and release.
        Host.PressButton(button);
        Host.Step();
        Host.ReleaseButton(button);
    }

    // Adds a component to an object set up inactive, sets its fields as the scene does, then activates it.
    static T Make<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        // The object stays inactive while it is parented, given the component and configured.
        // Activating it last means code that runs when it turns active sees every field that set
        // assigned.
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        T c = go.AddComponent<T>();
        // set may be null, in which case the component keeps its defaults.
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static Button MakeButton(string name, Action onClick)
    {
        Button b = Make<Button>(name);
        b.targetGraphic = b.gameObject.AddComponent<Image>();
        // onClick takes a UnityAction, so the System.Action passed in, such as menu.PlayMenu, is
        // wrapped in a lambda that calls it.
        b.onClick.AddListener(() => onClick());
        return b;
    }

    static TMP_Dropdown Dropdown(string name, params string[] options)
    {
        TMP_Dropdown d = Make<TMP_Dropdown>(name);
        // The caption is a child named after the dropdown. It is set before AddOptions, whose
        // refresh writes option 0 into it. ControlsDropdown therefore shows "Keyboard & Mouse",
        // while GraphicsDropdown, made with no options, shows an empty caption.
        d.captionText = Make<TextMeshProUGUI>(name + " Label", null, d.transform);
        d.AddOptions(new List<string>(options));
        return d;
    }

    static AudioSource Sound(string name) { return Make<AudioSource>(name); }

    static GameObject Hidden(string name)
    {
        // Unlike Make, this leaves the object inactive and adds no component.
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Works like Make, but before set runs the object gets a trigger BoxCollider and is placed at
    /// (x, 0, 0). The farm uses -3 for the well, 3 for the seed and 6 for the plot.
    /// </summary>
    static T Trigger<T>(string name, float x, Action<T> set) where T : Component
    {
        return Make<T>(name, c =>
        {
            c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            c.transform.position = new Vector3(x, 0f, 0f);
            set(c);
        });
    }

    // The title scene, build index 0: the real menu components with their fields set as the scene sets them.
    static void BuildTitle()
    {
        Make<EventSystem>("EventSystem");
        Make<FrameRate>("FrameRate");
        var clip = new AudioClip { name = "click" };
        var blackScreen = Make<Image>("BlackScreen");
        // Make activates the object, so it is hidden again at once: the black screen starts
        // inactive.
        blackScreen.gameObject.SetActive(false);

        menu = Make<mainMenu>("MainMenu", m =>
        {
            m.mainMenuPanel = Make<Animator>("MainMenuPanel");
            m.optionsPanel = Make<Animator>("OptionsPanel");
            m.levelPanel = Make<Animator>("LevelPanel");
            m.adWindow = true;
            m.adWindowAnim = Make<Animator>("AdWindow");
            m.menuEnters = true;
            m.blackScreen = blackScreen;
            m.blackScreenObj = blackScreen.gameObject;
            // The chained assignment gives all four sound fields one AudioSource, so every menu
            // sound plays through the same source.
            m.retryButtonAudio = m.playGame = m.optionsButton = m.backButton = Sound("MenuSounds");
            m.clickSFX = m.playSFX = clip;
            m.nightmareImage = Make<Image>("NightmareImage");
            m.lockedMode = new Sprite { name = "locked" };
            m.unlockedMode = new Sprite { name = "unlocked" };
        });
        // The buttons are made after the menu because each listener is a method of this mainMenu
        // instance, which must exist when the method is bound.
        playButton = MakeButton("PlayButton", menu.PlayMenu);
        menu.menuFirstButton = playButton.gameObject;
        normalButton = MakeButton("NormalMode", menu.PlayGameNormal);
        menu.playFirstButton = normalButton.gameObject;
        menu.nightmareButton = MakeButton("NightmareMode", menu.PlayGameNightmare);
        menu.optionsFirstButton = MakeButton("OptionsButton", menu.OptionsMenu).gameObject;

        Make<credits>("Credits", c =>
        {
            c.creditsPanel = new GameObject("CreditsPanel");
            c.creditsPanel.SetActive(false);
            c.creditsFirstButton = MakeButton("CloseCredits", () => { }).gameObject;
            c.creditsCloseFirstButton = menu.menuFirstButton;
        });

        TMP_Dropdown controls = Dropdown("ControlsDropdown", "Keyboard & Mouse", "Xbox Controller", "PlayStation Controller");
        scheme = Make<MainMenuSelectScheme>("SelectScheme", s =>
        {
            s.click = Sound("Click");
            s.dropdown = controls;
            s.buttonOpcion1 = MakeButton("Option1", () => { });
            s.buttonOpcion2 = MakeButton("Option2", () => { });
            s.buttonOpcion3 = MakeButton("Option3", () => { });
            s.controlsFirstButton = s.buttonOpcion1.gameObject;
            s.mainMenuFirstButton = menu.menuFirstButton;
        });

        TMP_Dropdown graphics = Dropdown("GraphicsDropdown");
        Make<GraphicSettings>("GraphicSettings", g =>
        {
            g.graphicsDropdown = graphics;
            g.postProcessVolume = Make<PostProcessVolume>("PostProcess");
            g.postProcessProfiles = new List<PostProcessProfile>();
            // Adds one profile per quality level, in QualitySettings.names order and named after
            // its level, so the list is as long as the quality list.
            foreach (string n in QualitySettings.names) g.postProcessProfiles.Add(new PostProcessProfile { name = n });
        });

        // Nine options; index 1 is "Español", the one Main selects.
        languageDropdown = Dropdown("LanguageDropdown", "Українська", "Español", "Русский", "Français", "Português", "Deutsch", "Türkçe", "中文", "日本語");
        language = Make<LanguageChangerMenu>("LanguageChanger", l =>
        {
            l.dropdown = languageDropdown;
            l.dropdownGraphics = graphics;
            l.dropdownControls = controls;
            // Every label and font of the menu, one object each, named after its field.
            foreach (FieldInfo f in typeof(LanguageChangerMenu).GetFields())
            {
                // GetFields() returns public fields only, and the type must match exactly. Each
                // field declared TMP_Text gets its own TextMeshProUGUI whose text is the field
                // name, and each TMP_FontAsset field gets a font asset of that name. A field
                // declared with any other type, even TextMeshProUGUI, is left unset.
                if (f.FieldType == typeof(TMP_Text)) f.SetValue(l, Make<TextMeshProUGUI>(f.Name, t => t.text = f.Name));
                else if (f.FieldType == typeof(TMP_FontAsset)) f.SetValue(l, new TMP_FontAsset { name = f.Name });
            }
        });
        Make<LanguageDropdown>("LanguageDropdownSaver", l => l.languageDropdownTMP = languageDropdown);

        Slider volume = Make<Slider>("VolumeSlider");
        var volumeManager = Make<volumeManager>("VolumeManager", v => v.slider = volume);
        volume.onValueChanged.AddListener(volumeManager.ChangeSlider);
        // This one music source is shared by MenuMusicController and muteMusicMenu.
        AudioSource music = Sound("MenuMusic");
        Make<MenuMusicController>("MenuMusic", m => { m.volumeSlider = Make<Slider>("MusicSlider"); m.audioSource = music; });
        Make<muteMusicMenu>("MuteMusic", m =>
        {
            m.audioSource = music;
            m.musicToggleButton = MakeButton("MusicToggle", () => { });
            m.musicOnSprite = new Sprite { name = "musicOn" };
            m.musicOffSprite = new Sprite { name = "musicOff" };
        });
        Make<DeleteSave>("DeleteSave", d =>
        {
            d.button = MakeButton("DeleteSaveButton", () => { });
            d.progressSlider = Make<Slider>("DeleteProgress");
            d.source = Sound("DeleteSound");
        });
        Make<UnlockNightmareMode>("UnlockNightmare");
        Image enterScreen = Make<Image>("EnterBlackScreen");
        Make<blackScreenFadeEnter>("FadeEnter", b => { b.blackScreen = enterScreen; b.blackScreenObj = enterScreen.gameObject; });
    }

    // The normal level, build index 1: the player, the HUD, the pause menu, the well, the first seed
    // and one plot of the first crop, with their fields set as the scene sets them.
    static void BuildFarm()
    {
        new GameObject("Main Camera").tag = "MainCamera";
        Make<EventSystem>("EventSystem");
        // One WaterEdge object goes to both the HUD and the well (as vialWaterEdge), so both
        // scripts act on the same object.
        GameObject waterEdge = new GameObject("WaterEdge");
        hud = Make<moneyCount>("GameManager", m =>
        {
            m.text = Make<TextMeshProUGUI>("CoinText");
            m.waterBar = Make<Slider>("WaterBar");
            m.maxWater = 30f;
            m.waterEdge = waterEdge;
        });
        var shop = Make<shopManager>("Workbench");
        var pause = Make<pauseGame>("PauseManager", p =>
        {
            p.pauseMenu = Hidden("PauseMenu");
            // As in the title scene, one AudioSource fills all six pause sound fields.
            p.button1 = p.button2 = p.button3 = p.button4 = p.openPause = p.closePause = Sound("PauseSounds");
            p.optionsMenu = Make<Animator>("PauseOptions");
            p.shopManager = shop;
            p.closet = Make<closet>("Closet");
            p.recycler = Make<recycler>("Recycler");
            p.canPause = true;
        });
        // A second mainMenu, separate from the title's instance held in menu, carries the pause
        // buttons' Resume and MainMenu; only its pauseGame is set.
        var pauseButtons = Make<mainMenu>("PauseButtons", m => m.pauseGame = pause);
        pause.menuFirstButton = MakeButton("ResumeButton", pauseButtons.Resume).gameObject;
        MakeButton("MainMenuButton", pauseButtons.MainMenu);

        player = Make<playerController>("Player", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<CharacterController>();
            p.playerSprite = new GameObject("PlayerSprite");
            p.animate = Make<Animator>("PlayerAnimator");
            p.playerWalk = new AnimationClip { name = "walk" };
            p.dashParticles = Make<ParticleSystem>("DashParticles");
            // speed and regularSpeed both start at 5, and stamina starts full at maxStamina 100.
            p.speed = p.regularSpeed = 5f;
            p.timeWaitCooldownRun = 1f;
            p.cooldownRun = 30f;
            p.stamina = p.maxStamina = 100f;
            p.staminaBar = Make<Image>("StaminaBar");
            p.canMove = p.timeIsRunning = true;
            p.moneyCount = hud;
            p.totalMoneyTMP = Make<TextMeshProUGUI>("TotalMoney");
            p.survivedTimeTMP = Make<TextMeshProUGUI>("SurvivedTime");
            p.impulse = Make<CinemachineImpulseSource>("CameraShake");
            p.pauseGame = pause;
            p.deadFace = Hidden("DeadFace");
            p.panicFace = Hidden("PanicFace");
            p.megaPanicFace = Hidden("MegaPanicFace");
            p.timerMinutes = new GameObject("TimerMinutes");
            p.timerHours = Hidden("TimerHours");
        });
        // This is set after the player exists, since the pause manager was built before it.
        pause.playerController = player;
        var achievements = Make<AchievementTest>("Achievements", a => { a.shopManager = shop; a.moneyCount = hud; a.playerController = player; });

        Trigger<getWater>("Well", -3f, w =>
        {
            w.gameManager = hud.gameObject;
            w.sfx = Hidden("WellSound");
            w.handle = Make<Animator>("WellHandle");
            w.bucket = Make<Animator>("WellBucket");
            w.vialWaterEdge = waterEdge;
            w.holdF = Hidden("HoldToFill");
        });

        GameObject seedOutline = new GameObject("SeedOutline");
        seedOutline.AddComponent<Outline>().enabled = false;
        // GetComponent<Collider>() returns the trigger BoxCollider that Trigger added; WalkTo
        // walks to it and touches it.
        seedTrigger = Trigger<firstSeed>("FirstSeed", 3f, s =>
        {
            s.gameObject.AddComponent<AudioSource>();
            s.gameManager = hud.gameObject;
            s.thisOne = s.gameObject;
            s.seed1Icon = Hidden("Seed1Icon");
            s.outlineObj = seedOutline;
            s.sprite = new GameObject("SeedSprite");
            s.shadow = new GameObject("SeedShadow");
            s.doorTriggerExt = Hidden("CabinDoorOutside");
            s.doorTriggerInt = Hidden("CabinDoorInside");
            s.doorColl = new GameObject("CabinDoorBlock");
        }).GetComponent<Collider>();

        plot = Trigger<plantCrop>("Plot", 6f, c =>
        {
            c.gameObject.AddComponent<MeshRenderer>();
            // Every stage model, outline, particle, sound and material of the plot, one each, named after its field.
            foreach (FieldInfo f in typeof(plantCrop).GetFields())
            {
                // Uses the same reflection pattern as the labels, matched on exact field type.
                // Every GameObject field gets an inactive object, so each stage model starts
                // hidden. Animator, ParticleSystem and AudioSource fields get active components,
                // and clip and material fields get bare assets named after the field.
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, Hidden(f.Name));
                else if (f.FieldType == typeof(Animator)) f.SetValue(c, Make<Animator>(f.Name));
                else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(c, Make<ParticleSystem>(f.Name));
                else if (f.FieldType == typeof(AudioSource)) f.SetValue(c, Sound(f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
                else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
            }
            // These assignments follow the loop, so they overwrite whatever it put in the same
            // fields.
            c.This = c.gameObject;
            c.gameManager = hud.gameObject;
            c.playerTransform = player.transform;
            c.shopManager = shop;
            c.achievementTest = achievements;
        });
    }
}
