/*
 * Translates the main menu at runtime. Choosing an entry in the language dropdown stores its index
 * in PlayerPrefs, then rewrites the text and font of every assigned label. For the play, options
 * and quit labels it also sets horizontal position and width. Start reads the stored index back
 * and applies it, so the menu reopens in the last chosen language. The graphics and control-scheme
 * dropdowns get new option lists through a helper that keeps the selected index when it still
 * fits. While relabeling, the language and control dropdowns are unhooked and rehooked afterwards,
 * because assigning a dropdown's value can raise its change event.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// Every label, dropdown and font referenced below must be assigned in the Inspector before Start
/// runs. The language handler touches each of them in turn, so a missing label throws a
/// NullReferenceException at that point. Labels handled before it keep the new language, and the
/// lines that rehook the dropdown listeners never run. All wording lives inline in one switch, so a
/// new label needs its own assignments in each of the nine cases.
/// </summary>
public class LanguageChangerMenu : MonoBehaviour
{
    /// <summary>
    /// The option order of this dropdown is the language index. It must run Ukrainian, Spanish,
    /// Russian, French, Portuguese, German, Turkish, Chinese, Japanese to match cases 0 through 8
    /// of OnDropdownValueChanged.
    /// </summary>
    public TMP_Dropdown dropdown; // Перетащи с Canvas
    /// <summary>
    /// Its options are replaced on every language change with three quality names in low, medium,
    /// high order. The chosen quality index carries over because UpdateDropdownOptions keeps any
    /// index below three.
    /// </summary>
    public TMP_Dropdown dropdownGraphics; // Перетащи с Canvas
    /// <summary>
    /// Three entries, in the order keyboard and mouse, then the two console controllers. The chosen
    /// index is written under SelectedControlKey whenever the player changes it.
    /// </summary>
    public TMP_Dropdown dropdownControls; // Перетащи с Canvas

    /// <summary>
    /// Play, options and quit are the only labels whose RectTransform is changed per language:
    /// anchored x and width are set, and y and height stay as laid out in the scene. The other
    /// labels keep their authored rectangles and only get new text and font.
    /// </summary>
    public TMP_Text play_Text;
    public TMP_Text options_Text;
    public TMP_Text quit_Text;
    /// <summary>
    /// These option-panel captions get a translated string and the language's font in each case,
    /// with no layout change. Any wording that overflows relies on the label's own settings in the
    /// scene.
    /// </summary>
    public TMP_Text resolution_Text;
    public TMP_Text controlScheme_Text;
    public TMP_Text fullscreen_Text;
    public TMP_Text volume_Text;
    public TMP_Text graphics_Text;
    public TMP_Text language_Text;
    public TMP_Text musicVolume_Text;
    public TMP_Text credits_Text;
    public TMP_Text deleteSave_Text;
    /// <summary>
    /// All three close buttons take the same translated word in each case. They are separate fields
    /// so each panel's button can be wired on its own.
    /// </summary>
    public TMP_Text close_Text;
    public TMP_Text closeLevelSelect_Text;
    public TMP_Text closeCredits_Text;
    public TMP_Text developed_Text;
    /// <summary>
    /// These two lines and the three device labels below them are set together in each case.
    /// </summary>
    public TMP_Text selectScheme_Text;
    public TMP_Text changeLater_Text;
    public TMP_Text keyboard_Text;
    public TMP_Text xbox_Text;
    public TMP_Text playstation_Text;
    /// <summary>
    /// The two difficulty labels are translated like the others; only their text and font change.
    /// </summary>
    public TMP_Text normalMode;
    public TMP_Text nightmareMode;
    /// <summary>
    /// The four numbered credit fields hold, in order, a by-line heading, a testers heading, a
    /// supporters heading and a closing thanks sentence. creditsTranslators and creditsOther are
    /// two more headings.
    /// </summary>
    public TMP_Text credits1;
    public TMP_Text credits2;
    public TMP_Text credits3;
    public TMP_Text credits4;
    public TMP_Text creditsTranslators;
    public TMP_Text creditsOther;

    /// <summary>
    /// PlayerPrefs key for the control-scheme index. Renaming it means this class no longer reads
    /// or overwrites values already saved under the old name.
    /// </summary>
    private const string SelectedControlKey = "SelectedOption";
    /// <summary>
    /// PlayerPrefs key for the language index. Start only restores a language when this key exists,
    /// so a first launch leaves the scene's authored wording untouched.
    /// </summary>
    private const string selectedLanguageKey = "selectedLanguage"; // Ключ для сохранения языка

    //choose your fonts here, i recommend to do it via the canvas itself and not here. it's easier that way
    public TMP_FontAsset regularFont;
    /// <summary>
    /// regularFont is used for labels in Spanish, French, Portuguese, German and Turkish.
    /// regularFontNumbers is used for the texts inside the graphics and control dropdowns in those
    /// same five cases.
    /// </summary>
    public TMP_FontAsset regularFontNumbers;
    /// <summary>
    /// The Cyrillic font, applied to everything in both the Ukrainian (0) and Russian (2) cases,
    /// dropdown texts included.
    /// </summary>
    public TMP_FontAsset russianFont;
    /// <summary>
    /// Used only for the Turkish case's labels; the Turkish dropdown texts use regularFontNumbers
    /// instead.
    /// </summary>
    public TMP_FontAsset turkishFont;
    /// <summary>
    /// Used for labels and both dropdowns' texts in the Chinese case (7).
    /// </summary>
    public TMP_FontAsset chineseFont;
    /// <summary>
    /// Used for labels and both dropdowns' texts in the Japanese case (8).
    /// </summary>
    public TMP_FontAsset japaneseFont;

    /// <summary>
    /// The listeners are attached here and not in Awake or in the Inspector, so
    /// OnDropdownValueChanged can detach and reattach them without disturbing persistent Inspector
    /// callbacks. RemoveAllListeners only clears runtime listeners like these.
    /// </summary>
    void Start()
    {
        // Один раз подписываемся
        dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
        // Only the language and control dropdowns are hooked here. The graphics dropdown's own
        // listeners, if any, are left alone by this class.
        dropdownControls.onValueChanged.AddListener(OnControlDropdownValueChanged);

        // Устанавливаем сохранённое значение из PlayerPrefs
        if (PlayerPrefs.HasKey(selectedLanguageKey))
        {
            // Reached only when the key exists, so the default of GetInt never matters here. For
            // example, a stored 6 selects Turkish.
            int selectedIndex = PlayerPrefs.GetInt(selectedLanguageKey);
            // Because the listener was added above, this assignment can already run
            // OnDropdownValueChanged once, when 6 differs from the dropdown's current value.
            dropdown.value = selectedIndex;
            // The explicit call makes the language apply even when the stored index equals the
            // dropdown's authored value. In that case the assignment above changes nothing and
            // raises no event, so labels would otherwise keep their scene text.
            OnDropdownValueChanged(selectedIndex); // Обновляем язык сразу при старте

        }
    }

    /// <summary>
    /// Stores the control-scheme index as soon as the player picks it. It is detached during a
    /// language switch, so rebuilding that dropdown's options cannot rewrite the stored scheme.
    /// </summary>
    void OnControlDropdownValueChanged(int index)
    {
        PlayerPrefs.SetInt(SelectedControlKey, index);
        // Save writes PlayerPrefs to disk right away, so the choice survives even if the game does
        // not quit normally.
        PlayerPrefs.Save();
        PlayerPrefs.GetInt(SelectedControlKey, 0);
    }

    /// <summary>
    /// Runs on every language dropdown change and once from Start. It saves the index, detaches
    /// both dropdown listeners, rewrites every label for the chosen case, rebuilds the graphics and
    /// control option lists and fonts, then reattaches the listeners. The steps depend on that
    /// order: the rebuild assigns dropdown values, which would otherwise call back into these
    /// handlers mid-switch.
    /// </summary>
    void OnDropdownValueChanged(int index)
    {
        // Сразу сохраняем
        PlayerPrefs.SetInt(selectedLanguageKey, index);
        // Flushed before any relabeling, so the choice is on disk even if a later label assignment
        // throws.
        PlayerPrefs.Save();

        // UpdateDropdownOptions assigns dropdownControls.value. With the listener still attached,
        // that could fire OnControlDropdownValueChanged and overwrite the saved control scheme
        // during a language switch.
        dropdownControls.onValueChanged.RemoveAllListeners();
        // Detaching this handler stops a value change on the language dropdown, for instance from
        // Start's assignment, from re-entering the switch while it runs.
        dropdown.onValueChanged.RemoveAllListeners();

        // An index outside 0 to 8 matches no case. The index is still saved, the labels keep their
        // current text and fonts, and the listeners are reattached below.
        switch (index)
        {
            // Ukrainian uses the Cyrillic font throughout, for labels and both dropdowns alike.
            case 0: // Ukrainian
                play_Text.text = "ГРАТИ";
                play_Text.font = russianFont;
                // Only x is replaced; the current y is read back and kept. Play sits at x 19.5775
                // with width 559.8881 here, against 210.057 and 1021.345 in the Russian case. Each
                // language's button needs its own pair.
                play_Text.rectTransform.anchoredPosition = new Vector2(19.5775f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(559.8881f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "НАЛАШТУВАННЯ";
                options_Text.font = russianFont;
                options_Text.rectTransform.anchoredPosition = new Vector2(22.6031f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(948.7231f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "ВИЙТИ";
                quit_Text.font = russianFont;
                quit_Text.rectTransform.anchoredPosition = new Vector2(24.2209f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(528.4222f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "РОЗДІЛЬНА ЗДАТНІСТЬ";
                resolution_Text.font = russianFont;
                controlScheme_Text.text = "КЕРУВАННЯ";
                controlScheme_Text.font = russianFont;
                fullscreen_Text.text = "ПОВНИЙ ЕКРАН";
                fullscreen_Text.font = russianFont;
                volume_Text.text = "ГУЧНІСТЬ";
                volume_Text.font = russianFont;
                graphics_Text.text = "ГРАФІКА";
                graphics_Text.font = russianFont;
                language_Text.text = "МОВА";
                language_Text.font = russianFont;
                musicVolume_Text.text = "МУЗИКА В МЕНЮ";
                musicVolume_Text.font = russianFont;
                credits_Text.text = "ТИТРИ";
                credits_Text.font = russianFont;
                // <br> is a TextMeshPro rich-text line break, so the hold hint appears on a second
                // line under the delete label.
                deleteSave_Text.text = "ВИДАЛИТИ ЗБЕРЕЖЕННЯ<br>(ЗАТИСНУТИ)";
                deleteSave_Text.font = russianFont;
                close_Text.text = "ЗАКРИТИ";
                close_Text.font = russianFont;
                closeLevelSelect_Text.text = "ЗАКРИТИ";
                closeLevelSelect_Text.font = russianFont;
                closeCredits_Text.text = "ЗАКРИТИ";
                closeCredits_Text.font = russianFont;
                developed_Text.text = "Розроблено Melravia";
                developed_Text.font = russianFont;
                selectScheme_Text.text = "Виберіть схему керування";
                selectScheme_Text.font = russianFont;
                changeLater_Text.text = "Ви можете змінити це пізніше в меню налаштувань";
                changeLater_Text.font = russianFont;

                keyboard_Text.text = "Клавіатура та миша";
                keyboard_Text.font = russianFont;
                xbox_Text.text = "Контролер Xbox";
                xbox_Text.font = russianFont;
                playstation_Text.text = "Контролер PlayStation";
                playstation_Text.font = russianFont;
                normalMode.text = "ЗВИЧАЙНИЙ";
                normalMode.font = russianFont;
                nightmareMode.text = "КОШМАРНИЙ";
                nightmareMode.font = russianFont;

                credits1.text = "ГРА ВІД MELRAVIA";
                credits1.font = russianFont;
                credits2.text = "ТЕСТЕРИ ТА ПОМІЧНИКИ";
                credits2.font = russianFont;
                credits3.text = "СПОНСОРИ";
                credits3.font = russianFont;
                creditsTranslators.text = "Перекладачі";
                creditsTranslators.font = russianFont;
                creditsOther.text = "Інше";
                creditsOther.font = russianFont;
                credits4.text = "Дякую всім, хто грав у гру, підтримував її або поширював.";
                credits4.font = russianFont;

                // Graphics dropdown
                var graphicsOptions = new List<string> { "Низькі", "Середні", "Високі" };
                // Replacing the options keeps the player's chosen quality index, since all three
                // lists have three entries.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptions);
                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // The true argument includes inactive children, so hidden parts of the
                    // dropdown get the Cyrillic font as well as the visible caption.
                    graphicsDropdown_Text.font = russianFont;
                }


                // Controls dropdown
                var controlsOptions = new List<string> { "Клавіатура та миша", "Контролер Xbox", "Контролер PlayStation" };
                // Rebuilt while OnControlDropdownValueChanged is detached, so re-selecting the
                // current scheme index does not write PlayerPrefs again.
                UpdateDropdownOptions(dropdownControls, controlsOptions);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Every TMP_Text under the control dropdown, active or not, switches to the
                    // Cyrillic font, matching the Cyrillic option names just set.
                    controls_Text.font = russianFont;
                }

                // Each case ends here and falls through to the shared listener reattachment after
                // the switch.
                break;

            // Spanish and the other Latin-script cases that follow use regularFont for labels and
            // regularFontNumbers for the two dropdowns.
            case 1: // Spanish

                play_Text.text = "JUGAR";
                play_Text.font = regularFont;
                // Spanish play text is wider than Ukrainian, so both anchored x (78.692) and width
                // (703.099) are larger.
                play_Text.rectTransform.anchoredPosition = new Vector2(78.692f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(703.099f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "OPCIONES";
                options_Text.font = regularFont;
                options_Text.rectTransform.anchoredPosition = new Vector2(91.57f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(1117.917f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "SALIR";
                quit_Text.font = regularFont;
                quit_Text.rectTransform.anchoredPosition = new Vector2(71.822f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(643.742f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "RESOLUCIÓN";
                resolution_Text.font = regularFont;
                controlScheme_Text.text = "CONTROLES";
                controlScheme_Text.font = regularFont;
                fullscreen_Text.text = "PANTALLA COMPLETA";
                fullscreen_Text.font = regularFont;
                volume_Text.text = "VOLUMEN";
                volume_Text.font = regularFont;
                graphics_Text.text = "GRÁFICOS";
                graphics_Text.font = regularFont;
                language_Text.text = "IDIOMA";
                language_Text.font = regularFont;
                musicVolume_Text.text = "Música del menú";
                musicVolume_Text.font = regularFont;
                credits_Text.text = "Créditos";
                credits_Text.font = regularFont;
                deleteSave_Text.text = "BORRAR PARTIDA<br>(MANTENER)";
                deleteSave_Text.font = regularFont;
                close_Text.text = "CERRAR";
                close_Text.font = regularFont;
                closeLevelSelect_Text.text = "CERRAR";
                closeLevelSelect_Text.font = regularFont;
                closeCredits_Text.text = "CERRAR";
                closeCredits_Text.font = regularFont;
                developed_Text.text = "Desarrollado por Melravia";
                developed_Text.font = regularFont;
                selectScheme_Text.text = "Elige tu tipo de control";
                selectScheme_Text.font = regularFont;
                changeLater_Text.text = "Podrás cambiarlo más tarde en el menú de opciones";
                changeLater_Text.font = regularFont;

                keyboard_Text.text = "Ratón y teclado";
                keyboard_Text.font = regularFont;
                xbox_Text.text = "Mando de Xbox";
                xbox_Text.font = regularFont;
                playstation_Text.text = "Mando de PlayStation";
                playstation_Text.font = regularFont;
                normalMode.text = "Normal";
                normalMode.font = regularFont;
                nightmareMode.text = "Pesadilla";
                nightmareMode.font = regularFont;

                credits1.text = "Un juego de Melravia";
                credits1.font = regularFont;
                credits2.text = "Testers y ayuda";
                credits2.font = regularFont;
                credits3.text = "Agradecimientos";
                credits3.font = regularFont;
                creditsTranslators.text = "Traductores";
                creditsTranslators.font = regularFont;
                creditsOther.text = "Otros";
                creditsOther.font = regularFont;
                credits4.text = "Gracias a todos los que han jugado el juego, lo han apoyado o lo han compartido.";
                credits4.font = regularFont;

                var graphicsOptionsES = new List<string> { "Bajo", "Medio", "Alto" };
                // The same low, medium, high order as the other cases, so index 1 stays the middle
                // quality after the switch.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsES);

                // обновляем font *_Text в выведенных компонентах
                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Unlike the Cyrillic and Asian cases, dropdown texts here get
                    // regularFontNumbers instead of the label font.
                    graphicsDropdown_Text.font = regularFontNumbers;
                }

                var controlsOptionsES = new List<string> { "Ratón y teclado", "Mando de Xbox", "Mando de PlayStation" };
                // The option order matches dropdownControls' meaning: keyboard and mouse first,
                // then the two console controllers.
                UpdateDropdownOptions(dropdownControls, controlsOptionsES);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Inactive child texts are included here too, so the font carries into every
                    // part of the control dropdown.
                    controls_Text.font = regularFontNumbers;
                }
                break;

            // Russian shares russianFont with Ukrainian but has its own layout values for the
            // three main buttons.
            case 2: //Russian

                play_Text.text = "ИГРАТЬ";
                play_Text.font = russianFont;
                // Russian has the widest play layout of all nine cases: x 210.057 and width
                // 1021.345.
                play_Text.rectTransform.anchoredPosition = new Vector2(210.057f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(1021.345f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "НАСТРОЙКИ";
                options_Text.font = russianFont;
                // Options width reaches 1617.442 here, the largest set in any case.
                options_Text.rectTransform.anchoredPosition = new Vector2(295.186f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(1617.442f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "ВЫХОД";
                quit_Text.font = russianFont;
                // The quit rectangle is also widened, to 964.075, so the Russian word fits.
                quit_Text.rectTransform.anchoredPosition = new Vector2(204.0482f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(964.075f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "РАЗРЕШЕНИЕ";
                resolution_Text.font = russianFont;
                controlScheme_Text.text = "УПРАВЛЕНИЕ";
                controlScheme_Text.font = russianFont;
                fullscreen_Text.text = "ПОЛНЫЙ ЭКРАН";
                fullscreen_Text.font = russianFont;
                volume_Text.text = "ГРОМКОСТЬ";
                volume_Text.font = russianFont;
                graphics_Text.text = "ГРАФИКА";
                graphics_Text.font = russianFont;
                language_Text.text = "ЯЗЫК";
                language_Text.font = russianFont;
                musicVolume_Text.text = "МУЗЫКА В МЕНЮ";
                musicVolume_Text.font = russianFont;
                credits_Text.text = "ТИТРЫ";
                credits_Text.font = russianFont;
                deleteSave_Text.text = "УДАЛИТЬ СОХРАНЕНИЕ<br>(ЗАЖАТЬ)";
                deleteSave_Text.font = russianFont;
                close_Text.text = "ЗАКРЫТЬ";
                close_Text.font = russianFont;
                closeLevelSelect_Text.text = "ЗАКРЫТЬ";
                closeLevelSelect_Text.font = russianFont;
                closeCredits_Text.text = "ЗАКРЫТЬ";
                closeCredits_Text.font = russianFont;
                developed_Text.text = "РАЗРАБОТАНО: MELRAVIA";
                developed_Text.font = russianFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = russianFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = russianFont;

                keyboard_Text.text = "Клавиатура & Мышь";
                keyboard_Text.font = russianFont;
                xbox_Text.text = "Xbox Контроллер";
                xbox_Text.font = russianFont;
                playstation_Text.text = "PlayStation Контроллер";
                playstation_Text.font = russianFont;
                normalMode.text = "ОБЫЧНЫЙ";
                normalMode.font = russianFont;
                nightmareMode.text = "КОШМАРНЫЙ";
                nightmareMode.font = russianFont;

                credits1.text = "ИГРА: MELRAVIA";
                credits1.font = russianFont;
                credits2.text = "ТЕСТЕРЫ И ПОМОЩЬ";
                credits2.font = russianFont;
                credits3.text = "СПОНСОРЫ";
                credits3.font = russianFont;
                creditsTranslators.text = "Переводчики";
                creditsTranslators.font = russianFont;
                creditsOther.text = "Другое ";
                creditsOther.font = russianFont;
                credits4.text = "Спасибо всем, кто играл в игру, поддерживал её или делился ею.";
                credits4.font = russianFont;

                // Graphics dropdown
                var graphicsOptionsRU = new List<string> { "Низкие", "Средние", "Высокие" };
                // The Russian quality names keep the three-entry, low-to-high order the index
                // relies on.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsRU);
                // обновляем font *_Text в выведенных компонентах
                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Cyrillic font again for every text under the graphics dropdown, inactive
                    // ones included.
                    graphicsDropdown_Text.font = russianFont;
                }

                // Controls dropdown
                var controlsOptionsRU = new List<string> { "Клавиатура & Мышь", "Xbox Контроллер", "PlayStation Контроллер" };
                // Same three-entry order as the other cases, so the selected scheme index stays
                // valid.
                UpdateDropdownOptions(dropdownControls, controlsOptionsRU);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // The control dropdown's texts all switch to the Cyrillic font.
                    controls_Text.font = russianFont;
                }
                break;

            // French uses regularFont for labels and regularFontNumbers for the dropdowns, like
            // Spanish.
            case 3: //French

                play_Text.text = "Jouer";
                play_Text.font = regularFont;
                // Play in French is placed at x 65.556 with width 671.274.
                play_Text.rectTransform.anchoredPosition = new Vector2(65.556f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(671.274f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "Options";
                options_Text.font = regularFont;
                // Options uses x 22.604 and width 948.723, nearly the same pair as Ukrainian's
                // 22.6031 and 948.7231.
                options_Text.rectTransform.anchoredPosition = new Vector2(22.604f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(948.723f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "Quitter";
                quit_Text.font = regularFont;
                // Quit gets x 189.503 and width 928.839.
                quit_Text.rectTransform.anchoredPosition = new Vector2(189.503f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(928.839f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "Résolution";
                resolution_Text.font = regularFont;
                controlScheme_Text.text = "Contrôles";
                controlScheme_Text.font = regularFont;
                fullscreen_Text.text = "Plein écran";
                fullscreen_Text.font = regularFont;
                volume_Text.text = "Volume";
                volume_Text.font = regularFont;
                graphics_Text.text = "Graphismes";
                graphics_Text.font = regularFont;
                language_Text.text = "Langue";
                language_Text.font = regularFont;
                musicVolume_Text.text = "Musique du menu";
                musicVolume_Text.font = regularFont;
                credits_Text.text = "Crédits";
                credits_Text.font = regularFont;
                deleteSave_Text.text = "Supprimer la sauvegarde<br>(maintenir)";
                deleteSave_Text.font = regularFont;
                close_Text.text = "Fermer";
                close_Text.font = regularFont;
                closeLevelSelect_Text.text = "Fermer";
                closeLevelSelect_Text.font = regularFont;
                closeCredits_Text.text = "Fermer";
                closeCredits_Text.font = regularFont;
                developed_Text.text = "Développé par Melravia";
                developed_Text.font = regularFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = regularFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = regularFont;

                keyboard_Text.text = "Keyboard & mouse";
                keyboard_Text.font = regularFont;
                xbox_Text.text = "Xbox Controller";
                xbox_Text.font = regularFont;
                playstation_Text.text = "PlayStation Controller";
                playstation_Text.font = regularFont;
                normalMode.text = "Normal";
                normalMode.font = regularFont;
                nightmareMode.text = "Cauchemar";
                nightmareMode.font = regularFont;

                credits1.text = "Un jeu de Melravia";
                credits1.font = regularFont;
                credits2.text = "Testeurs et Assistants";
                credits2.font = regularFont;
                credits3.text = "Supporters";
                credits3.font = regularFont;
                creditsTranslators.text = "Traducteurs";
                creditsTranslators.font = regularFont;
                creditsOther.text = "Autre";
                creditsOther.font = regularFont;
                credits4.text = "Merci à tous ceux qui ont joué au jeu, l’ont soutenu ou l’ont partagé.";
                credits4.font = regularFont;

                // Graphics dropdown
                var graphicsOptionsFR = new List<string> { "Basse", "Moyenne", "Haute" };
                // Three French quality names in low-to-high order replace the previous list.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsFR);
                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Dropdown texts use regularFontNumbers, not the label font.
                    graphicsDropdown_Text.font = regularFontNumbers;
                }


                // Controls dropdown
                var controlsOptionsFR = new List<string> { "Clavier et Souris", "Manette Xbox", "Manette Playstation" };

                // The three French device names replace the previous list, keeping the selected
                // scheme index.
                UpdateDropdownOptions(dropdownControls, controlsOptionsFR);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // All child texts of the control dropdown, active or not, take
                    // regularFontNumbers.
                    controls_Text.font = regularFontNumbers;
                }
                break;

            // Portuguese follows the French font pattern with its own button layout.
            case 4: //Portuguese

                play_Text.text = "Jogar";
                play_Text.font = regularFont;
                play_Text.rectTransform.anchoredPosition = new Vector2(77.05f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(699.121f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "Opções";
                options_Text.font = regularFont;
                // Options sits almost on its anchor here: x is 1.257 and width 896.353.
                options_Text.rectTransform.anchoredPosition = new Vector2(1.257f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(896.353f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "Sair";
                quit_Text.font = regularFont;
                // Quit is placed at x 20.254 with width 518.813.
                quit_Text.rectTransform.anchoredPosition = new Vector2(20.254f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(518.813f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "Resolução";
                resolution_Text.font = regularFont;
                controlScheme_Text.text = "Controles";
                controlScheme_Text.font = regularFont;
                fullscreen_Text.text = "Tela cheia";
                fullscreen_Text.font = regularFont;
                volume_Text.text = "Volume";
                volume_Text.font = regularFont;
                graphics_Text.text = "Gráficos";
                graphics_Text.font = regularFont;
                language_Text.text = "Idioma";
                language_Text.font = regularFont;
                musicVolume_Text.text = "Música do menu";
                musicVolume_Text.font = regularFont;
                credits_Text.text = "Créditos";
                credits_Text.font = regularFont;
                deleteSave_Text.text = "Apagar jogo salvo<br>(Segurar)";
                deleteSave_Text.font = regularFont;
                close_Text.text = "Fechar";
                close_Text.font = regularFont;
                closeLevelSelect_Text.text = "Fechar";
                closeLevelSelect_Text.font = regularFont;
                closeCredits_Text.text = "Fechar";
                closeCredits_Text.font = regularFont;
                developed_Text.text = "Desenvolvido por Melravia";
                developed_Text.font = regularFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = regularFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = regularFont;

                keyboard_Text.text = "Teclado e Mouse";
                keyboard_Text.font = regularFont;
                xbox_Text.text = "Controle de Xbox";
                xbox_Text.font = regularFont;
                playstation_Text.text = "Controle de Playstation";
                playstation_Text.font = regularFont;
                normalMode.text = "Normal";
                normalMode.font = regularFont;
                nightmareMode.text = "Pesadelo";
                nightmareMode.font = regularFont;

                credits1.text = "Um jogo por Melravia";
                credits1.font = regularFont;
                credits2.text = "Testadores e ajuda";
                credits2.font = regularFont;
                credits3.text = "Apoiadores";
                credits3.font = regularFont;
                creditsTranslators.text = "Tradutores";
                creditsTranslators.font = regularFont;
                creditsOther.text = "Outro";
                creditsOther.font = regularFont;
                credits4.text = "Obrigado a todos que jogaram o jogo, apoiaram e compartilharam.";
                credits4.font = regularFont;

                // Graphics dropdown
                var graphicsOptionsPortuguese = new List<string> { "Baixo", "Médio", "Alto" };

                // Three Portuguese quality names replace the list; the selected index is kept
                // because the count is still three.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsPortuguese);

                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Dropdown texts take regularFontNumbers, as in the other Latin-script cases.
                    graphicsDropdown_Text.font = regularFontNumbers;
                }

                // Controls dropdown
                var controlsOptionsPortuguese = new List<string> { "Teclado e Mouse", "Controle de Xbox", "Controle de Playstation" };

                // The Portuguese device names keep the keyboard-first order.
                UpdateDropdownOptions(dropdownControls, controlsOptionsPortuguese);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // All control-dropdown texts, active or not, take regularFontNumbers.
                    controls_Text.font = regularFontNumbers;
                }

                break;

            // German uses the Latin fonts and gives play and quit wide rectangles.
            case 5: // German

                play_Text.text = "Spielen";
                play_Text.font = regularFont;
                // German play needs x 160.795 and width 902.003.
                play_Text.rectTransform.anchoredPosition = new Vector2(160.795f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(902.003f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "Optionen";
                options_Text.font = regularFont;
                // German options is placed at x 81.71799 with width 1093.746.
                options_Text.rectTransform.anchoredPosition = new Vector2(81.71799f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(1093.746f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "Beenden";
                quit_Text.font = regularFont;
                // German quit gets x 226.5269 and width 1018.532.
                quit_Text.rectTransform.anchoredPosition = new Vector2(226.5269f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(1018.532f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "Auflösung";
                resolution_Text.font = regularFont;
                controlScheme_Text.text = "Tastenbelegung";
                controlScheme_Text.font = regularFont;
                fullscreen_Text.text = "Vollbild";
                fullscreen_Text.font = regularFont;
                volume_Text.text = "Lautstärke";
                volume_Text.font = regularFont;
                graphics_Text.text = "Grafik";
                graphics_Text.font = regularFont;
                language_Text.text = "Sprache";
                language_Text.font = regularFont;
                musicVolume_Text.text = "Menü Musik";
                musicVolume_Text.font = regularFont;
                credits_Text.text = "Credits";
                credits_Text.font = regularFont;
                deleteSave_Text.text = "Spielstand löschen<br>(Halten)";
                deleteSave_Text.font = regularFont;
                close_Text.text = "Schließen";
                close_Text.font = regularFont;
                closeLevelSelect_Text.text = "Schließen";
                closeLevelSelect_Text.font = regularFont;
                closeCredits_Text.text = "Schließen";
                closeCredits_Text.font = regularFont;
                developed_Text.text = "Entwickelt von Melravia";
                developed_Text.font = regularFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = regularFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = regularFont;

                keyboard_Text.text = "Maus & Tastatur";
                keyboard_Text.font = regularFont;
                xbox_Text.text = "Xbox Controller";
                xbox_Text.font = regularFont;
                playstation_Text.text = "PlayStation Controller";
                playstation_Text.font = regularFont;
                normalMode.text = "Normal";
                normalMode.font = regularFont;
                nightmareMode.text = "Albtraum";
                nightmareMode.font = regularFont;

                credits1.text = "Ein Spiel von Melravia";
                credits1.font = regularFont;
                credits2.text = "Spieletester und Helfer";
                credits2.font = regularFont;
                credits3.text = "Unterstützer";
                credits3.font = regularFont;
                creditsTranslators.text = "Übersetzer";
                creditsTranslators.font = regularFont;
                creditsOther.text = "Sonstiges";
                creditsOther.font = regularFont;
                credits4.text = "Danke an alle, die das Spiel gespielt, unterstützt oder geteilt haben.";
                credits4.font = regularFont;

                // Graphics dropdown
                var graphicsOptionsGerman = new List<string> { "Niedrig", "Mittel", "Hoch" };
                // German quality names replace the previous list.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsGerman);
                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // German dropdown texts use regularFontNumbers.
                    graphicsDropdown_Text.font = regularFontNumbers;
                }


                // Controls dropdown
                var controlsOptionsGerman = new List<string> { "Maus & Tastatur", "Xbox Controller", "PlayStation Controller" };
                // German device names, keyboard entry first, keep the scheme index meaningful.
                UpdateDropdownOptions(dropdownControls, controlsOptionsGerman);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Applied to inactive child texts too.
                    controls_Text.font = regularFontNumbers;
                }
                break;

            // Turkish labels are uppercased with Turkish casing rules and drawn in turkishFont;
            // the dropdown texts below use regularFontNumbers.
            case 6: //Turkish

                // ToUpper with the tr-TR culture maps dotted i to dotted capital İ, which the
                // invariant culture would not. "Oyna" becomes "OYNA", and the ı in "Katkıda"
                // becomes a plain I. A new CultureInfo object is created for each label.
                play_Text.text = "Oyna".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                play_Text.font = turkishFont;
                play_Text.rectTransform.anchoredPosition = new Vector2(39.283f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(607.626f, play_Text.rectTransform.sizeDelta.y);
                // "Ayarlar" becomes "AYARLAR". Its rectangle is set to x 50.519 with width
                // 1017.206.
                options_Text.text = "Ayarlar".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                options_Text.font = turkishFont;
                options_Text.rectTransform.anchoredPosition = new Vector2(50.519f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(1017.206f, options_Text.rectTransform.sizeDelta.y);
                // Quit reuses the close word "Kapat", uppercased to "KAPAT".
                quit_Text.text = "Kapat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                quit_Text.font = turkishFont;
                quit_Text.rectTransform.anchoredPosition = new Vector2(108.846f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(733.436f, quit_Text.rectTransform.sizeDelta.y);
                // Already-accented letters uppercase under the culture too: "Çözünürlük" becomes
                // "ÇÖZÜNÜRLÜK".
                resolution_Text.text = "Çözünürlük".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                resolution_Text.font = turkishFont;
                controlScheme_Text.text = "Kontroller".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                controlScheme_Text.font = turkishFont;
                fullscreen_Text.text = "Tam ekran".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                fullscreen_Text.font = turkishFont;
                volume_Text.text = "Ses".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                volume_Text.font = turkishFont;
                graphics_Text.text = "Grafikler".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                graphics_Text.font = turkishFont;
                // This is where the culture matters: "Dil" becomes "DİL", with a dotted capital İ,
                // instead of "DIL".
                language_Text.text = "Dil".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                language_Text.font = turkishFont;
                musicVolume_Text.text = "Menü Müziği".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                musicVolume_Text.font = turkishFont;
                credits_Text.text = "Katkıda Bulunanlar".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                credits_Text.font = turkishFont;
                // The whole string is uppercased, markup included, so the hold hint sits on its
                // own line after the rich-text break.
                deleteSave_Text.text = "Kaydı Sil<br>(Basılı Tut)".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                deleteSave_Text.font = turkishFont;
                close_Text.text = "Kapat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                close_Text.font = turkishFont;
                closeLevelSelect_Text.text = "Kapat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                closeLevelSelect_Text.font = turkishFont;
                closeCredits_Text.text = "Kapat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                closeCredits_Text.font = turkishFont;
                developed_Text.text = "Melravia Tarafından Geliştirildi".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                developed_Text.font = turkishFont;
                // The uppercasing runs on whatever string is supplied, so these two lines come out
                // in capitals too.
                selectScheme_Text.text = "Select your control scheme".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                selectScheme_Text.font = turkishFont;
                changeLater_Text.text = "You can change it later in the options menu".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                changeLater_Text.font = turkishFont;

                keyboard_Text.text = "Klavye & Fare".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                keyboard_Text.font = turkishFont;
                xbox_Text.text = "Xbox Kontrolcüsü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                xbox_Text.font = turkishFont;
                playstation_Text.text = "PlayStation Kontrolcüsü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                playstation_Text.font = turkishFont;
                normalMode.text = "Normal".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                normalMode.font = turkishFont;
                // "Kabus" becomes "KABUS"; the difficulty labels follow the same casing rule as
                // the rest.
                nightmareMode.text = "Kabus".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                nightmareMode.font = turkishFont;

                credits1.text = "Melravia tarafından bir oyun".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                credits1.font = turkishFont;
                credits2.text = "Test ve yardım edenler".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                credits2.font = turkishFont;
                credits3.text = "Destekçiler".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                credits3.font = turkishFont;
                creditsTranslators.text = "Çevirmenler".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                creditsTranslators.font = turkishFont;
                creditsOther.text = "Diğer".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                creditsOther.font = turkishFont;
                // The full thanks sentence is uppercased, so its i letters become dotted İ under
                // the Turkish culture.
                credits4.text = "Oyunu oynayanlara, destekleyenlere ya da paylaşanlara teşekkürler.".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                credits4.font = turkishFont;

                // Graphics dropdown
                var graphicsOptionsTurkish = new List<string> { "Düşük", "Orta", "Yüksek" };

                // The option strings are passed in mixed case, unlike the labels above, so the
                // dropdown shows them as written.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsTurkish);

                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Turkish dropdown texts use regularFontNumbers, not turkishFont.
                    graphicsDropdown_Text.font = regularFontNumbers;
                }

                // Controls dropdown
                var controlsOptionsTurkish = new List<string> { "Klavye & Fare", "Xbox Kontrolcüsü", "PlayStation Kontrolcüsü" };

                // Turkish device names, keyboard first, replace the list.
                UpdateDropdownOptions(dropdownControls, controlsOptionsTurkish);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // The control dropdown's child texts, active or not, switch to
                    // regularFontNumbers.
                    controls_Text.font = regularFontNumbers;
                }
                break;

            // Chinese uses chineseFont for labels and both dropdowns.
            case 7://Chinese

                play_Text.text = "开始";
                play_Text.font = chineseFont;
                // Two-character words are narrow, so play only needs width 588.13.
                play_Text.rectTransform.anchoredPosition = new Vector2(31.234f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(588.13f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "选项";
                options_Text.font = chineseFont;
                // A negative x of -131.75 shifts options left of its anchor, the only negative
                // offset in any case.
                options_Text.rectTransform.anchoredPosition = new Vector2(-131.75f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(570.05f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "退出";
                quit_Text.font = chineseFont;
                // Quit is placed at x 35.839 with width 556.573.
                quit_Text.rectTransform.anchoredPosition = new Vector2(35.839f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(556.573f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "分辨率";
                resolution_Text.font = chineseFont;
                controlScheme_Text.text = "控制";
                controlScheme_Text.font = chineseFont;
                fullscreen_Text.text = "全屏";
                fullscreen_Text.font = chineseFont;
                volume_Text.text = "音量";
                volume_Text.font = chineseFont;
                graphics_Text.text = "画面";
                graphics_Text.font = chineseFont;
                language_Text.text = "语言";
                language_Text.font = chineseFont;
                musicVolume_Text.text = "菜单音乐";
                musicVolume_Text.font = chineseFont;
                credits_Text.text = "特别感谢";
                credits_Text.font = chineseFont;
                // The hold hint again goes on a second line through the <br> break.
                deleteSave_Text.text = "删除 保存<br>(长按)";
                deleteSave_Text.font = chineseFont;
                close_Text.text = "关闭";
                close_Text.font = chineseFont;
                closeLevelSelect_Text.text = "关闭";
                closeLevelSelect_Text.font = chineseFont;
                closeCredits_Text.text = "关闭";
                closeCredits_Text.font = chineseFont;
                developed_Text.text = "Melravia 制作";
                developed_Text.font = chineseFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = chineseFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = chineseFont;

                keyboard_Text.text = "键盘 & 鼠标";
                keyboard_Text.font = chineseFont;
                xbox_Text.text = "Xbox 控制器";
                xbox_Text.font = chineseFont;
                playstation_Text.text = "PlayStation 控制器";
                playstation_Text.font = chineseFont;
                normalMode.text = "正常";
                normalMode.font = chineseFont;
                nightmareMode.text = "梦魇";
                nightmareMode.font = chineseFont;

                credits1.text = "Melravia 出品";
                credits1.font = chineseFont;
                credits2.text = "测试和帮助人员";
                credits2.font = chineseFont;
                credits3.text = "支持者们";
                credits3.font = chineseFont;
                creditsTranslators.text = "翻译者";
                creditsTranslators.font = chineseFont;
                creditsOther.text = "其他";
                creditsOther.font = chineseFont;
                credits4.text = "感谢所有玩过的，支持过的，以及分享过这个游戏的朋友们。";
                credits4.font = chineseFont;

                // Graphics dropdown
                var graphicsOptionsChinese = new List<string> { "低画质", "中画质", "高画质" };
                // The three Chinese quality names keep the low-to-high order.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsChinese);
                // обновляем font *_Text в выведенных компонентах

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Chinese glyphs need chineseFont in every dropdown text, inactive ones
                    // included.
                    graphicsDropdown_Text.font = chineseFont;
                }


                // Controls dropdown
                var controlsOptionsChinese = new List<string> { "键盘 & 鼠标", "Xbox 控制器", "PlayStation 控制器" };
                // Chinese device names, keyboard first, replace the list.
                UpdateDropdownOptions(dropdownControls, controlsOptionsChinese);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // The control dropdown's texts take chineseFont so the Chinese characters in
                    // the options render.
                    controls_Text.font = chineseFont;
                }
                break;

            // Japanese uses japaneseFont everywhere, including the dropdowns.
            case 8: // Japanese

                play_Text.text = "プレイ";
                play_Text.font = japaneseFont;
                // Play is placed at x 85.42196 with width 719.406.
                play_Text.rectTransform.anchoredPosition = new Vector2(85.42196f, play_Text.rectTransform.anchoredPosition.y);
                play_Text.rectTransform.sizeDelta = new Vector2(719.406f, play_Text.rectTransform.sizeDelta.y);
                options_Text.text = "オプション";
                options_Text.font = japaneseFont;
                // The five-character options word needs width 1226.684.
                options_Text.rectTransform.anchoredPosition = new Vector2(135.906f, options_Text.rectTransform.anchoredPosition.y);
                options_Text.rectTransform.sizeDelta = new Vector2(1226.684f, options_Text.rectTransform.sizeDelta.y);
                quit_Text.text = "終了";
                quit_Text.font = japaneseFont;
                // Quit here gets the smallest width of any case, 492.507, at x 9.394.
                quit_Text.rectTransform.anchoredPosition = new Vector2(9.394f, quit_Text.rectTransform.anchoredPosition.y);
                quit_Text.rectTransform.sizeDelta = new Vector2(492.507f, quit_Text.rectTransform.sizeDelta.y);
                resolution_Text.text = "画面サイズ";
                resolution_Text.font = japaneseFont;
                controlScheme_Text.text = "操作方法";
                controlScheme_Text.font = japaneseFont;
                fullscreen_Text.text = "フルスクリーン";
                fullscreen_Text.font = japaneseFont;
                volume_Text.text = "音量";
                volume_Text.font = japaneseFont;
                graphics_Text.text = "グラフィック";
                graphics_Text.font = japaneseFont;
                language_Text.text = "言語";
                language_Text.font = japaneseFont;
                musicVolume_Text.text = "メニューBGM";
                musicVolume_Text.font = japaneseFont;
                credits_Text.text = "クレジット";
                credits_Text.font = japaneseFont;
                deleteSave_Text.text = "データ削除<br>(押し続ける)";
                deleteSave_Text.font = japaneseFont;
                close_Text.text = "閉じる";
                close_Text.font = japaneseFont;
                closeLevelSelect_Text.text = "閉じる";
                closeLevelSelect_Text.font = japaneseFont;
                closeCredits_Text.text = "閉じる";
                closeCredits_Text.font = japaneseFont;
                developed_Text.text = "製作者 Melravia";
                developed_Text.font = japaneseFont;
                selectScheme_Text.text = "Select your control scheme";
                selectScheme_Text.font = japaneseFont;
                changeLater_Text.text = "You can change it later in the options menu";
                changeLater_Text.font = japaneseFont;

                keyboard_Text.text = "キーボード & マウス";
                keyboard_Text.font = japaneseFont;
                xbox_Text.text = "Xbox コントローラー";
                xbox_Text.font = japaneseFont;
                playstation_Text.text = "PlayStation コントローラー";
                playstation_Text.font = japaneseFont;
                normalMode.text = "ノーマル";
                normalMode.font = japaneseFont;
                nightmareMode.text = "ナイトメア";
                nightmareMode.font = japaneseFont;

                credits1.text = "製作者 Melravia";
                credits1.font = japaneseFont;
                credits2.text = "協力してくれた人たち";
                credits2.font = japaneseFont;
                credits3.text = "サポーターへ";
                credits3.font = japaneseFont;
                creditsTranslators.text = "翻訳者";
                creditsTranslators.font = japaneseFont;
                creditsOther.text = "その他";
                creditsOther.font = japaneseFont;
                credits4.text = "ゲームをプレイ、応援、シェアしてくださった方々、ありがとうございます！";
                credits4.font = japaneseFont;

                // Graphics Dropdown
                var graphicsOptionsJapanese = new List<string> { "低", "中", "高" };
                // Single-character low, medium and high names, in the same order as the other
                // cases.
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsJapanese);

                foreach (var graphicsDropdown_Text in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // All graphics dropdown texts switch to japaneseFont.
                    graphicsDropdown_Text.font = japaneseFont;
                }

                // Controls dropdown
                var controlsOptionsJapanese = new List<string> { "キーボード & マウス", "Xbox コントローラー", "PlayStation コントローラー" };
                // Japanese device names replace the list while the scheme handler is detached.
                UpdateDropdownOptions(dropdownControls, controlsOptionsJapanese);

                foreach (var controls_Text in dropdownControls.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Every text under the control dropdown, active or not, switches to
                    // japaneseFont.
                    controls_Text.font = japaneseFont;
                }

                // Control passes to the reattachment below after any case, or after no case for an
                // unknown index.
                break;
        }
        // Reattached only after both dropdowns have been rebuilt, so later player picks are saved
        // again.
        dropdownControls.onValueChanged.AddListener(OnControlDropdownValueChanged);
        // Each call removes all runtime listeners before this line adds one, so repeated language
        // changes leave exactly one copy of each handler.
        dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
    }

    /// <summary>
    /// Replaces a dropdown's entries with a new list while keeping its selected index if that index
    /// still exists. For example, a current value of 2 survives a three-item list. The same value
    /// falls back to 0 for a two-item list, and an empty list also gives 0. The parameter hides the
    /// dropdown field, so the method only touches the dropdown passed in.
    /// </summary>
    void UpdateDropdownOptions(TMP_Dropdown dropdown, List<string> options)
    {
        // Сохраняем текущее значение
        int currentValue = dropdown.value;

        // Очищаем и добавляем новые опции
        dropdown.ClearOptions();
        dropdown.AddOptions(options);

        // Корректируем индекс, если он выходит за пределы
        if (currentValue < options.Count)
        {
            // Assigning value can raise the dropdown's onValueChanged. Callers detach the handlers
            // they need to protect before calling this.
            dropdown.value = currentValue;
        }
        else
        {
            // Fallback when the new list is shorter than the old index, so value always points at
            // an existing entry.
            dropdown.value = 0; // или другой дефолтный индекс
        }

        // Redraws the caption from the option at the current index, so it shows the new language
        // even when the value assignment above changed nothing.
        dropdown.RefreshShownValue();
    }
}
