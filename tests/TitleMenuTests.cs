/*
 * Scene-free xUnit tests drive the title-screen components (menu panels, credits, the nightmare
 * unlock code, the control-scheme and language pickers, graphics, audio and the hold-to-delete
 * button) through a simulated frame loop. Each test builds its objects with the statically
 * imported `Make`, `Asset`, `Button` and `Dropdown` helpers, then advances time with `Host.Step`
 * or `Host.Run` and reads the results back through component state, `PlayerPrefs`, the scene
 * manager and the event system's selection. Scene reloads are observed by registering a builder in
 * `Host.Scenes` that counts how often it runs.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Build;

public class TitleMenuTests
{
    /// <summary>
    /// xUnit creates a fresh instance for every test, so this reset runs before each one and no
    /// objects, prefs or scenes carry over between tests.
    /// </summary>
    public TitleMenuTests() { Host.Reset(); }

    /// <summary>
    /// Builds a fully wired menu whose black screen starts inactive, so a test can tell when the
    /// menu switches it on.
    /// </summary>
    static mainMenu Menu()
    {
        Make<EventSystem>("EventSystem");
        Image black = Make<Image>("BlackScreen");
        black.gameObject.SetActive(false);
        AudioSource sfx = Make<AudioSource>("Sfx");
        return Make<mainMenu>("MainMenu", m =>
        {
            m.mainMenuPanel = Make<Animator>("MainPanel");
            m.optionsPanel = Make<Animator>("OptionsPanel");
            m.levelPanel = Make<Animator>("LevelPanel");
            m.adWindow = true;
            m.adWindowAnim = Make<Animator>("AdWindow");
            m.blackScreen = black;
            m.blackScreenObj = black.gameObject;
            // One `AudioSource` fills all four sound fields, so a one-shot played through any of
            // them can be read back from whichever field the test checks.
            m.retryButtonAudio = m.playGame = m.optionsButton = m.backButton = sfx;
            m.clickSFX = m.playSFX = Asset<AudioClip>("click");
            m.menuFirstButton = Button("Play").gameObject;
            m.playFirstButton = Button("Normal").gameObject;
            m.optionsFirstButton = Button("Volume").gameObject;
            m.nightmareImage = Make<Image>("NightmareImage");
            m.nightmareButton = Button("Nightmare");
            m.lockedMode = Asset<Sprite>("locked");
            m.unlockedMode = Asset<Sprite>("unlocked");
        });
    }

    /// <summary>
    /// Shorthand for the object the event system currently has selected, which each navigation
    /// assertion compares by reference.
    /// </summary>
    static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }

    [Fact]
    public void PanelsOpenAndCloseAndMoveTheSelection()
    {
        mainMenu m = Menu();
        // One frame lets the menu's start-up run before the test calls into it.
        Host.Step();

        m.PlayMenu();
        Assert.True(m.levelPanel.GetBool("openMenu"));
        Assert.False(m.optionsPanel.GetBool("openMenu"));
        Assert.False(m.adWindowAnim.GetBool("show"));
        Assert.Same(m.playFirstButton, Selected);

        m.playMenuBack();
        Assert.False(m.levelPanel.GetBool("openMenu"));
        Assert.True(m.adWindowAnim.GetBool("show"));
        Assert.Same(m.menuFirstButton, Selected);

        m.OptionsMenu();
        Assert.True(m.optionsPanel.GetBool("openMenu"));
        Assert.False(m.adWindowAnim.GetBool("show"));
        Assert.Same(m.optionsFirstButton, Selected);

        m.OptionsBack();
        Assert.False(m.optionsPanel.GetBool("openMenu"));
        Assert.True(m.adWindowAnim.GetBool("show"));
        Assert.Same(m.menuFirstButton, Selected);
        // `backButton` is the shared source from `Menu`, so this reads the volume of the last
        // one-shot played by any of the menu's sound fields.
        Assert.Equal(0.7f, m.backButton.lastOneShotVolume);
    }

    [Fact]
    public void CreditsHoverAdBackgroundAndQuit()
    {
        mainMenu m = Menu();
        GameObject back = m.menuFirstButton;
        credits c = Make<credits>("Credits", x =>
        {
            x.creditsPanel = new GameObject("CreditsPanel");
            // The panel starts hidden, so the later `activeSelf` checks show `openCredits` and
            // `closeCredits` switching it.
            x.creditsPanel.SetActive(false);
            x.creditsFirstButton = Button("CloseCredits").gameObject;
            // Closing the credits is expected to hand the selection back to the main menu's first
            // button.
            x.creditsCloseFirstButton = back;
        });
        AudioClip hover = Asset<AudioClip>("hover");
        buttonsOver over = Make<buttonsOver>("Hover", b => { b.gameObject.AddComponent<AudioSource>(); b.mouseOverSFX = hover; });
        MoveBackground bg = Make<MoveBackground>("Background", b => { b.speed = 2f; b.repeatWidth = 1f; });
        Host.Step();

        c.openCredits();
        Assert.True(c.creditsPanel.activeSelf);
        Assert.Same(c.creditsFirstButton, Selected);
        c.closeCredits();
        Assert.False(c.creditsPanel.activeSelf);
        Assert.Same(back, Selected);

        over.SoundHover();
        AudioSource source = over.GetComponent<AudioSource>();
        Assert.Same(hover, source.lastOneShot);
        // The hover sound is expected to play at 0.7, the same one-shot volume the menu's back
        // button uses.
        Assert.Equal(0.7f, source.lastOneShotVolume);

        Make<adButton>("Ad").openAd();
        // Only the scheme is checked, so the exact address the ad button opens is not pinned by
        // the test.
        Assert.StartsWith("https://", Application.lastOpenedURL);

        float x = bg.transform.position.x;
        // Four 0.1 s frames at speed 2 move the background 2 × 0.4 = 0.8 units left.
        Host.Run(0.4f, 0.1f);
        Assert.Equal(x - 0.8f, bg.transform.position.x, 3);
        Host.Step(0.1f);
        // The fifth frame would bring the distance to 1.0, equal to `repeatWidth`, and the test
        // expects the background to be back at x = 0 instead of at −1.
        Assert.Equal(0f, bg.transform.position.x, 3);

        m.QuitGame();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void NightmareStaysLockedUntilNormalModeIsCompleted()
    {
        mainMenu m = Menu();
        Host.Step();
        m.PlayMenu();
        Assert.False(m.nightmareButton.interactable);
        Assert.Equal("locked", m.nightmareImage.sprite.name);

        // The lock is expected to be read again on every `PlayMenu` call, so setting the flag and
        // reopening is enough to unlock nightmare mode without a reload.
        PlayerPrefs.SetInt("NormalModeCompleted", 1);
        m.PlayMenu();
        Assert.True(m.nightmareButton.interactable);
        Assert.Equal("unlocked", m.nightmareImage.sprite.name);
    }

    static void Type(string letters)
    {
        foreach (char ch in letters)
        {
            // Each character is upper-cased and parsed as a `KeyCode` name, which works for the
            // letters A–Z; `Enum.Parse` throws for any character with no matching name.
            KeyCode key = (KeyCode)System.Enum.Parse(typeof(KeyCode), ch.ToString().ToUpper());
            Host.Press(key);
            // Pressing and releasing on separate frames makes every letter, including a repeated
            // one, arrive as a new key press.
            Host.Step();
            Host.Release(key);
            Host.Step();
        }
    }

    [Fact]
    public void TypingTheCodeUnlocksNightmareAndReloadsTheScene()
    {
        int builds = 0;
        // The builder counts how often scene 0 is built, so a count of 2 after typing proves
        // exactly one reload.
        Host.Scenes[0] = ("MainMenu", () => { builds++; Make<UnlockNightmareMode>("Unlock"); });
        SceneManager.LoadScene(0);
        Host.Step();

        Type("unlocknightmare");
        Assert.Equal(1, PlayerPrefs.GetInt("NormalModeCompleted"));
        Assert.Equal(2, builds);
    }

    [Fact]
    public void AWrongLetterStartsTheCodeOver()
    {
        Make<UnlockNightmareMode>("Unlock");
        Host.Step();
        // The wrong letter x must reset progress, so typing "nightmare" next matches nothing and
        // no key is saved.
        Type("unlockx");
        Type("nightmare");
        Assert.False(PlayerPrefs.HasKey("NormalModeCompleted"));
        Type("unlocknightmare");
        Assert.Equal(1, PlayerPrefs.GetInt("NormalModeCompleted"));
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 3)]
    public void StartingARunFadesOutAndLoadsTheLevel(bool nightmare, int index)
    {
        mainMenu m = null;
        // The builder captures the new menu in `m`, letting the test keep a reference it can later
        // see destroyed.
        Host.Scenes[0] = ("MainMenu", () => m = Menu());
        Host.Scenes[1] = ("Normal", () => { });
        Host.Scenes[3] = ("Nightmare", () => { });
        SceneManager.LoadScene(0);
        Host.Step();
        // Starting the black screen fully transparent gives the fade a known origin for the alpha
        // check.
        m.blackScreen.canvasRenderer.SetAlpha(0f);

        if (nightmare) m.PlayGameNightmare(); else m.PlayGameNormal();
        Assert.Equal("mainMenuEnterGame", m.mainMenuPanel.currentState);
        Assert.True(m.blackScreenObj.activeSelf);
        // The runs add up to 0.3 s, 1.0 s, 1.9 s and 2.1 s after the start, so the new scene is
        // expected to load after 1.9 s and by 2.1 s.
        Host.Run(0.3f);
        Assert.Equal(0.8f, AudioListener.volume, 3);
        Host.Run(0.7f);
        Assert.Equal(0.5f, m.blackScreen.canvasRenderer.GetAlpha(), 1);
        Host.Run(0.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);

        // Normal mode loads build index 1 and nightmare mode index 3, as the theory data pairs
        // them.
        Assert.Equal(index, SceneManager.GetActiveScene().buildIndex);
        Assert.True(AudioListener.volume <= 0f);
        // Unity's overloaded `==` reports a destroyed object as null, so this confirms the old
        // menu was torn down with its scene.
        Assert.True(m == null);
        Assert.Null(Object.FindObjectOfType<mainMenu>());
    }

    static MainMenuSelectScheme Scheme(TMP_Dropdown controls)
    {
        GameObject menuButton = Button("Play").gameObject;
        return Make<MainMenuSelectScheme>("Scheme", s =>
        {
            s.click = Make<AudioSource>("Click");
            s.dropdown = controls;
            s.buttonOpcion1 = Button("Keyboard");
            s.buttonOpcion2 = Button("Xbox");
            s.buttonOpcion3 = Button("PlayStation");
            // The first scheme button doubles as the panel's initial selection.
            s.controlsFirstButton = s.buttonOpcion1.gameObject;
            s.mainMenuFirstButton = menuButton;
        });
    }

    [Fact]
    public void FirstRunSchemeChoiceIsSavedAndHidesThePanel()
    {
        Make<EventSystem>("EventSystem");
        TMP_Dropdown controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        MainMenuSelectScheme s = Scheme(controls);
        // 0.6 s of frames is expected to be enough for the first-run panel to appear and select
        // its first button.
        Host.Run(0.6f);
        Assert.True(s.gameObject.activeSelf);
        Assert.Same(s.buttonOpcion1.gameObject, Selected);

        s.buttonOpcion3.onClick.Invoke();
        // The third button stores option index 2, mirrors it on the dropdown and clears the
        // first-run flag.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedOption"));
        Assert.Equal(2, controls.value);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
        Assert.False(s.gameObject.activeSelf);
        Assert.True(s.click.isPlaying);

        // A second scheme is built without any frame step, so the panel must already be hidden
        // when construction finishes.
        Host.Reset();
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.SetInt("SelectedOption", 1);
        Make<EventSystem>("EventSystem");
        controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        s = Scheme(controls);
        Assert.False(s.gameObject.activeSelf);
    }

    // On a first run the panel's Start shows it; afterwards the panel is hidden before it starts.
    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void TheSavedSchemeIsShownOnTheDropdown(int firstTime)
    {
        PlayerPrefs.SetInt("SelectedOption", 1);
        PlayerPrefs.SetInt("FirstTime", firstTime);
        Make<EventSystem>("EventSystem");
        TMP_Dropdown controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        Scheme(controls);
        Host.Step();
        Assert.Equal(1, controls.value);
        Assert.Equal("Xbox", controls.captionText.text);
    }

    static LanguageChangerMenu Language(TMP_Dropdown languages, TMP_Dropdown graphics, TMP_Dropdown controls)
    {
        return Make<LanguageChangerMenu>("Language", l =>
        {
            l.dropdown = languages;
            l.dropdownGraphics = graphics;
            l.dropdownControls = controls;
            // Every public `TMP_Text` and `TMP_FontAsset` field gets an object named after the
            // field itself, which is why font names such as `regularFont` can be asserted
            // directly.
            foreach (var f in typeof(LanguageChangerMenu).GetFields())
            {
                if (f.FieldType == typeof(TMP_Text)) f.SetValue(l, Make<TextMeshProUGUI>(f.Name));
                else if (f.FieldType == typeof(TMP_FontAsset)) f.SetValue(l, Asset<TMP_FontAsset>(f.Name));
            }
        });
    }

    /// <summary>
    /// The option order fixes the indexes the language tests use: 1 gives the Spanish texts, 6 the
    /// Turkish font, 8 the Japanese font.
    /// </summary>
    static TMP_Dropdown Languages() { return Dropdown("Languages", "uk", "es", "ru", "fr", "pt", "de", "tr", "zh", "ja"); }

    [Fact]
    public void ChoosingALanguageRewritesTheMenuAndSavesIt()
    {
        TMP_Dropdown languages = Languages();
        TMP_Dropdown graphics = Dropdown("Graphics", "Low", "Medium", "High");
        TMP_Dropdown controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        // Graphics is set to index 2 before the language changes so the test can check that
        // rebuilding the list keeps it.
        graphics.value = 2;
        LanguageChangerMenu l = Language(languages, graphics, controls);
        Make<LanguageDropdown>("LanguageSaver", d => d.languageDropdownTMP = languages);
        Host.Step();

        // Setting the value raises the dropdown's change event, so the text, font and saved index
        // are expected to update in the same call.
        languages.value = 1;
        Assert.Equal("JUGAR", l.play_Text.text);
        Assert.Equal("regularFont", l.play_Text.font.name);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedLanguage"));
        Assert.Equal(2, graphics.value);
        Assert.Equal(3, graphics.options.Count);
        // The rebuilt graphics list keeps three entries and value 2, now captioned in the chosen
        // language.
        Assert.Equal("Alto", graphics.captionText.text);
        // Every text under the graphics dropdown, inactive ones included, must have a font after
        // the rebuild.
        Assert.All(graphics.GetComponentsInChildren<TMP_Text>(true), t => Assert.NotNull(t.font));

        languages.value = 6;
        Assert.Equal("DİL", l.language_Text.text);
        Assert.Equal("turkishFont", l.language_Text.font.name);
        Assert.Equal(6, PlayerPrefs.GetInt("selectedLanguage"));

        // Index 0 is expected to use a different font from Spanish, showing the font is chosen per
        // language.
        languages.value = 0;
        Assert.Equal("russianFont", l.play_Text.font.name);
        Assert.Equal(0, PlayerPrefs.GetInt("selectedLanguage"));
    }

    [Fact]
    public void ASavedLanguageIsAppliedAtStartWithoutTouchingTheScheme()
    {
        // A saved language is expected to be applied during start-up without any dropdown
        // interaction.
        PlayerPrefs.SetInt("selectedLanguage", 8);
        PlayerPrefs.SetInt("SelectedOption", 1);
        TMP_Dropdown languages = Languages();
        TMP_Dropdown controls = Dropdown("Controls", "Keyboard", "Xbox", "PlayStation");
        controls.value = 1;
        LanguageChangerMenu l = Language(languages, Dropdown("Graphics", "Low", "Medium", "High"), controls);
        Host.Step();

        Assert.Equal(8, languages.value);
        Assert.Equal("japaneseFont", l.play_Text.font.name);
        Assert.Equal(1, controls.value);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedOption"));

        // Only the language changer holds this controls dropdown, and changing it is expected to
        // save the new scheme index.
        controls.value = 2;
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedOption"));
    }

    [Fact]
    public void RebuiltDropdownsFallBackToTheFirstOptionPastTheThird()
    {
        // The dropdown starts with every quality name so value 4 is a valid selection before the
        // rebuild.
        TMP_Dropdown graphics = Dropdown("Graphics", QualitySettings.names);
        graphics.value = 4;
        LanguageChangerMenu l = Language(Languages(), graphics, Dropdown("Controls", "Keyboard", "Xbox", "PlayStation"));
        Host.Step();
        // Rebuilding to three options cannot keep index 4, so the value is expected to fall back
        // to 0.
        l.dropdown.value = 3;
        Assert.Equal(0, graphics.value);
        Assert.Equal(3, graphics.options.Count);
    }

    static GraphicSettings Graphics(out List<PostProcessProfile> profiles)
    {
        // One profile is created per quality level, in the same order, so profile i belongs to
        // level i.
        var list = QualitySettings.names.Select(n => Asset<PostProcessProfile>(n)).ToList();
        profiles = list;
        return Make<GraphicSettings>("Graphics", g =>
        {
            g.graphicsDropdown = Dropdown("GraphicsDropdown");
            g.postProcessVolume = Make<PostProcessVolume>("Volume");
            // The component receives the same list object the test keeps, so `RemoveAt` on either
            // changes both.
            g.postProcessProfiles = list;
        });
    }

    [Fact]
    public void GraphicsQualityIsListedRestoredAndSaved()
    {
        GraphicSettings g = Graphics(out var profiles);
        Host.Step();
        // The dropdown is expected to list exactly the quality-level names, in order.
        Assert.Equal(QualitySettings.names, g.graphicsDropdown.options.Select(o => o.text));
        // With nothing saved, level 2 is expected as the default along with its matching profile.
        Assert.Equal(2, g.graphicsDropdown.value);
        Assert.Same(profiles[2], g.postProcessVolume.profile);

        g.graphicsDropdown.value = 4;
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Same(profiles[4], g.postProcessVolume.profile);
        Assert.Equal(4, PlayerPrefs.GetInt("graphicsQuality"));

        // After the reset only the saved key 1 decides the level and profile the new instance
        // restores.
        Host.Reset();
        PlayerPrefs.SetInt("graphicsQuality", 1);
        g = Graphics(out profiles);
        Host.Step();
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Same(profiles[1], g.postProcessVolume.profile);
    }

    [Fact]
    public void AMissingProfileKeepsThePreviousOne()
    {
        GraphicSettings g = Graphics(out var profiles);
        // Removing index 5 leaves level 5 with no profile, so selecting it must change the quality
        // level but keep the current profile.
        g.postProcessProfiles.RemoveAt(5);
        Host.Step();
        g.graphicsDropdown.value = 5;
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Same(profiles[2], g.postProcessVolume.profile);
    }

    [Fact]
    public void VolumeMusicMuteAndFrameRate()
    {
        PlayerPrefs.SetFloat("volumeAudio", 0.6f);
        Slider slider = Make<Slider>("Volume");
        volumeManager vm = Make<volumeManager>("VolumeManager", v => v.slider = slider);
        // The test wires the slider to `ChangeSlider` itself; nothing here expects the manager to
        // subscribe on its own.
        slider.onValueChanged.AddListener(vm.ChangeSlider);
        AudioSource music = Make<AudioSource>("Music");
        Slider musicSlider = Make<Slider>("MusicSlider");
        Make<MenuMusicController>("MenuMusic", m => { m.volumeSlider = musicSlider; m.audioSource = music; });
        muteMusicMenu mute = Make<muteMusicMenu>("Mute", m =>
        {
            m.audioSource = music;
            m.musicToggleButton = Button("MusicToggle");
            m.musicOnSprite = Asset<Sprite>("on");
            m.musicOffSprite = Asset<Sprite>("off");
        });
        Make<FrameRate>("FrameRate");
        Host.Step();

        // The saved 0.6 is applied to the global listener volume at start-up.
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal(0.25f, music.volume);
        Assert.Equal("on", mute.musicToggleButton.image.sprite.name);
        Assert.Equal(Screen.currentResolution.refreshRate, Application.targetFrameRate);

        slider.value = 0.3f;
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("volumeAudio"));
        musicSlider.value = 1f;
        // The music slider's value is halved: 1 gives 0.5, while the raw 1 is what gets saved
        // under "volume".
        Assert.Equal(0.5f, music.volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("volume"));

        // Muting disables the `AudioSource` instead of setting its volume, saves 0 and swaps the
        // button sprite.
        mute.ToggleMusic();
        Assert.False(music.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
        Assert.Equal("off", mute.musicToggleButton.image.sprite.name);
    }

    [Fact]
    public void MuteRestoresTheSavedStateAndStopsEarlyWithoutReferences()
    {
        PlayerPrefs.SetInt("MusicEnabled", 0);
        AudioSource music = Make<AudioSource>("Music");
        Button toggle = Button("MusicToggle");
        Make<muteMusicMenu>("Mute", m =>
        {
            m.audioSource = music;
            m.musicToggleButton = toggle;
            m.musicOnSprite = Asset<Sprite>("on");
            m.musicOffSprite = Asset<Sprite>("off");
        });
        AudioSource other = Make<AudioSource>("Other");
        other.enabled = false;
        // This instance has only an audio source, no button or sprites; its source must stay
        // disabled, so it must not act on a missing reference.
        Make<muteMusicMenu>("Broken", m => m.audioSource = other);
        Host.Step();
        Assert.False(music.enabled);
        Assert.Equal("off", toggle.image.sprite.name);
        Assert.False(other.enabled);
    }

    static DeleteSave Deleter()
    {
        Make<EventSystem>("EventSystem");
        return Make<DeleteSave>("DeleteSave", d =>
        {
            d.button = Button("DeleteButton");
            d.progressSlider = Make<Slider>("Progress");
            d.source = Make<AudioSource>("DeleteSound");
        });
    }

    [Fact]
    public void HoldingDeleteWipesProgressButKeepsSettings()
    {
        int builds = 0;
        DeleteSave d = null;
        // The builder stores the newly built deleter in `d`, since a reload replaces it with a
        // fresh one.
        Host.Scenes[0] = ("MainMenu", () => { builds++; d = Deleter(); });
        SceneManager.LoadScene(0);
        Host.Step();
        // Settings and progress are seeded with the same value so the test can tell which keys
        // survive.
        foreach (string key in new[] { "selectedLanguage", "SelectedOption", "FirstTime", "graphicsQuality", "NormalModeCompleted" })
            PlayerPrefs.SetInt(key, 3);
        // The Space hold is expected to count only while the delete button is selected.
        EventSystem.current.SetSelectedGameObject(d.button.gameObject);

        Host.Press(KeyCode.Space);
        // 2.5 s of holding fills the bar to about 0.5, so a full bar takes about 5 s.
        Host.Run(2.5f, 0.1f);
        Assert.Equal(0.5f, d.progressSlider.value, 1);
        // At 5.1 s the bar is expected to sit at exactly 1, not beyond.
        Host.Run(2.6f, 0.1f);
        Assert.Equal(1f, d.progressSlider.value, 3);
        Host.Step(0.1f);
        Assert.True(d.source.isPlaying);
        // Within 0.3 s of the sound starting the scene reloads, which the builder count of 2
        // confirms.
        Host.Run(0.3f, 0.1f);

        Assert.Equal(2, builds);
        // Space on the button removes only the progress flag; the four settings keys keep their
        // value 3.
        Assert.False(PlayerPrefs.HasKey("NormalModeCompleted"));
        foreach (string key in new[] { "selectedLanguage", "SelectedOption", "FirstTime", "graphicsQuality" })
            Assert.Equal(3, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void LettingGoEarlyOrLosingFocusResetsTheBar()
    {
        PlayerPrefs.SetInt("NormalModeCompleted", 1);
        DeleteSave d = Deleter();
        Gamepad pad = Host.ConnectGamepad();
        EventSystem.current.SetSelectedGameObject(d.button.gameObject);

        Host.Press(pad.buttonSouth);
        Host.Run(2f, 0.1f);
        Assert.True(d.progressSlider.value > 0.3f);
        // Releasing before the bar is full drops it straight back to 0 on the next frame.
        Host.Release(pad.buttonSouth);
        Host.Step();
        Assert.Equal(0f, d.progressSlider.value);

        // A pointer press starts the hold as well, and losing the selection cancels it the same
        // way a release does.
        d.OnPointerDown(new PointerEventData(EventSystem.current));
        Host.Run(2f, 0.1f);
        EventSystem.current.SetSelectedGameObject(null);
        Host.Step();
        Assert.Equal(0f, d.progressSlider.value);
        // After the cancel, four more seconds must not wipe anything, so the bar does not resume
        // while focus is lost.
        Host.Run(4f, 0.1f);
        Assert.True(PlayerPrefs.HasKey("NormalModeCompleted"));
    }

    [Fact]
    public void HoldingTheDeleteKeyWipesEverything()
    {
        int builds = 0;
        Host.Scenes[0] = ("MainMenu", () => { builds++; Deleter(); });
        SceneManager.LoadScene(0);
        Host.Step();
        PlayerPrefs.SetInt("selectedLanguage", 3);
        PlayerPrefs.SetInt("NormalModeCompleted", 1);

        Host.Press(KeyCode.Delete);
        Host.Run(3f, 0.1f);
        Host.Release(KeyCode.Delete);
        Host.Step();
        // The earlier 3 s hold was released, so this second hold starts from zero.
        Host.Press(KeyCode.Delete);
        // After 5.5 s of continuous holding nothing is wiped yet; by 6.3 s every key is gone,
        // including settings.
        Host.Run(5.5f, 0.1f);
        Assert.True(PlayerPrefs.HasKey("selectedLanguage"));
        Host.Run(0.8f, 0.1f);
        Assert.False(PlayerPrefs.HasKey("selectedLanguage"));
        Assert.False(PlayerPrefs.HasKey("NormalModeCompleted"));
        // The Delete key also reloads the scene, seen as the builder's second run.
        Host.Run(0.3f, 0.1f);
        Assert.Equal(2, builds);
    }

    [Fact]
    public void FadeInFpsControllerDetectAndUiHider()
    {
        Image black = Make<Image>("Black");
        Make<blackScreenFadeEnter>("FadeEnter", b => { b.blackScreen = black; b.blackScreenObj = black.gameObject; });
        Text fps = Make<Text>("Fps");
        Make<fpsCounter>("FpsCounter", f => f.fpsText = fps);
        controllerDetect detect = Make<controllerDetect>("Detect");
        Canvas canvas = Make<Canvas>("Hud");
        Make<UIhider>("Hider", h => h.canvas = canvas);
        // No assertion reads this component; it is only created alongside the others.
        Make<quehacer>("Nothing");
        Gamepad pad = Host.ConnectGamepad();

        Host.Step(0.05f);
        // After the first frame the black screen is still fully opaque.
        Assert.Equal(1f, black.canvasRenderer.GetAlpha());
        Host.Run(1.2f, 0.05f);
        // About 1.25 s into the fade the alpha is expected between 0.4 and 0.5.
        Assert.InRange(black.canvasRenderer.GetAlpha(), 0.4f, 0.5f);
        Assert.StartsWith("FPS: ", fps.text);

        // The east button is never released, so the flag is expected to drop on its own after a
        // period even while held.
        Host.Press(pad.buttonEast);
        Host.Step(0.05f);
        Assert.True(detect.controllerDetected);
        Host.Run(2.5f, 0.05f);
        Assert.True(detect.controllerDetected);
        // The flag holds at 2.55 s and is gone by 3.15 s, so the timeout lies between them.
        Host.Run(0.6f, 0.05f);
        Assert.False(detect.controllerDetected);

        Host.Press(KeyCode.P);
        Host.Step();
        Assert.False(canvas.enabled);
        // The P key is released between presses so the second press registers as new and toggles
        // the canvas back on.
        Host.Release(KeyCode.P);
        Host.Step();
        Host.Press(KeyCode.P);
        Host.Step();
        Assert.True(canvas.enabled);

        Host.Run(1.5f, 0.05f);
        Assert.True(black == null);
        // Every frame here lasts 0.05 s, so the counter shows 1 / 0.05 = 20 FPS; by now the faded
        // black screen's object has been destroyed.
        Assert.Equal("FPS: 20", fps.text);
    }
}
