// The start: does the engine's part of running the game. It registers the scenes it builds, loads
// scene 0 (the title menu), feeds a player's input, steps frames and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static mainMenu menu;
    static MainMenuSelectScheme scheme;
    static LanguageChangerMenu language;
    static TMP_Dropdown languageDropdown;
    static Button playButton, normalButton;

    static void Main()
    {
        Host.Reset();
        Host.Scenes[0] = ("MainMenu", BuildTitle);
        Host.Scenes[1] = ("NormalLevel", () => new GameObject("Main Camera").tag = "MainCamera");

        SceneManager.LoadScene(0);
        Host.Step();
        Host.Run(0.6f);
        Show("Title menu");

        Console.WriteLine("> The player picks the keyboard scheme.");
        scheme.buttonOpcion1.onClick.Invoke();
        Show("Scheme chosen");

        Console.WriteLine("> The player switches the language to Spanish.");
        languageDropdown.value = 1;
        Show("Language");

        Console.WriteLine("> The player opens Play.");
        playButton.onClick.Invoke();
        Show("Play panel");
        Console.WriteLine($"  nightmare mode: {(menu.nightmareButton.interactable ? "unlocked" : "locked")}");

        Console.WriteLine("> The player starts a normal run.");
        normalButton.onClick.Invoke();
        Host.Run(1f);
        Console.WriteLine($"  volume {AudioListener.volume:0.0}, black screen alpha {menu.blackScreen.canvasRenderer.GetAlpha():0.00}");
        Host.Run(1.1f);
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"Scene loaded: {scene.buildIndex} ({scene.name}); menu left behind: {(menu == null ? "none" : "still there")}");
    }

    static void Show(string title)
    {
        Host.Step();
        Console.WriteLine($"[{title}]");
        Console.WriteLine($"  scene {SceneManager.GetActiveScene().name}, selected: {EventSystem.current.currentSelectedGameObject?.name ?? "none"}");
        Console.WriteLine($"  panels: play {Open(menu.levelPanel)}, options {Open(menu.optionsPanel)}, scheme choice {(scheme.gameObject.activeSelf ? "shown" : "hidden")}");
        Console.WriteLine($"  labels: {language.play_Text.text} / {language.options_Text.text} / {language.quit_Text.text}; controls: {language.dropdownControls.captionText.text}");
    }

    static string Open(Animator panel) { return panel.GetBool("openMenu") ? "open" : "closed"; }

    // Adds a component to an object set up inactive, sets its fields as the scene does, then activates it.
    static T Make<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static Button MakeButton(string name, Action onClick)
    {
        Button b = Make<Button>(name);
        b.targetGraphic = b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(() => onClick());
        return b;
    }

    static TMP_Dropdown Dropdown(string name, params string[] options)
    {
        TMP_Dropdown d = Make<TMP_Dropdown>(name);
        d.captionText = Make<TextMeshProUGUI>(name + " Label", null, d.transform);
        d.AddOptions(new List<string>(options));
        return d;
    }

    static AudioSource Sound(string name) { return Make<AudioSource>(name); }

    // The title scene, build index 0: the real menu components with their fields set as the scene sets them.
    static void BuildTitle()
    {
        Make<EventSystem>("EventSystem");
        Make<FrameRate>("FrameRate");
        var clip = new AudioClip { name = "click" };
        var blackScreen = Make<Image>("BlackScreen");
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
            m.retryButtonAudio = m.playGame = m.optionsButton = m.backButton = Sound("MenuSounds");
            m.clickSFX = m.playSFX = clip;
            m.nightmareImage = Make<Image>("NightmareImage");
            m.lockedMode = new Sprite { name = "locked" };
            m.unlockedMode = new Sprite { name = "unlocked" };
        });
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
            foreach (string n in QualitySettings.names) g.postProcessProfiles.Add(new PostProcessProfile { name = n });
        });

        languageDropdown = Dropdown("LanguageDropdown", "Українська", "Español", "Русский", "Français", "Português", "Deutsch", "Türkçe", "中文", "日本語");
        language = Make<LanguageChangerMenu>("LanguageChanger", l =>
        {
            l.dropdown = languageDropdown;
            l.dropdownGraphics = graphics;
            l.dropdownControls = controls;
            // Every label and font of the menu, one object each, named after its field.
            foreach (FieldInfo f in typeof(LanguageChangerMenu).GetFields())
            {
                if (f.FieldType == typeof(TMP_Text)) f.SetValue(l, Make<TextMeshProUGUI>(f.Name, t => t.text = f.Name));
                else if (f.FieldType == typeof(TMP_FontAsset)) f.SetValue(l, new TMP_FontAsset { name = f.Name });
            }
        });
        Make<LanguageDropdown>("LanguageDropdownSaver", l => l.languageDropdownTMP = languageDropdown);

        Slider volume = Make<Slider>("VolumeSlider");
        var volumeManager = Make<volumeManager>("VolumeManager", v => v.slider = volume);
        volume.onValueChanged.AddListener(volumeManager.ChangeSlider);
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
}
