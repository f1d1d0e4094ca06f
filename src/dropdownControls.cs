/*
 * Puts the game's UI text into one of nine languages and changes the tutorial prompts to suit one
 * of three control schemes, keeping both choices as integers in PlayerPrefs. Start hooks the
 * control and language dropdowns, restores their saved indices and then refreshes the labels; each
 * later dropdown change stores the new index and refreshes again. UpdateTexts reads both indices
 * back from PlayerPrefs, not from the dropdowns. It detaches the dropdown listeners and rewrites
 * label text and fonts, some menu layout values and the clown note sprite for the chosen language,
 * then reattaches the listeners. UpdateDropdownOptions relabels a dropdown while keeping its
 * selected index. It is called only while those listeners are detached, because a value change
 * inside it could otherwise call UpdateTexts again while UpdateTexts is still running.
 */
using TMPro;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Nearly all state here is references assigned in the Inspector: labels, fonts, sprites and
/// dropdowns. The only lasting state is the two integers in PlayerPrefs. Nothing is cached between
/// calls, so UpdateTexts can run any number of times and always rebuilds the labels from the stored
/// indices. Every serialized reference except clownNoteItem is used without a null check, so each
/// one must be assigned before Start runs. A label left empty in the scene stops UpdateTexts at its
/// first use.
/// </summary>
public class dropdownControls : MonoBehaviour
{
    /// <summary>
    /// Selects the control scheme. Index 0 is keyboard and indices 1 and 2 are the two gamepad
    /// layouts, matching the inner switch in UpdateTexts and the order of the three option labels
    /// it writes into this dropdown. The index is saved under SelectedControlKey, and only the
    /// eleven textoOpcion labels depend on it. Every other label depends only on the language.
    /// </summary>
    public TMP_Dropdown controlDropdown;  // Dropdown para seleccionar control
    /// <summary>
    /// Selects the language by index 0 to 8, one outer case of UpdateTexts for each. This script
    /// never rebuilds this dropdown's own options, so their labels and order come from the scene.
    /// The order is what gives each stored index its meaning.
    /// </summary>
    public TMP_Dropdown languageDropdown; // Dropdown para cambiar idioma        
    /// <summary>
    /// This script only relabels the graphics quality dropdown. Every language case writes three
    /// labels into it through UpdateDropdownOptions, which keeps its current index. This script
    /// attaches no listener to it and does not store its value, so choosing a quality level is
    /// handled outside this class.
    /// </summary>
    public TMP_Dropdown dropdownGraphics;

    /// <summary>
    /// Dialogue and hint labels. Their text and font change with the language only, and the control
    /// scheme has no effect on them. They contain no sprite tags in any case, and in some cases
    /// they use &lt;br&gt; line breaks.
    /// </summary>
    public TMP_Text textGetUp;
    public TMP_Text textNoTimeToWaste;
    public TMP_Text textUpgradreTools;
    /// <summary>
    /// textoOpcion0 to textoOpcion10 are the tutorial prompts, and they are the only labels written
    /// inside the inner control switch. Their strings embed &lt;sprite=N&gt; tags, which
    /// TextMeshPro replaces inline with glyph N from the sprite asset it resolves for the label.
    /// The N changes with the control scheme while the words mostly stay the same.
    /// </summary>
    public TMP_Text textoOpcion0;
    public TMP_Text textoOpcion1;
    public TMP_Text textoOpcion2;
    public TMP_Text textoOpcion3;
    public TMP_Text textoOpcion4;
    public TMP_Text textoOpcion5;
    public TMP_Text textoOpcion6;
    public TMP_Text textoOpcion7;
    public TMP_Text textoOpcion8;
    public TMP_Text textoOpcion9;
    public TMP_Text textoOpcion10;
    /// <summary>
    /// Labels of the end-of-run screen. They receive only text and font, so their position, size
    /// and font size stay as they are laid out in the scene for every language.
    /// </summary>
    public TMP_Text textYouDied;
    public TMP_Text textSurvivedTime;
    public TMP_Text textTotalCoins;
    public TMP_Text textRetry;
    public TMP_Text textMenu;
    /// <summary>
    /// textResume, textOptions and textMainMenu are the only labels whose layout is rewritten for
    /// each language. Each case replaces the x of anchoredPosition, the width in sizeDelta and
    /// fontSize, and keeps y and height. Nothing else restores these values, so a language case
    /// that left them out would inherit the layout of whichever language was shown before.
    /// </summary>
    public TMP_Text textResume;
    public TMP_Text textOptions;
    public TMP_Text textMainMenu;
    /// <summary>
    /// Captions of the settings screen: resolution, control, fullscreen, volume, graphics, language
    /// and close. Each case sets only their text and font.
    /// </summary>
    public TMP_Text textResolution;
    public TMP_Text textControl;
    public TMP_Text textFullscreen;
    public TMP_Text textVolume;
    public TMP_Text textGraphics;
    public TMP_Text textLanguage;
    public TMP_Text textClose;
    /// <summary>
    /// Monster description labels. Each case gives them a long multi-sentence string and the
    /// MonsterNote variant of its font family, not the font it uses for menu and tutorial text.
    /// </summary>
    public TMP_Text monsterNote1;
    public TMP_Text monsterNote2;
    public TMP_Text monsterNote3;
    public TMP_Text monsterNote4;
    public TMP_Text monsterNote5;
    public TMP_Text monsterNote6;
    public TMP_Text monsterNote7;
    public TMP_Text monsterNote8;
    public TMP_Text monsterNote9;
    /// <summary>
    /// The albino and octopus notes are written with the nine numbered notes in every language case
    /// and always get the same MonsterNote font as those nine.
    /// </summary>
    public TMP_Text monsterNoteAlbino;
    public TMP_Text monsterNoteOctopus;
    /// <summary>
    /// Recycler heading and its three sell buttons. Within any one case the three sell labels
    /// always receive the same string.
    /// </summary>
    public TMP_Text recyclerText;
    public TMP_Text recyclerSell1;
    public TMP_Text recyclerSell2;
    public TMP_Text recyclerSell3;
    /// <summary>
    /// Each language case gives this label a fixed heading string and its font. Nothing in this
    /// script writes a running value into it.
    /// </summary>
    public TMP_Text timer;
    /// <summary>
    /// World sprite whose image is swapped for a sprite chosen by language. It is the only
    /// reference in the class checked for null, so a scene may leave it unassigned. In that case
    /// clownNoteImageUI is never touched either.
    /// </summary>
    public SpriteRenderer clownNoteItem;
    /// <summary>
    /// UI image paired with clownNoteItem. Within one call it always receives the same sprite, so
    /// the two never show different art after UpdateTexts.
    /// </summary>
    public UnityEngine.UI.Image clownNoteImageUI;
    /// <summary>
    /// One sprite for each language case. Each of the nine cases assigns exactly one of these nine
    /// sprites to both clown note references, and no sprite is used by more than one case.
    /// </summary>
    public Sprite englishSprite;
    public Sprite spanishSprite;
    public Sprite russianSprite;
    public Sprite frenchSprite;
    public Sprite portugueseSprite;
    public Sprite germanSprite;
    public Sprite turkishSprite;
    public Sprite chineseSprite;
    public Sprite japaneseSprite;





    /// <summary>
    /// PlayerPrefs key for the control dropdown index. The key text does not match the constant's
    /// name. Changing this string would leave earlier saved choices under the old key. Start would
    /// then skip restoring, and UpdateTexts would fall back to index 0.
    /// </summary>
    private const string SelectedControlKey = "SelectedOption";
    /// <summary>
    /// PlayerPrefs key for the language index. The stored integer is the raw dropdown position, so
    /// reordering the language dropdown's options in the scene changes which case an existing save
    /// selects. For example, a saved 3 always runs the French case.
    /// </summary>
    private const string SelectedLanguageKey = "selectedLanguage";

    /// <summary>
    /// Menu and tutorial font for the Latin-script cases 1, 3, 4 and 5. It has to contain every
    /// accented letter and punctuation mark those four cases write, because they share it.
    /// </summary>
    public TMP_FontAsset regularFont;
    /// <summary>
    /// Monster note font for the same four Latin-script cases.
    /// </summary>
    public TMP_FontAsset regularFontMonsterNote;
    /// <summary>
    /// Used only for the text inside the graphics and control dropdowns, in cases 1, 3, 4, 5 and 6.
    /// The Turkish case also uses this font there instead of turkishFont.
    /// </summary>
    public TMP_FontAsset regularFontNumbers;

    /// <summary>
    /// Shared by case 0 and case 2. Both Cyrillic cases use russianFont for menu and tutorial
    /// labels and for every text under both dropdowns, and russianFontMonsterNote for the notes.
    /// Their dropdown option labels also contain Latin letters, so this font needs both scripts.
    /// </summary>
    public TMP_FontAsset russianFont;
    public TMP_FontAsset russianFontMonsterNote;

    /// <summary>
    /// Turkish font pair, used only by case 6. In that case the dropdown texts take
    /// regularFontNumbers instead.
    /// </summary>
    public TMP_FontAsset turkishFont;
    public TMP_FontAsset turkishFontMonsterNote;

    /// <summary>
    /// Chinese font pair for case 7. chineseFont also goes onto every text under both dropdowns.
    /// </summary>
    public TMP_FontAsset chineseFont;
    public TMP_FontAsset chineseFontMonsterNote;

    /// <summary>
    /// Japanese font pair for case 8. japaneseFont also goes onto every text under both dropdowns.
    /// </summary>
    public TMP_FontAsset japaneseFont;
    public TMP_FontAsset japaneseFontMonsterNote;

    /// <summary>
    /// Runs once when the component starts. Listeners are attached before the saved indices are
    /// restored, so restoring a value that differs from the dropdown's current one can already run
    /// the change handler, which stores the same index again and calls UpdateTexts. The final
    /// UpdateTexts call covers the cases where no event fires: no saved key, or a saved index equal
    /// to the current value. Example: saved control 2 and language 1, with both dropdowns at 0.
    /// UpdateTexts can then run up to three times, each time giving the same Spanish result with
    /// the second gamepad prompts.
    /// </summary>
    void Start()
    {
        // Asocia las dropdowns con sus respectivos eventos de cambio de valor
        controlDropdown.onValueChanged.AddListener(OnControlDropdownValueChanged);
        // Each registration here is matched by RemoveAllListeners and AddListener in UpdateTexts.
        // After any number of refreshes, each dropdown therefore carries one copy of its handler
        // instead of one more per call.
        languageDropdown.onValueChanged.AddListener(OnLanguageDropdownValueChanged);

        // Cargar las opciones guardadas al iniciar (si existen)
        if (PlayerPrefs.HasKey(SelectedControlKey))
        {
            // This plain GetInt runs only after HasKey has confirmed the key, so the stored number
            // is used as it is. It is not checked against the dropdown's option count before it is
            // assigned.
            int savedControlOption = PlayerPrefs.GetInt(SelectedControlKey);
            // The assignment goes through the dropdown's value setter, which decides whether the
            // change raises onValueChanged. When it does, the handler runs at once, before the
            // language is restored. That first pass already shows the saved language, because
            // UpdateTexts reads both indices from PlayerPrefs and not from the dropdowns.
            controlDropdown.value = savedControlOption;
        }

        // Without a saved key the dropdown keeps the value it has from the scene, while
        // UpdateTexts falls back to 0. The displayed selection and the rendered language agree on
        // a first launch only when that scene value is also 0.
        if (PlayerPrefs.HasKey(SelectedLanguageKey))
        {
            int savedLanguageOption = PlayerPrefs.GetInt(SelectedLanguageKey);
            // A changed value can run the language handler here in the same way. If the control
            // handler already ran, its UpdateTexts call detached and reattached both listeners, so
            // this handler is still present.
            languageDropdown.value = savedLanguageOption;
        }

        // Actualiza los textos en el primer inicio
        UpdateTexts();
    }
    // Método que se ejecuta cuando se cambia el valor de las dropdown de control
    void OnControlDropdownValueChanged(int index)
    {
        // Guardar la opción seleccionada en PlayerPrefs
        PlayerPrefs.SetInt(SelectedControlKey, index);
        // Save writes the preferences out at once, so the choice is kept even if the game stops
        // before the next automatic save. The index must be stored before UpdateTexts runs,
        // because UpdateTexts ignores this method's argument and reads the control index back from
        // PlayerPrefs. Swapping the two steps would render the previous scheme.
        PlayerPrefs.Save();

        // Actualizar los textos cuando se cambie de control
        UpdateTexts();
    }

    // Método que se ejecuta cuando se cambia el valor de las dropdown de idioma
    void OnLanguageDropdownValueChanged(int index)
    {
        // Guardar la opción seleccionada en PlayerPrefs
        PlayerPrefs.SetInt(SelectedLanguageKey, index);
        // Same order as the control handler: store first, then refresh. Example: choosing index 6
        // stores 6, and UpdateTexts then runs case 6 and writes the Turkish strings. An index the
        // outer switch has no case for would still be stored and would be restored again by Start.
        PlayerPrefs.Save();

        // Actualizar los textos cuando se cambie de idioma
        UpdateTexts();
    }
    /// <summary>
    /// Rebuilds every localized label from the two stored indices. The outer switch picks the
    /// language. Inside each case, a nested switch picks the control scheme for the tutorial
    /// prompts only, and the rest of the case applies to all schemes. Every write replaces a value
    /// instead of adding to it, so calling this again with the same stored indices gives the same
    /// labels, fonts, layout and sprite.
    /// </summary>
    void UpdateTexts()
    {
        // Obtener los valores de las opciones guardadas o usar valores por defecto
        int selectedControl = PlayerPrefs.GetInt(SelectedControlKey, 0);  // 0 es el valor por defecto
        // GetInt with a default returns 0 when a key is missing. A fresh install therefore runs
        // case 0 of both switches: the case 0 language with keyboard prompts, whose glyph indices
        // fall between 0 and 7.
        int selectedLanguage = PlayerPrefs.GetInt(SelectedLanguageKey, 0);  // 0 es el valor por defecto

        // Remover los eventos cuando se carguen por defecto para evitar que salte el mensaje del control  
        controlDropdown.onValueChanged.RemoveAllListeners();
        // RemoveAllListeners removes only listeners added at runtime with AddListener, such as the
        // two added in Start; listeners wired in the Inspector stay attached. Detaching is needed
        // because UpdateDropdownOptions below assigns controlDropdown.value, which could call
        // OnControlDropdownValueChanged and so run UpdateTexts again while this call is still
        // running. Reattaching happens only after the switch finishes, so an exception in between
        // leaves both dropdowns without these two handlers.
        languageDropdown.onValueChanged.RemoveAllListeners();



        // Cambiar los textos basados en el idioma seleccionado
        switch (selectedLanguage)
        {
            // Case 0 writes Cyrillic strings. It uses russianFont for menu and tutorial labels and
            // for all dropdown texts, and russianFontMonsterNote for the notes. Every language
            // case runs its steps in the same order: tutorial prompts by scheme, clown note
            // sprite, shared labels with the three-label layout, dropdown options with their
            // fonts, recycler and timer, then monster notes.
            case 0:  // Ukrainian
                // Inner switch on the control index. Only 0, 1 and 2 have branches, so any other
                // stored control index leaves textoOpcion0 to textoOpcion10 with whatever they
                // held before. The rest of the language case still runs.
                switch (selectedControl)
                {
                    // Keyboard branch. Its glyph indices all fall between 0 and 7, with four
                    // movement glyphs in textoOpcion3 and single glyphs 4, 5, 6 and 7 in the other
                    // prompts. Its skip prompt shows [ESC], while both gamepad branches show
                    // [START].
                    case 0: // KeyBoard
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [ESC]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=4>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Візьми це насіння, підбери його за допомогою <sprite=4>" +
                            "<br>Я чекатиму тебе зовні";
                        textoOpcion2.font = russianFont;
                        // The movement hint puts four glyphs side by side in the order 1, 0, 2, 3.
                        // Every keyboard branch in the file repeats this exact sequence, so a
                        // change to those glyph slots in the sprite asset affects all nine
                        // languages at once.
                        textoOpcion3.text = "Хіба ти не знаєш, як ходити? Використовуй кнопки <sprite=1><sprite=0><sprite=2><sprite=3>";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Ось! Ти можеш посадити насіння в зоні зверху, натиснувши <sprite=4>" +
                            "<br> Потім полити його, натиснувши <sprite=6>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Якщо тобі потрібно поповнити запаси води, внизу є криниця. Утримуй <sprite=4> щоб поповнити запаси води.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ти також можеш використовувати свій ліхтар з <sprite=5>" +
                            "<br>але будь з ним обережним.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Що це за шум? Мені треба йти, а тобі слід... сховатися. Спробуй бігти за допомогою <sprite=7>";
                        textoOpcion7.font = russianFont;
                        // textoOpcion8 and textoOpcion10 hold only a glyph and no words, so their
                        // text is the same in every language for a given scheme. They still
                        // receive the case's font, so all eleven prompts change font together.
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = russianFont;
                        // textoOpcion9 pairs the glyph used in textoOpcion8 with a short hold
                        // instruction. Word order differs by language: the Turkish and Japanese
                        // cases put the glyph before the words, the others after.
                        textoOpcion9.text = "Затисніть <sprite=4>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = russianFont;
                        break;
                    // First gamepad branch, with glyph indices from 8 to 12. Keyboard and gamepad
                    // glyphs are not linked by a fixed offset. Keyboard 4 becomes 8 for picking up
                    // but 10 for planting, and keyboard 6 for watering also becomes 8. Each prompt
                    // has to be changed on its own when a binding moves.
                    case 1: // Gamepad Xbox
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [START]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=8>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Візьми це насіння, підбери його за допомогою <sprite=8>" +
                            "<br>Я чекатиму тебе зовні";
                        textoOpcion2.font = russianFont;
                        // On a gamepad the movement hint uses one stick glyph, 12 here and 17 in
                        // the other pad branch, instead of four key glyphs. This case splits the
                        // sentence with <br>, which TextMeshPro renders as a line break.
                        textoOpcion3.text = "Хіба ти не знаєш, як ходити?" +
                            "<br>Використовуй <sprite=12> на джойстику.";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Ось! Ти можеш посадити насіння в зоні зверху, натиснувши <sprite=10>" +
                            "<br> Потім полити його, натиснувши <sprite=8>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Якщо тобі потрібно поповнити запаси води, внизу є криниця. Утримуй <sprite=8> щоб поповнити запаси води.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ти також можеш використовувати свій ліхтар з <sprite=11>" +
                            "<br>але будь з ним обережним.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Що це за шум? Мені треба йти, а тобі слід... сховатися. Спробуй бігти за допомогою <sprite=9>";
                        textoOpcion7.font = russianFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = russianFont;
                        textoOpcion9.text = "Затисніть <sprite=8>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = russianFont;
                        break;
                    // Second gamepad branch. In every language case, each glyph index here equals
                    // the first gamepad branch's index plus 5: 8 becomes 13, 9 becomes 14, 10
                    // becomes 15, 11 becomes 16 and 12 becomes 17. In this case the words
                    // themselves are the same as in the first pad branch.
                    case 2: // Gamepad PlayStation
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [START]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=13>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Візьми це насіння, підбери його за допомогою <sprite=13>" +
                            "<br>Я чекатиму тебе зовні";
                        textoOpcion2.font = russianFont;
                        textoOpcion3.text = "Хіба ти не знаєш, як ходити?" +
                            "<br>Використовуй <sprite=17> на джойстику.";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Ось! Ти можеш посадити насіння в зоні зверху, натиснувши <sprite=15>" +
                            "<br> Потім полити його, натиснувши <sprite=13>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Якщо тобі потрібно поповнити запаси води, внизу є криниця. Утримуй <sprite=13> щоб поповнити запаси води.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ти також можеш використовувати свій ліхтар з <sprite=16>" +
                            "<br>але будь з ним обережним.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Що це за шум? Мені треба йти, а тобі слід... сховатися. Спробуй бігти за допомогою <sprite=14>";
                        textoOpcion7.font = russianFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = russianFont;
                        textoOpcion9.text = "Затисніть <sprite=13>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = russianFont;
                        break;
                }
                // Only clownNoteItem is null-checked. When it is present, clownNoteImageUI is
                // expected to be assigned too.
                if (clownNoteItem != null)
                {
                    // Both references get the same sprite, so the world item and the UI image stay
                    // in step. This block runs after the scheme switch and does not depend on the
                    // control index.
                    clownNoteItem.sprite = englishSprite;
                    clownNoteImageUI.sprite = englishSprite;
                }
                // From here to the end of the case, no assignment depends on the control scheme,
                // and none of these strings carries a sprite tag.
                textGetUp.text = "Гей! Чому ти все ще в ліжку? Ти повинен працювати на фермі. Вставай, нумо!";
                textGetUp.font = russianFont;
                textNoTimeToWaste.text = "Нарешті, Не можна втрачати час, Давай займемося фермерством!";
                textNoTimeToWaste.font = russianFont;
                textUpgradreTools.text = "Якщо ти хочеш оновити свої інструменти або купити нові предмети, то ти це можеш зробити на верстаті у себе вдома.";
                textUpgradreTools.font = russianFont;
                textYouDied.text = "ТИ ПОМЕР!";
                textYouDied.font = russianFont;
                textSurvivedTime.text = "ПЕРЕЖИТО ЧАСУ:";
                textSurvivedTime.font = russianFont;
                textTotalCoins.text = "ВСЬОГО МОНЕТ ЗАРОБЛЕНО:";
                textTotalCoins.font = russianFont;
                textRetry.text = "ЗАНОВО";
                textRetry.font = russianFont;
                textMenu.text = "МЕНЮ";
                textMenu.font = russianFont;
                textResume.text = "ПРОДОВЖИТИ";
                textResume.font = russianFont;
                // Only the x of anchoredPosition is replaced. y is read from the current value and
                // written back, so the vertical placement from the scene is kept. Example: a label
                // at (300, y) becomes (-10.3043, y) in this case, and the next language overwrites
                // x again with its own value.
                textResume.rectTransform.anchoredPosition = new Vector2(-10.3043f,
                 textResume.rectTransform.anchoredPosition.y);
                // Width is replaced and height kept in the same way. For each of the three relaid
                // labels, every case writes x, width and font size together.
                textResume.rectTransform.sizeDelta = new Vector2(960.2159f, textResume.rectTransform.sizeDelta.y);
                // All three relaid labels get 218 in this case. Other cases use 278, 250 or 210,
                // and some mix two sizes across the three labels.
                textResume.fontSize = 218;
                textOptions.text = "НАЛАШТУВАННЯ";
                textOptions.font = russianFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(-0.814f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1060.698f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 218;
                textMainMenu.text = "ГОЛОВНЕ МЕНЮ";
                textMainMenu.font = russianFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-4.2332f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1315.427f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 218;
                textResolution.text = "РОЗДІЛЬНА ЗДАТНІСТЬ";
                textResolution.font = russianFont;
                textControl.text = "УПРАВЛІННЯ";
                textControl.font = russianFont;
                textFullscreen.text = "ПОВНИЙ ЕКРАН";
                textFullscreen.font = russianFont;
                textVolume.text = "ГУЧНІСТЬ";
                textVolume.font = russianFont;
                textGraphics.text = "ГРАФІКА";
                textGraphics.font = russianFont;
                textLanguage.text = "МОВА";
                textLanguage.font = russianFont;
                textClose.text = "ЗАКРИТИ";
                textClose.font = russianFont;
                // The three graphics labels replace the old list, and the selected quality index
                // is kept. The listeners are detached, and this script gives this dropdown no
                // handler anyway, so relabeling it runs nothing else.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Низькі", "Середні", "Високі" });
                // GetComponentsInChildren with true also returns texts on inactive objects and on
                // the dropdown's own object. Text in hidden parts of the dropdown therefore also
                // gets this font and shows it when the list opens.
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = russianFont;
                }

                // controlDropdown is relabeled while its listener is detached, and its index is
                // kept. A player on control index 2 stays on 2, and only the caption's words
                // change to the new language.
                UpdateDropdownOptions(controlDropdown, new List<string> { "Клавіатура та миша", "Контролер Xbox", "Контролер PlayStation" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = russianFont;
                }
                // Recycler and timer strings. The three sell buttons share one string.
                recyclerText.text = "УТИЛІЗАТОР";
                recyclerText.font = russianFont;
                recyclerSell1.text = "ПРОДАТИ";
                recyclerSell1.font = russianFont;
                recyclerSell2.text = "ПРОДАТИ";
                recyclerSell2.font = russianFont;
                recyclerSell3.text = "ПРОДАТИ";
                recyclerSell3.font = russianFont;
                timer.text = "ТАЙМЕР";
                timer.font = russianFont;

                // Long notes are built with + across several lines, and each continuation starts
                // with a space, so the pieces join with exactly one space. Without that leading
                // space, the last word of one piece would run into the first word of the next.
                monsterNote1.text = "Цей монстр здається сліпим, але він може з лякаючою точністю виявити будь-яку" +
                    " істоту поблизу." +
                    " Воно швидко пересувається рачки, видаючи гучні звуки, коли проходить повз." +
                    " Впіймавши здобич у засідці, воно швидко ховається серед дерев.";
                // Notes take the MonsterNote member of the Cyrillic font pair, not russianFont.
                monsterNote1.font = russianFontMonsterNote;
                monsterNote2.text = "Під моїм ліжком щось ховається. Це як моя власна тінь. " +
                    "Якщо я залишаюся всередині занадто довго, воно починає повільно наближатися до мене. " +
                    "Я відчуваю це, як воно висмоктує мою енергію, коли знаходиться поруч зі мною.";
                monsterNote2.font = russianFontMonsterNote;
                monsterNote3.text = "Це дуже похмурий клоун з моторошною усмішкою. З темряви ночі я чую його моторошну мелодію." +
                    " Не знаю точно чому, але мені здається, що він хоче запропонувати мені свою червону повітряну кульку.";
                monsterNote3.font = russianFontMonsterNote;
                monsterNote4.text = "Мені попався ще один клоун, але цей - сумний. Його плач луною віддається в темряві," +
                    " наповнюючи повітря сумною мелодією. Здається, він втратив свою кульку, може," +
                    " я зможу дістати йому іншу.";
                monsterNote4.font = russianFontMonsterNote;
                monsterNote5.text = "На перший погляд це милий і невинний олень, але по мірі наближення він перетворюється" +
                    " на жахливу істоту. Його невпинне ходіння є небезпечною загрозою, особливо вночі.";
                monsterNote5.font = russianFontMonsterNote;
                monsterNote6.text = "У води я зустрів доброзичливу жабу. Схоже, у неї поганий зір, але це не заважає їй допомагати мені нести воду.";
                monsterNote6.font = russianFontMonsterNote;
                monsterNote7.text = "Цей маленький ворон, схоже, любить блискучі речі." +
                    " Відколи він живе в мене," +
                    " він не перестає знаходити монети по всій фермі.";
                monsterNote7.font = russianFontMonsterNote;
                monsterNote8.text = "Яка цікава тварина пробралася на ферму!" +
                    " Вона здається доброзичливою." +
                    " Відколи вона почала ходити за мною, я відчуваю себе повним енергії.";
                monsterNote8.font = russianFontMonsterNote;
                monsterNote9.text = "Цей кажан дуже грайливий. Вночі він може своїм криком" +
                    " попередити мене про присутність оленя, ставши цінним напарником у темряві.";
                monsterNote9.font = russianFontMonsterNote;
                monsterNoteAlbino.text = "Цей олень-албінос покритий мохом і ліанами. Він не переслідує мене, а йде своєю дорогою, але це не робить його менш небезпечним.";
                monsterNoteAlbino.font = russianFontMonsterNote;
                monsterNoteOctopus.text = "Восьминіг ховається поряд з кораблем, вичікуючи зручного моменту для атаки. Але від нього легко ухилитися, якщо рухатися обережно.";
                monsterNoteOctopus.font = russianFontMonsterNote;
                // End of case 0. The control listeners are still detached here and are only added
                // back after the whole outer switch.
                break;
            // Case 1 is Spanish. It uses regularFont for menu and tutorial labels,
            // regularFontMonsterNote for notes and regularFontNumbers for the texts inside both
            // dropdowns.
            case 1:  // Spanish
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        // These prompts use <br> for line breaks inside one string, so each line
                        // ends where the text says before the label's own wrapping applies.
                        textoOpcion0.text = "SALTAR TUTORIAL [ESC]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "LEVANTARSE <sprite=4>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Toma estas semillas,<br>Agárralas con <sprite=4>" +
                            "<br>Te esperaré fuera.";
                        textoOpcion2.font = regularFont;
                        // The inverted question and exclamation marks and the accented letters are
                        // rendered with regularFont. That font also serves cases 3, 4 and 5, so it
                        // must contain the characters of all four languages.
                        textoOpcion3.text = "¿No sabes caminar?<br>Usa las teclas <sprite=1><sprite=0><sprite=2><sprite=3>.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "¡Aquí!<br>Puedes plantar semillas en el" +
                            "<br>área de arriba, pulsando <sprite=4>" +
                            "<br>Luego, riégalas con <sprite=6>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si necesitas rellenar tu agua, tienes<br>un pozo ahí abajo.<br>Mantén <sprite=4> para rellenarla.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "¡Ah! también puedes utilizar tu farol" +
                            "<br>con <sprite=5>, pero úsalo con cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "¿Qué es ese ruido?<br>Tengo que irme, y tú deberías... esconderte. Prueba a correr con <sprite=7>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Mantener <sprite=4>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "SALTAR TUTORIAL [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "LEVANTARSE <sprite=8>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Toma estas semillas,<br>Agárralas con <sprite=8>" +
                            "<br>Te esperaré fuera.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "¿No sabes caminar?<br>Usa el joystick izquierdo <sprite=12>.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "¡Aquí!<br>Puedes plantar semillas en el" +
                            "<br>área de arriba, pulsando <sprite=10>" +
                            "<br>Luego, riégalas con <sprite=8>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si necesitas rellenar tu agua, tienes<br>un pozo ahí abajo.<br>Mantén <sprite=8> para rellenarla.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "¡Ah! también puedes utilizar tu farol" +
                            "<br>con <sprite=11>, pero úsalo con cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "¿Qué es ese ruido?<br>Tengo que irme, y tú deberías... esconderte. Prueba a correr con <sprite=9>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Mantener <sprite=8>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "SALTAR TUTORIAL [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "LEVANTARSE <sprite=13>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Toma estas semillas,<br>Agárralas con <sprite=13>" +
                            "<br>Te esperaré fuera.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "¿No sabes caminar?<br>Usa el joystick izquierdo <sprite=17>.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "¡Aquí!<br>Puedes plantar semillas en el" +
                            "<br>área de arriba, pulsando <sprite=15>" +
                            "<br>Luego, riégalas con <sprite=13>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si necesitas rellenar tu agua, tienes<br>un pozo ahí abajo.<br>Mantén <sprite=13> para rellenarla.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "¡Ah! también puedes utilizar tu farol" +
                            "<br>con <sprite=16>, pero úsalo con cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "¿Qué es ese ruido?<br>Tengo que irme, y tú deberías... esconderte. Prueba a correr con <sprite=14>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Mantener <sprite=13>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }
                // Spanish note sprite. It sits inside the same kind of null check as in case 0, so
                // scenes without the clown item skip both assignments.
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = spanishSprite;
                    clownNoteImageUI.sprite = spanishSprite;
                }
                // textGetUp is split into three lines with <br>, and every control scheme sees the
                // same text.
                textGetUp.text = "¡Hey! ¿Por qué sigues en la cama?" +
                    "<br>Deberías estar trabajando en la granja." +
                    "<br>¡Venga, levántate!";
                textGetUp.font = regularFont;
                textNoTimeToWaste.text = "¡Por fin! No hay tiempo que perder, ¡Pongámonos manos a la obra!";
                textNoTimeToWaste.font = regularFont;
                textUpgradreTools.text = "Si quieres mejorar tus herramientas, o comprar nuevos recursos, puedes hacerlo en el banco de trabajo de tu casa.";
                textUpgradreTools.font = regularFont;
                textYouDied.text = "¡HAS MUERTO!";
                textYouDied.font = regularFont;
                textSurvivedTime.text = "TIEMPO SOBREVIVIDO:";
                textSurvivedTime.font = regularFont;
                textTotalCoins.text = "MONEDAS GANADAS:";
                textTotalCoins.font = regularFont;
                textRetry.text = "REINTENTAR";
                textRetry.font = regularFont;
                textMenu.text = "Menú";
                textMenu.font = regularFont;
                textResume.text = "CONTINUAR";
                textResume.font = regularFont;
                // Spanish layout for the resume label: x 117.912, width 1179.257 and size 278. y
                // and height are carried over from the current rect.
                textResume.rectTransform.anchoredPosition = new Vector2(117.912f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1179.257f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "OPCIONES";
                textOptions.font = regularFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(62.298f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1045.385f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                // In this case the main menu label gets width 594.44 and x -258.02, the only
                // negative x among the three Spanish labels. These values last only until another
                // language case writes its own.
                textMainMenu.text = "SALIR";
                textMainMenu.font = regularFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-258.02f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(594.44f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 278;
                textResolution.text = "RESOLUCIÓN";
                textResolution.font = regularFont;
                textControl.text = "CONTROLES";
                textControl.font = regularFont;
                textFullscreen.text = "PANTALLA COMPLETA";
                textFullscreen.font = regularFont;
                textVolume.text = "VOLUMEN";
                textVolume.font = regularFont;
                textGraphics.text = "GRÁFICOS";
                textGraphics.font = regularFont;
                textLanguage.text = "IDIOMA";
                textLanguage.font = regularFont;
                textClose.text = "CERRAR";
                textClose.font = regularFont;
                // Spanish graphics labels. The dropdown texts here use regularFontNumbers, while
                // the Cyrillic, Chinese and Japanese cases use their menu font there.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Bajo", "Medio", "Alto" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }

                // Same font rule for the control dropdown. The labels appear in index order:
                // keyboard, then the two gamepad schemes, matching the three branches of the inner
                // switch.
                UpdateDropdownOptions(controlDropdown, new List<string> { "Ratón y teclado", "Mando de Xbox", "Mando de PlayStation" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                recyclerText.text = "Recicladora";
                recyclerText.font = regularFont;
                recyclerSell1.text = "Vender";
                recyclerSell1.font = regularFont;
                recyclerSell2.text = "Vender";
                recyclerSell2.font = regularFont;
                recyclerSell3.text = "Vender";
                recyclerSell3.font = regularFont;
                timer.text = "Temporizador";
                timer.font = regularFont;

                // Spanish notes. Each piece ends without a trailing space and each continuation
                // starts with one, the same joining rule as in the other cases.
                monsterNote1.text = "Este monstruo parece ciego, pero puede detectar cualquier criatura cercana con una precisión inquietante." +
                    " Se mueve rápidamente a cuatro patas, emitiendo un fuerte ruido a su paso." +
                    " Tras emboscar a su presa, se oculta rápidamente entre los árboles.";
                monsterNote1.font = regularFontMonsterNote;
                monsterNote2.text = "Hay algo acechando bajo mi cama. Es como una sombra de mí mismo." +
                    " Si permanezco demasiado tiempo dentro de casa, vendrá, caminando lentamente a por mi." +
                    " Puedo sentir cómo drena mi energía cuando está cerca de mí.";
                monsterNote2.font = regularFontMonsterNote;
                monsterNote3.text = "Es un payaso muy siniestro, con una sonrisa espeluznante." +
                    " Desde la oscuridad de la noche, puedo escuchar su escalofriante melodía," +
                    " no sé porqué, pero parece que quiere ofrecerme un globo rojo.";
                monsterNote3.font = regularFontMonsterNote;
                monsterNote4.text = "Me he topado con otro payaso, este está triste." +
                    " Su llanto resuena en la oscuridad, llenando el aire con una triste melodía." +
                    " Creo que ha perdido su globo, tal vez pueda conseguirle otro.";
                monsterNote4.font = regularFontMonsterNote;
                monsterNote5.text = "A simple vista parece un bonito e inocente ciervo," +
                    " pero al acercarme, se transforma en una criatura aterradora." +
                    " Su incansable caminar es una peligrosa amenaza, especialmente durante la noche.";
                monsterNote5.font = regularFontMonsterNote;
                monsterNote6.text = "Me encontré con una amigable rana cerca del agua." +
                    " Parece que no tiene muy buena vista, pero está dispuesta a ayudarme a transportar más agua.";
                monsterNote6.font = regularFontMonsterNote;
                monsterNote7.text = "A este pequeño cuervo, parece gustarle las cosas brillantes." +
                    " Desde que me acompaña," +
                    " no ha dejado de encontrar monedas por la granja.";
                monsterNote7.font = regularFontMonsterNote;
                monsterNote8.text = "¡Qué animal tan curioso se ha colado en la granja!" +
                    " Parece amistoso." +
                    " Desde que comenzó a seguirme," +
                    " me siento lleno de energía";
                monsterNote8.font = regularFontMonsterNote;
                monsterNote9.text = "Este murciélago es muy juguetón. Durante la noche, puede chillar" +
                    " para alertarme de la presencia del ciervo, convirtiéndose en un valioso aliado en la oscuridad.";
                monsterNote9.font = regularFontMonsterNote;
                monsterNoteAlbino.text = "Este ciervo albino está cubierto de musgo y enredaderas." +
                    " No me persigue, parece seguir su propio camino, pero eso no lo hace menos peligroso.";
                monsterNoteAlbino.font = regularFontMonsterNote;
                monsterNoteOctopus.text = "Un pulpo acecha cerca del barco, esperando el momento perfecto para atacar." +
                    " Aun así, parece fácil de esquivar si me muevo con cuidado.";
                monsterNoteOctopus.font = regularFontMonsterNote;
                break;
            // Case 2 uses the same fonts as case 0: russianFont for labels and dropdown texts,
            // russianFontMonsterNote for notes. Only the strings, the note sprite and the layout
            // numbers differ.
            case 2:  // Russian
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [ESC]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=4>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Возьми эти семена, подбери их с помощью <sprite=4>" +
                            "<br>Я буду ждать тебя снаружи";
                        textoOpcion2.font = russianFont;
                        textoOpcion3.text = "Разве ты не знаешь, как ходить? Используй кнопки <sprite=1><sprite=0><sprite=2><sprite=3>";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Вот! Ты можешь посадить семена в зоне сверху, нажав <sprite=4>" +
                            "<br>Затем полей их, нажав <sprite=6>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Если тебе нужно пополнить запасы воды, внизу есть колодец. Удерживай <sprite=4> чтобы пополнить запасы воды.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ты также можешь использовать свой фонарь с <sprite=5>" +
                            "<br>но буть с ним осторожным.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Что это за шум? Мне нужно идти, а тебе следует... спрятаться. Попробуй бежать с помощью <sprite=7>";
                        textoOpcion7.font = russianFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = russianFont;
                        textoOpcion9.text = "Зажми <sprite=4>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = russianFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [START]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=8>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Возьми эти семена, подбери их с помощью <sprite=8>" +
                            "<br>Я буду ждать тебя снаружи";
                        textoOpcion2.font = russianFont;
                        textoOpcion3.text = "Разве ты не знаешь, как ходить?" +
                            "<br>Используй <sprite=12> на джойстике.";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Вот! Ты можешь посадить семена в зоне сверху, нажав <sprite=10>" +
                            "<br>Затем полей их, нажав <sprite=8>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Если тебе нужно пополнить запасы воды, внизу есть колодец. Удерживай <sprite=8> чтобы пополнить запасы воды.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ты также можешь использовать свой фонарь с <sprite=11>" +
                            "<br>но буть с ним осторожным.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Что это за шум? Мне нужно идти, а тебе следует... спрятаться. Попробуй бежать с помощью <sprite=9>";
                        textoOpcion7.font = russianFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = russianFont;
                        textoOpcion9.text = "Зажми <sprite=8>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = russianFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [START]";
                        textoOpcion0.font = russianFont;
                        textoOpcion1.text = "ВСТАВАЙ <sprite=13>";
                        textoOpcion1.font = russianFont;
                        textoOpcion2.text = "Возьми эти семена, подбери их с помощью <sprite=13>" +
                            "<br>Я буду ждать тебя снаружи";
                        textoOpcion2.font = russianFont;
                        textoOpcion3.text = "Разве ты не знаешь, как ходить?" +
                            "<br>Используй <sprite=17> на джойстике.";
                        textoOpcion3.font = russianFont;
                        textoOpcion4.text = "Вот! Ты можешь посадить семена в зоне сверху, нажав <sprite=15>" +
                            "<br>Затем полей их, нажав <sprite=13>";
                        textoOpcion4.font = russianFont;
                        textoOpcion5.text = "Если тебе нужно пополнить запасы воды, внизу есть колодец. Удерживай <sprite=13> чтобы пополнить запасы воды.";
                        textoOpcion5.font = russianFont;
                        textoOpcion6.text = "О, ты также можешь использовать свой фонарь с <sprite=16>" +
                            "<br>но буть с ним осторожным.";
                        textoOpcion6.font = russianFont;
                        textoOpcion7.text = "Что это за шум? Мне нужно идти, а тебе следует... спрятаться. Попробуй бежать с помощью <sprite=14>";
                        textoOpcion7.font = russianFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = russianFont;
                        textoOpcion9.text = "Зажми <sprite=13>";
                        textoOpcion9.font = russianFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = russianFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = russianSprite;
                    clownNoteImageUI.sprite = russianSprite;
                }
                textGetUp.text = "Эй! Почему ты всё ещё в постели? Ты должен работать на ферме. Вставай, ну же!";
                textGetUp.font = russianFont;
                textNoTimeToWaste.text = "Наконец-то, Нельзя терять время, Давай займёмся фермерством!";
                textNoTimeToWaste.font = russianFont;
                textUpgradreTools.text = "Если ты хочешь обновить свои инструменты или купить новые предметы, То ты это можешь сделать на верстаке у себя дома.";
                textUpgradreTools.font = russianFont;
                textYouDied.text = "ТЫ УМЕР!";
                textYouDied.font = russianFont;
                textSurvivedTime.text = "ПЕРЕЖИТО ВРЕМЕНИ:";
                textSurvivedTime.font = russianFont;
                textTotalCoins.text = "ВСЕГО ЗАРАБОТАНО МОНЕТ:";
                textTotalCoins.font = russianFont;
                textRetry.text = "ЗАНОВО";
                textRetry.font = russianFont;
                textMenu.text = "МЕНЮ";
                textMenu.font = russianFont;
                textResume.text = "ПРОДОЛЖИТЬ";
                textResume.font = russianFont;
                // Russian layout: resume and options get size 250, and the main menu label gets
                // 210 below. French, Portuguese and Japanese likewise give the main menu a smaller
                // size, 250, than their other two labels, 278.
                textResume.rectTransform.anchoredPosition = new Vector2(291.7277f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1611.763f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 250;
                textOptions.text = "НАСТРОЙКИ";
                textOptions.font = russianFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(205.134f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1394.307f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 250;
                textMainMenu.text = "ГЛАВНОЕ МЕНЮ";
                textMainMenu.font = russianFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(131.646f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1547.878f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 210;
                textResolution.text = "РАЗРЕШЕНИЕ";
                textResolution.font = russianFont;
                textControl.text = "УПРАВЛЕНИЕ";
                textControl.font = russianFont;
                textFullscreen.text = "ПОЛНЫЙ ЭКРАН";
                textFullscreen.font = russianFont;
                textVolume.text = "ГРОМКОСТЬ";
                textVolume.font = russianFont;
                textGraphics.text = "ГРАФИКА";
                textGraphics.font = russianFont;
                textLanguage.text = "ЯЗЫК";
                textLanguage.font = russianFont;
                textClose.text = "ЗАКРЫТЬ";
                textClose.font = russianFont;
                // Russian graphics labels, with russianFont applied to every text under the
                // dropdown, inactive ones included.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Низкие", "Средние", "Высокие" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = russianFont;
                }
                // The control options here keep brand words in Latin letters inside Cyrillic text,
                // so russianFont renders both scripts in one label.
                UpdateDropdownOptions(controlDropdown, new List<string> { "Клавиатура & Мышь", "Xbox Контроллер", "PlayStation Контроллер" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = russianFont;
                }
                recyclerText.text = "УТИЛИЗАТОР";
                recyclerText.font = russianFont;
                recyclerSell1.text = "ПРОДАТЬ";
                recyclerSell1.font = russianFont;
                recyclerSell2.text = "ПРОДАТЬ";
                recyclerSell2.font = russianFont;
                recyclerSell3.text = "ПРОДАТЬ";
                recyclerSell3.font = russianFont;
                timer.text = "ТАЙМЕР";
                timer.font = russianFont;

                // Some Russian notes are joined from pieces and monsterNote3 is one literal. Both
                // forms produce a single string, so the choice makes no difference to the label.
                monsterNote1.text = "Этот монстр кажется слепым, но он может с пугающей точностью обнаружить любое" +
                    " существо поблизости." +
                    " Оно быстро передвигается на четвереньках, издавая громкие звуки, когда проходит мимо." +
                    " Настигнув добычу в засаде, оно быстро скрывается среди деревьев.";
                monsterNote1.font = russianFontMonsterNote;
                monsterNote2.text = "Под моей кроватью что-то прячеться." +
                    " Это как моя собственная тень. Если я остаюсь внутри слишком долго, оно начинает медленно приближаться ко мнею" +
                    " Я чувствую это, как оно высасывает мою энергию, когда находиться рядом со мной.";
                monsterNote2.font = russianFontMonsterNote;
                monsterNote3.text = "Это очень мрачный клоун с жуткой улыбкой. Из темноты ночи я слышу его жуткую мелодию. Не знаю точно почему, но мне кажется, что он хочет предложить мне свой красный воздушный шарик.";
                monsterNote3.font = russianFontMonsterNote;
                monsterNote4.text = "Мне попался ещё один клоун, но этот - грустный. Его плач эхом отдается в" +
                    " темноте, наполняя воздух печальной мелодией." +
                    " Кажется, он потерял свой шарик, может, я смогу достать ему другой.";
                monsterNote4.font = russianFontMonsterNote;
                monsterNote5.text = "На первый взгляд это милый и невинный олень, но по мере приближения он превращается" +
                    " в ужасающее существо. Его неустанное хождение представляет собой опасную угрозу, особенно ночью.";
                monsterNote5.font = russianFontMonsterNote;
                monsterNote6.text = "У воды я встретил дружелюбную лягушку. Похоже, у неё плохое зрение, но это не мешает ей помогать мне нести воду.";
                monsterNote6.font = russianFontMonsterNote;
                monsterNote7.text = "Этот маленький ворон, похоже, любит блестящие вещи. С тех пор как он живёт у меня," +
                    " он не перестает находить монеты по всей ферме.";
                monsterNote7.font = russianFontMonsterNote;
                monsterNote8.text = "Какое любопытное животное пробралось на ферму!" +
                    " Оно кажется дружелюбным." +
                    " С тех пор как оно стало ходить за мной, я чувствую себя полным энергии.";
                monsterNote8.font = russianFontMonsterNote;
                monsterNote9.text = "Эта летучая мышь очень игрива. Ночью она может своим криком предупредить меня о" +
                    " присутствии оленя, став ценным напарником в темноте.";
                monsterNote9.font = russianFontMonsterNote;
                monsterNoteAlbino.text = "Этот олень-албинос покрыт мхом и лианами. Он не преследует меня, а идёт своим путём, но это не делает его менее опасным.";
                monsterNoteAlbino.font = russianFontMonsterNote;
                monsterNoteOctopus.text = "Осьминог скрываеться рядом с кораблём, выжидая удобного момента для атаки. Но от него легко увернуться, если двигаться осторожно.";
                monsterNoteOctopus.font = russianFontMonsterNote;
                break;
            // Case 3 is French and uses the same font set as case 1, including regularFontNumbers
            // inside the dropdowns.
            case 3:  // French
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        textoOpcion0.text = "SAUTER LE TUTORIEL [ESC]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "SE LEVER <sprite=4>";
                        textoOpcion1.font = regularFont;
                        // Several French strings use the typographic apostrophe ’ and the ellipsis
                        // …, so regularFont must contain these characters as well.
                        textoOpcion2.text = "Prends ces graines avec <sprite=4>" +
                            "<br>Je vais t’attendre dehors.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Tu ne sais donc pas marcher?<br>Déplace-toi avec <sprite=1><sprite=0><sprite=2><sprite=3>";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Ici!<br>Tu peux planter tes graines dans le champ" +
                            " juste au-dessus," +
                            " en appuyant sur <sprite=4>" +
                            "<br>Ensuite, arrose-les en appuyant sur <sprite=6>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si tu as besoin de remplir ton seau,<br>il y a un puit plus bas.<br>Maintiens <sprite=4> pour puiser l’eau.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, tu peux aussi utiliser ta lanterne" +
                            "<br>avec <sprite=5><br>mais utilise la avec modération.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Quel est ce bruit?<br>Je dois y aller, et tu devrais… Te cacher. Essaie de courir avec <sprite=7>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Maintenir <sprite=4>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "SAUTER LE TUTORIEL [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "SE LEVER <sprite=8>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Prends ces graines avec <sprite=8>" +
                            "<br>Je vais t’attendre dehors.";
                        textoOpcion2.font = regularFont;
                        // In both French gamepad branches the movement hint has no glyph tag, so
                        // it shows as plain text for either pad.
                        textoOpcion3.text = "Tu ne sais donc pas marcher?" +
                            "<br>Déplace toi avec le joystick gauche.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Ici!<br>Tu peux planter tes graines dans le champ" +
                            " juste au-dessus, en appuyant sur <sprite=10>" +
                            "<br>Ensuite, arrose-les en appuyant sur <sprite=8>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si tu as besoin de remplir ton seau,<br>il y a un puit plus bas.<br>Maintiens <sprite=8> pour puiser l’eau.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, tu peux aussi utiliser ta lanterne" +
                            "<br>avec <sprite=11><br>mais utilise la avec modération.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Quel est ce bruit?<br>Je dois y aller, et tu devrais… Te cacher. Essaie de courir avec <sprite=9>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Maintenir <sprite=8>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "SAUTER LE TUTORIEL [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "SE LEVER <sprite=13>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Prends ces graines avec <sprite=13>" +
                            "<br>Je vais t’attendre dehors.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Tu ne sais donc pas marcher?" +
                            "<br>Déplace toi avec le joystick gauche";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Ici!<br>Tu peux planter tes graines dans le champ" +
                            " juste au-dessus, en appuyant sur <sprite=15>" +
                            "<br>Ensuite, arrose-les en appuyant sur <sprite=13>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Si tu as besoin de remplir ton seau,<br>il y a un puit plus bas.<br>Maintiens <sprite=13> pour puiser l’eau.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, tu peux aussi utiliser ta lanterne" +
                            "<br>avec <sprite=16><br>mais utilise la avec modération.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Quel est ce bruit?<br>Je dois y aller, et tu devrais… Te cacher. Essaie de courir avec <sprite=14>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Maintenir <sprite=13>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = frenchSprite;
                    // French note sprite, assigned to both references only when clownNoteItem is
                    // present.
                    clownNoteImageUI.sprite = frenchSprite;
                }
                textGetUp.text = "Hey! Pourquoi es-tu encore au lit?" +
                    "<br> Tu devrais être en train de travailler dans la ferme." +
                    "<br> Lève-toi, allez!";
                textGetUp.font = regularFont;
                textNoTimeToWaste.text = "Enfin! Pas de temps à perdre, allons cultiver!";
                textNoTimeToWaste.font = regularFont;
                textUpgradreTools.text = "Si tu veux améliorer tes outils," +
                    " ou acheter de nouvelles ressources," +
                    " tu peux le faire sur le plan de travail dans ta maison.";
                textUpgradreTools.font = regularFont;
                // French end-screen and menu labels are in mixed case, while cases 0, 1 and 2 use
                // all-capital strings. Only the Turkish case converts case in code; every other
                // case shows its literal as written.
                textYouDied.text = "Tu es mort!";
                textYouDied.font = regularFont;
                textSurvivedTime.text = "Temps survécu:";
                textSurvivedTime.font = regularFont;
                textTotalCoins.text = "Total de pièces obtenues:";
                textTotalCoins.font = regularFont;
                textRetry.text = "Recommencer";
                textRetry.font = regularFont;
                textMenu.text = "Menu";
                textMenu.font = regularFont;
                textResume.text = "Reprendre";
                textResume.font = regularFont;
                // French resume layout: x 135.007, width 1221.796 and size 278, with y and height
                // kept.
                textResume.rectTransform.anchoredPosition = new Vector2(135.007f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1221.796f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "Options";
                textOptions.font = regularFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(-0.814f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(890.697f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                textMainMenu.text = "Menu principal";
                textMainMenu.font = regularFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(141.018f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1570.812f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 250;
                textResolution.text = "Résolution";
                textResolution.font = regularFont;
                textControl.text = "Contrôles";
                textControl.font = regularFont;
                textFullscreen.text = "Plein écran";
                textFullscreen.font = regularFont;
                textVolume.text = "Volume";
                textVolume.font = regularFont;
                textGraphics.text = "Graphismes";
                textGraphics.font = regularFont;
                textLanguage.text = "Langue";
                textLanguage.font = regularFont;
                textClose.text = "Fermer";
                textClose.font = regularFont;
                // French graphics labels, again with regularFontNumbers on the dropdown texts.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Basse", "Moyenne", "Haute" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "Clavier et Souris", "Manette Xbox", "Manette Playstation" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                recyclerText.text = "Recycler";
                recyclerText.font = regularFont;
                recyclerSell1.text = "Vendre";
                recyclerSell1.font = regularFont;
                recyclerSell2.text = "Vendre";
                recyclerSell2.font = regularFont;
                recyclerSell3.text = "Vendre";
                recyclerSell3.font = regularFont;
                timer.text = "Minuteur";
                timer.font = regularFont;


                monsterNote1.text = "Ce monstre est aveugle, mais il peut détecter n’importe quelle créature à" +
                    " proximité avec une précision impressionnante." +
                    " Il se déplace rapidement sur ses quatre pattes, faisant un gros bruit lorsqu’il passe." +
                    " Après avoir tendu l’embuscade à sa proie, il retourne rapidement se cacher dans la forêt.";
                monsterNote1.font = regularFontMonsterNote;
                monsterNote2.text = "Il y a quelque chose caché sous mon lit. C’est comme une ombre de moi-même." +
                    " Si je reste à l’intérieur trop longtemps, il viendra, se dirigeant lentement vers moi." +
                    " Je peux le sentir drainer mon énergie quand il est près de moi.";
                monsterNote2.font = regularFontMonsterNote;
                monsterNote3.text = "C’est un clown très sinistre, avec un sourire inquiétant." +
                    " Depuis l’obscurité de la nuit, je peux entendre son étrange mélodie." +
                    " Je ne sais pas pourquoi, mais on dirait qu’il veut m’offrir un ballon rouge.";
                monsterNote3.font = regularFontMonsterNote;
                monsterNote4.text = "J’ai croisé un autre clown, mais celui-ci est triste. Ses pleurs résonnent dans l’obscurité, remplissant l’air d’une triste mélodie. " +
                    "Je crois qu’il a perdu son ballon, je peux peut-être lui en trouver un autre.";
                monsterNote4.font = regularFontMonsterNote;
                monsterNote5.text = "Au premier abord, il ressemble à un cerf mignon et innocent," +
                    " mais dès que je me rapproche, il se transforme en une créature terrifiante." +
                    " Sa marche incessante est une menace dangereuse, surtout la nuit.";
                monsterNote5.font = regularFontMonsterNote;
                monsterNote6.text = "J’ai rencontré une grenouille amicale près de l’eau." +
                    " On dirait qu’elle ne voit pas très bien, mais elle veut m’aider à transporter plus d’eau.";
                monsterNote6.font = regularFontMonsterNote;

                monsterNote7.text = "Ce petit corbeau à l’air d’aimer les choses brillantes." +
                    " Depuis qu’il est avec moi, il n’a pas arrêté de trouver des pièces autour de la ferme.";
                monsterNote7.font = regularFontMonsterNote;
                monsterNote8.text = "Quel animal bizarre s’est faufilé dans la ferme\u00A0!" +
                    " Il a l’air amical." +
                    " Depuis qu’il a commencé à me suivre," +
                    " je me sens plein d’énergie.";
                monsterNote8.font = regularFontMonsterNote;
                monsterNote9.text = "Cette chauve-souris est très joueuse." +
                    " La nuit," +
                    " elle peut crier pour m’alerter de la présence du cerf, ce qui la fait devenir un allié de taille dans l’obscurité.";
                monsterNote9.font = regularFontMonsterNote;
                monsterNoteAlbino.text = "Ce cerf albinos est couvert de mousse et de lierre. Il ne me poursuit pas, il suit son propre chemin, mais ça ne le rend pas moins dangereux.";
                monsterNoteAlbino.font = regularFontMonsterNote;
                monsterNoteOctopus.text = "Une pieuvre rôde près du bateau, attendant le moment parfait pour frapper." +
                    " Malgré cela, elle a l’air facile à éviter si je bouge avec précaution.";
                monsterNoteOctopus.font = regularFontMonsterNote;
                break;
            // Case 4 is Portuguese, with the same Latin font set as cases 1, 3 and 5.
            case 4:  // Portuguese
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        textoOpcion0.text = "Pular tutorial [ESC]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "Levantar <sprite=4>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Fique com essas sementes,<br>pegue-as com <sprite=4>" +
                            "<br>Eu vou esperar por você lá fora.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Você não sabe andar?<br>Use as teclas <sprite=1><sprite=0><sprite=2><sprite=3>";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Aqui!<br>Você pode plantar sementes na área acima, pressionando <sprite=4>" +
                            "<br>Em seguida, regue-as pressionando <sprite=6>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Se você precisar reencher sua água, tem um poço lá embaixo. Segure <sprite=4> para encher sua água.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Ah, você também pode usar seu lampião usando <sprite=5>" +
                            "<br>mas use com cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Que barulho é esse?<br>Eu tenho que ir, e você deveria... se esconder. Tente correr usando <sprite=7>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Segure <sprite=4>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "Pular tutorial [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "Levantar <sprite=8>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Fique com essas sementes,<br>pegue-as com <sprite=8>" +
                            "<br>Eu vou esperar por você lá fora.";
                        textoOpcion2.font = regularFont;
                        // As in French, both Portuguese gamepad movement hints are plain text
                        // without a stick glyph, and the two pad branches use the same string.
                        textoOpcion3.text = "Você não sabe andar?<br>Use o analógico esquerdo.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Aqui!<br> Você pode plantar sementes na área acima, pressionando <sprite=10>" +
                            "<br>Em seguida, regue-as pressionando <sprite=8>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Se você precisar reencher sua água, tem um poço lá embaixo. Segure <sprite=8> para encher sua água.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Ah, você também pode usar seu lampião usando <sprite=11>" +
                            "<br>mas use com cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Que barulho é esse?<br>Eu tenho que ir, e você deveria... se esconder. Tente correr usando <sprite=9>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Segure <sprite=8>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "Pular tutorial [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "Levantar <sprite=13>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Fique com essas sementes,<br>pegue-as com <sprite=13>" +
                            "<br>Eu vou esperar por você lá fora.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Você não sabe andar?<br>Use o analógico esquerdo.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Aqui!<br> Você pode plantar sementes na área acima, pressionando <sprite=15>" +
                            "<br>Em seguida, regue-as pressionando <sprite=13>";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Se você precisar reencher sua água, tem um poço lá embaixo. Segure <sprite=13> para encher sua água.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Ah, você também pode usar seu lampião usando <sprite=16>" +
                            "<br>mas use com cuidado.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Que barulho é esse?<br>Eu tenho que ir, e você deveria... se esconder. Tente correr usando <sprite=14>";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Segure <sprite=13>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = portugueseSprite;
                    clownNoteImageUI.sprite = portugueseSprite;
                }
                textGetUp.text = "Ei! Por que você ainda está na cama? Você deveria estar trabalhando na fazenda. Levante-se, vamos!";
                textGetUp.font = regularFont;
                textNoTimeToWaste.text = "Finalmente, sem tempo a perder, vamos começar a cultivar!";
                textNoTimeToWaste.font = regularFont;
                textUpgradreTools.text = "Se quiser melhorar suas ferramentas ou comprar novos recursos, você pode fazer isso na bancada de trabalho na sua casa.";
                textUpgradreTools.font = regularFont;
                textYouDied.text = "Você morreu!";
                textYouDied.font = regularFont;
                textSurvivedTime.text = "Tempo sobrevivido:";
                textSurvivedTime.font = regularFont;
                textTotalCoins.text = "Total de moedas ganhas:";
                textTotalCoins.font = regularFont;
                textRetry.text = "Tentar novamente";
                textRetry.font = regularFont;
                textMenu.text = "Menu";
                textMenu.font = regularFont;
                textResume.text = "Continuar";
                textResume.font = regularFont;
                textResume.rectTransform.anchoredPosition = new Vector2(123.254f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1192.55f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "Opções";
                textOptions.font = regularFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(-23.331f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(835.426f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                // The Portuguese main menu values match the French ones (x 141.018, width
                // 1570.812, size 250), so switching between these two languages leaves that
                // label's rect the same.
                textMainMenu.text = "Menu principal";
                textMainMenu.font = regularFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(141.018f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1570.812f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 250;
                textResolution.text = "Resolução";
                textResolution.font = regularFont;
                textControl.text = "Controles";
                textControl.font = regularFont;
                textFullscreen.text = "Tela cheia";
                textFullscreen.font = regularFont;
                textVolume.text = "Volume";
                textVolume.font = regularFont;
                textGraphics.text = "Gráficos";
                textGraphics.font = regularFont;
                textLanguage.text = "Idioma";
                textLanguage.font = regularFont;
                textClose.text = "Fechar";
                textClose.font = regularFont;
                // Portuguese graphics labels, with regularFontNumbers on the dropdown texts.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Baixo", "Médio", "Alto" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "Teclado e Mouse", "Controle de Xbox", "Controle de Playstation" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }

                recyclerText.text = "Recicladora";
                recyclerText.font = regularFont;
                recyclerSell1.text = "Vender";
                recyclerSell1.font = regularFont;
                recyclerSell2.text = "Vender";
                recyclerSell2.font = regularFont;
                recyclerSell3.text = "Vender";
                recyclerSell3.font = regularFont;
                timer.text = "Temporizador";
                timer.font = regularFont;

                // Portuguese notes. Like every language case, this one writes the text and font of
                // all eleven note labels: nine numbered, albino and octopus.
                monsterNote1.text = "Esse monstro aparenta ser cego, mas ele consegue detectar qualquer criatura" +
                    " próxima com uma precisão perturbadora. Ele se move rapidamente sobre as quatro patas, fazendo um barulho alto" +
                    " quando passa. Depois de emboscar sua presa, ele rapidamente se esconde na floresta.";
                monsterNote1.font = regularFontMonsterNote;
                monsterNote2.text = "Há algo à espreita debaixo da minha cama. É como uma sombra de mim mesmo. Se eu ficar" +
                    " dentro de casa por muito tempo, ela virá, lentamente caminhando em minha direção. Eu posso sentir minha energia sendo drenada quando se aproxima de mim.";
                monsterNote2.font = regularFontMonsterNote;
                monsterNote3.text = "É um palhaço bem sinistro, com um sorriso assustador. Pela escuridão da noite," +
                    " eu consigo ouvir sua estranha melodia. Eu não sei porque, mas me parece que ele quer me oferecer um balão vermelho.";
                monsterNote3.font = regularFontMonsterNote;
                monsterNote4.text = "Eu me deparei com outro palhaço, mas esse é triste. Seu choro ecoa em meio" +
                    " à escuridão, enchendo o ar com uma melodia deprimente. Eu acho que ele perdeu seu balão, talvez eu poderia dar outro a ele.";
                monsterNote4.font = regularFontMonsterNote;
                monsterNote5.text = "À primeira vista parece um fofo e inocente cervo, mas à medida que eu chego mais perto, " +
                    "se transforma em uma terrível criatura. Sua incansável caminhada é uma ameaça perigosa, especialmente à noite.";
                monsterNote5.font = regularFontMonsterNote;
                monsterNote6.text = "Eu conheci um amigável sapinho próximo do rio. Parece que sua visão não é muito boa, mas está disposto a me ajudar a carregar mais água.";
                monsterNote6.font = regularFontMonsterNote;
                monsterNote7.text = "Esse pequeno corvo parece gostar de coisas brilhantes. Desde que esteve comigo," +
                    " ele não parou de encontrar moedas ao redor da fazenda.";
                monsterNote7.font = regularFontMonsterNote;
                monsterNote8.text = "Que animal curioso entrou sorrateiramente na fazenda! Ele parece" +
                    " amigável. Desde que ele começou a me seguir, estou me sentindo cheio de energia.";
                monsterNote8.font = regularFontMonsterNote;
                monsterNote9.text = "Esse morcego é muito brincalhão. À noite, ele pode gritar para me alertar sobre a presença do cervo, tornando-se um valioso aliado na escuridão.";
                monsterNote9.font = regularFontMonsterNote;
                monsterNoteAlbino.text = "Esse cervo albino está coberto de musgo e vinhas. Ele não me persegue," +
                    " parecendo seguir seu próprio caminho, mas isso não faz ele menos perigoso.";
                monsterNoteAlbino.font = regularFontMonsterNote;
                monsterNoteOctopus.text = "Um polvo se esconde perto do navio, esperando o momento perfeito para atacar." +
                    " Mesmo assim, parece fácil escapar se eu me mover com cuidado.";
                monsterNoteOctopus.font = regularFontMonsterNote;
                break;
            // Case 5 is German and uses the Latin fonts of cases 1, 3 and 4.
            case 5:  // German
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [ESC]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "AUFSTEHEN <sprite=4>";
                        textoOpcion1.font = regularFont;
                        // The German prompts place the glyph in the middle of the sentence. The
                        // <sprite> tag renders inline wherever it stands, so it can move anywhere
                        // in a string to suit the grammar.
                        textoOpcion2.text = "Nehm diese Samen, heb sie mit <sprite=4> auf.<br>Ich warte draußen auf dich.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Du weißt nicht, wie du läufst?<br>Benutze die <sprite=1><sprite=0><sprite=2><sprite=3> Tasten.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Hier! In dem Bereich kannst du deine Samen platzieren indem du <sprite=4> drückst.<br>Du kannst sie dann bewässern indem du die <sprite=6> drückst.";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Wenn du Wasser auffüllen musst, hast du dort einen Brunnen. Halte <sprite=4> um Wasser aufzufüllen.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, du kannst auch deine Laterne mit <sprite=5> benutzen, aber nutze sie sparsam.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Was ist das für ein Geräusch? Ich sollte gehen und du solltest dich… verstecken. Versuche zu sprinten, indem du <sprite=7> drückst.";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Halte <sprite=4>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "AUFSTEHEN <sprite=8>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Nehm diese Samen, heb sie mit <sprite=8> auf.<br>Ich warte draußen auf dich.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Du weißt nicht, wie du läufst?<br>Benutze den <sprite=12> joystick.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Hier! In dem Bereich kannst du deine Samen platzieren indem du <sprite=10> drückst.<br>Du kannst sie dann bewässern indem du die <sprite=8> drückst.";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Wenn du Wasser auffüllen musst, hast du dort einen Brunnen. Halte <sprite=8> um Wasser aufzufüllen.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, du kannst auch deine Laterne mit <sprite=11> benutzen, aber nutze sie sparsam.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Was ist das für ein Geräusch? Ich sollte gehen und du solltest dich… verstecken. Versuche zu sprinten, indem du <sprite=9> drückst.";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Halte <sprite=8>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [START]";
                        textoOpcion0.font = regularFont;
                        textoOpcion1.text = "AUFSTEHEN <sprite=13>";
                        textoOpcion1.font = regularFont;
                        textoOpcion2.text = "Nehm diese Samen, heb sie mit <sprite=13> auf.<br>Ich warte draußen auf dich.";
                        textoOpcion2.font = regularFont;
                        textoOpcion3.text = "Du weißt nicht, wie du läufst?<br>Benutze den <sprite=17> joystick.";
                        textoOpcion3.font = regularFont;
                        textoOpcion4.text = "Hier! In dem Bereich kannst du deine Samen platzieren indem du <sprite=15> drückst.<br>Du kannst sie dann bewässern indem du die <sprite=13> drückst.";
                        textoOpcion4.font = regularFont;
                        textoOpcion5.text = "Wenn du Wasser auffüllen musst, hast du dort einen Brunnen. Halte <sprite=13> um Wasser aufzufüllen.";
                        textoOpcion5.font = regularFont;
                        textoOpcion6.text = "Oh, du kannst auch deine Laterne mit <sprite=16> benutzen, aber nutze sie sparsam.";
                        textoOpcion6.font = regularFont;
                        textoOpcion7.text = "Was ist das für ein Geräusch? Ich sollte gehen und du solltest dich… verstecken. Versuche zu sprinten, indem du <sprite=14> drückst.";
                        textoOpcion7.font = regularFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;
                        textoOpcion9.text = "Halte <sprite=13>";
                        textoOpcion9.font = regularFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = germanSprite;
                    clownNoteImageUI.sprite = germanSprite;
                }
                textGetUp.text = "Hey! Warum bist du noch im Bett? Du solltest auf der Farm arbeiten.<br>Los aufstehen!";
                textGetUp.font = regularFont;
                textNoTimeToWaste.text = "Endlich, keine Zeit zu verlieren, lass uns farmen gehen!";
                textNoTimeToWaste.font = regularFont;
                textUpgradreTools.text = "Wenn du deine Werkzeuge verbessern oder neue Gegenstände kaufen möchtest, kannst du das auf der Werkbank Zuhause machen.";
                textUpgradreTools.font = regularFont;
                textYouDied.text = "Du bist gestorben!";
                textYouDied.font = regularFont;
                textSurvivedTime.text = "Überlebte Zeit:";
                textSurvivedTime.font = regularFont;
                textTotalCoins.text = "Münzen insgesamt gesammelt:";
                textTotalCoins.font = regularFont;
                textRetry.text = "Neustart";
                textRetry.font = regularFont;
                textMenu.text = "Menü";
                textMenu.font = regularFont;
                textResume.text = "Fortsetzen";
                textResume.font = regularFont;
                // German resume layout: x 169.198, width 1306.873 and size 278.
                textResume.rectTransform.anchoredPosition = new Vector2(169.198f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1306.873f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "Optionen";
                textOptions.font = regularFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(54.788f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1027.017f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                textMainMenu.text = "Hauptmenü";
                textMainMenu.font = regularFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(23.278f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1282.7f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 278;
                textResolution.text = "Auflösung";
                textResolution.font = regularFont;
                textControl.text = "Tastenbelegung";
                textControl.font = regularFont;
                textFullscreen.text = "Vollbild";
                textFullscreen.font = regularFont;
                textVolume.text = "Lautstärke";
                textVolume.font = regularFont;
                textGraphics.text = "Grafik";
                textGraphics.font = regularFont;
                textLanguage.text = "Sprache";
                textLanguage.font = regularFont;
                textClose.text = "Schließen";
                textClose.font = regularFont;
                // German graphics labels, with regularFontNumbers on the dropdown texts.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Niedrig", "Mittel", "Hoch" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "Maus & Tastatur", "Xbox Controller", "PlayStation Controller" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                recyclerText.text = "Recyceln";
                recyclerText.font = regularFont;
                recyclerSell1.text = "Verkaufen";
                recyclerSell1.font = regularFont;
                recyclerSell2.text = "Verkaufen";
                recyclerSell2.font = regularFont;
                recyclerSell3.text = "Verkaufen";
                recyclerSell3.font = regularFont;
                timer.text = "Timer";
                timer.font = regularFont;

                // The German notes are single long literals, not joined pieces, so they need no
                // leading-space rule.
                monsterNote1.text = "Dieses Monster scheint Blind zu sein, dennoch kann es nahe Kreaturen mit einer erschreckenden Genauigkeit aufspüren. Es bewegt sich schnell auf allen Vieren und gibt ein lautes Geräusch von sich ab beim Vorbeilaufen. Nachdem er seine Beute überfallen hat, versteckt er sich schnell zwischen den Bäumen.";
                monsterNote1.font = regularFontMonsterNote;
                monsterNote2.text = "Da lauert etwas unter meinem Bett. Es ist wie ein Schatten von mir selbst. Wenn ich zu lange drinnen bleibe, kommt es und geht langsam auf mich zu. Ich kann spüren, wie es mir die Energie entzieht, wenn es in meiner Nähe ist.";
                monsterNote2.font = regularFontMonsterNote;
                monsterNote3.text = "Es ist ein sehr unheimlicher Clown, mit einem wirklich gruseligen Lächeln. Aus der Dunkelheit der Nacht kann ich seine unheimliche Melodie hören. Ich weiß nicht, warum, aber es scheint, als wolle er mir einen roten Luftballon anbieten.";
                monsterNote3.font = regularFontMonsterNote;
                monsterNote4.text = "Ich bin auf einen anderen Clown gestoßen, aber dieser ist traurig. Sein Weinen hallt in der Dunkelheit wieder und erfüllt die Luft mit einer traurigen Melodie. Ich glaube, er hat seinen Ballon verloren, vielleicht kann ich ihm einen neuen besorgen.";
                monsterNote4.font = regularFontMonsterNote;
                monsterNote5.text = "Auf den ersten Blick sieht es wie ein niedliches und unschuldiges Reh aus, aber als ich näher komme, verwandelt es sich in eine furchterregende Kreatur. Sein unerbittlicher Gang ist eine gefährliche Bedrohung, besonders nachts.";
                monsterNote5.font = regularFontMonsterNote;
                monsterNote6.text = "Ich habe einen freundlichen Frosch in der Nähe vom Wasser gefunden. Es sieht so aus, als wäre seine Sicht nicht so gut, aber er hilft mir dabei, mehr Wasser tragen zu können.";
                monsterNote6.font = regularFontMonsterNote;
                monsterNote7.text = "Diese Krähe scheint glänzende Gegenstände zu mögen. Seit sie bei mir ist, hat sie nicht aufgehört, Münzen auf der Farm zu finden.";
                monsterNote7.font = regularFontMonsterNote;
                monsterNote8.text = "Was für ein neugieriges Tier hat sich hier auf die Farm geschlichen! Es sieht freundlich aus. Seitdem es mir folgt, fühle ich mich voller Energie.";
                monsterNote8.font = regularFontMonsterNote;
                monsterNote9.text = "Diese Fledermaus ist sehr verspielt. Während der Nacht kann er mich durch sein Kreischen auf die Anwesenheit des Rehs aufmerksam machen und wird so zu einem wertvollen Verbündeten in der Dunkelheit.";
                monsterNote9.font = regularFontMonsterNote;
                monsterNoteAlbino.text = "Dieses albino Reh ist voll mit Moos und Ranken. Es verfolgt mich nicht, es sieht so aus, als würde es seinen eigenen Weg laufen, dennoch macht das ihn nicht weniger gefährlich.";
                monsterNoteAlbino.font = regularFontMonsterNote;
                monsterNoteOctopus.text = "Ein Oktopus lauert in der Nähe vom Schiff und wartet auf den perfekten Moment zuzuschlagen. Trotzdem scheint es leicht zu sein, ihm auszuweichen, wenn ich mich vorsichtig bewege.";
                monsterNoteOctopus.font = regularFontMonsterNote;
                break;
            // Case 6 is Turkish. It uses turkishFont for labels and prompts and
            // turkishFontMonsterNote for notes, but regularFontNumbers inside both dropdowns. Most
            // shared labels are turned to capitals in code with the tr-TR culture. The tutorial
            // prompts are already written in capitals.
            case 6:  // Turkish
                switch (selectedControl)
                {
                    case 0: // KeyBoard

                        // The skip prompt puts its bracket hint on a second line with <br>. Only
                        // the Turkish case does this for textoOpcion0.
                        textoOpcion0.text = "EĞİTİMİ ATLA<br>[ESC]";
                        textoOpcion0.font = turkishFont;
                        textoOpcion1.text = "UYAN <sprite=4>";
                        textoOpcion1.font = turkishFont;
                        // The tutorial prompts are capitals in the literal itself, dotted İ
                        // included, so they do not go through ToUpper.
                        textoOpcion2.text = "BU TOHUMLARI AL, ONLARI <sprite=4> TUŞUYLA AL. SENİ DIŞARIDA BEKLEYECEĞİM.";
                        textoOpcion2.font = turkishFont;
                        textoOpcion3.text = "YÜRÜMEYİ BİLMİYOR MUSUN? <sprite=1><sprite=0><sprite=2><sprite=3> TUŞLARINI KULLAN.";
                        textoOpcion3.font = turkishFont;
                        textoOpcion4.text = "GEL! TOHUMLARI BURADAKİ BÖLGEYE EKEBİLİRSİN, <sprite=4> BASARAK. SONRA, <sprite=6> İLE EKİNLERİNİ SULAYABİLİRSİN.";
                        textoOpcion4.font = turkishFont;
                        textoOpcion5.text = "SUYUNU YENİDEN DOLDURMAK İSTERSEN, BURADA BİR SU KUYUSU VAR. <sprite=4> TUŞUNA BASILI TUTARAK DOLDURABİLİRSİN.";
                        textoOpcion5.font = turkishFont;
                        textoOpcion6.text = "AH, AYRICA LAMBANI <sprite=5> TUŞUNA BASARAK KULLANABİLİRSİN AMA KULLANIRKEN DİKKATLİ OL.";
                        textoOpcion6.font = turkishFont;
                        textoOpcion7.text = "BU SESTE NE? GİTMEM LAZIM VE SENDE... SAKLANMALISIN. <sprite=7> BASARAK KOŞMAYI DENEYİN.";
                        textoOpcion7.font = turkishFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = turkishFont;
                        textoOpcion9.text = "<sprite=4> BASILI TUT";
                        textoOpcion9.font = turkishFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = turkishFont;
                        break;
                    case 1: // Gamepad Xbox

                        textoOpcion0.text = "EĞİTİMİ ATLA<br>[START]";
                        textoOpcion0.font = turkishFont;
                        textoOpcion1.text = "UYAN <sprite=8>";
                        textoOpcion1.font = turkishFont;
                        textoOpcion2.text = "BU TOHUMLARI AL, ONLARI <sprite=8> TUŞUYLA AL. SENİ DIŞARIDA BEKLEYECEĞİM.";
                        textoOpcion2.font = turkishFont;
                        textoOpcion3.text = "YÜRÜMEYİ BİLMİYOR MUSUN? <sprite=12> JOYSTICK’İNİ KULLAN.";
                        textoOpcion3.font = turkishFont;
                        textoOpcion4.text = "GEL! TOHUMLARI BURADAKİ BÖLGEYE EKEBİLİRSİN, <sprite=10> BASARAK. SONRA, <sprite=8> İLE EKİNLERİNİ SULAYABİLİRSİN.";
                        textoOpcion4.font = turkishFont;
                        textoOpcion5.text = "SUYUNU YENİDEN DOLDURMAK İSTERSEN, BURADA BİR SU KUYUSU VAR. <sprite=8> TUŞUNA BASILI TUTARAK DOLDURABİLİRSİN.";
                        textoOpcion5.font = turkishFont;
                        textoOpcion6.text = "AH, AYRICA LAMBANI <sprite=11> TUŞUNA BASARAK KULLANABİLİRSİN AMA KULLANIRKEN DİKKATLİ OL.";
                        textoOpcion6.font = turkishFont;
                        textoOpcion7.text = "BU SESTE NE? GİTMEM LAZIM VE SENDE... SAKLANMALISIN. <sprite=9> BASARAK KOŞMAYI DENEYİN.";
                        textoOpcion7.font = turkishFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = turkishFont;
                        textoOpcion9.text = "<sprite=8> BASILI TUT";
                        textoOpcion9.font = turkishFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = turkishFont;
                        break;
                    case 2: // Gamepad PlayStation

                        textoOpcion0.text = "EĞİTİMİ ATLA<br>[START]";
                        textoOpcion0.font = turkishFont;
                        textoOpcion1.text = "UYAN <sprite=13>";
                        textoOpcion1.font = turkishFont;
                        textoOpcion2.text = "BU TOHUMLARI AL, ONLARI <sprite=13> TUŞUYLA AL. SENİ DIŞARIDA BEKLEYECEĞİM.";
                        textoOpcion2.font = turkishFont;
                        textoOpcion3.text = "YÜRÜMEYİ BİLMİYOR MUSUN? <sprite=17> JOYSTICK’İNİ KULLAN.";
                        textoOpcion3.font = turkishFont;
                        textoOpcion4.text = "GEL! TOHUMLARI BURADAKİ BÖLGEYE EKEBİLİRSİN, <sprite=15> BASARAK. SONRA, <sprite=13> İLE EKİNLERİNİ SULAYABİLİRSİN.";
                        textoOpcion4.font = turkishFont;
                        textoOpcion5.text = "SUYUNU YENİDEN DOLDURMAK İSTERSEN, BURADA BİR SU KUYUSU VAR. <sprite=13> TUŞUNA BASILI TUTARAK DOLDURABİLİRSİN.";
                        textoOpcion5.font = turkishFont;
                        textoOpcion6.text = "AH, AYRICA LAMBANI <sprite=16> TUŞUNA BASARAK KULLANABİLİRSİN AMA KULLANIRKEN DİKKATLİ OL.";
                        textoOpcion6.font = turkishFont;
                        textoOpcion7.text = "BU SESTE NE? GİTMEM LAZIM VE SENDE... SAKLANMALISIN. <sprite=14> BASARAK KOŞMAYI DENEYİN.";
                        textoOpcion7.font = turkishFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = turkishFont;
                        textoOpcion9.text = "<sprite=13> BASILI TUT";
                        textoOpcion9.font = turkishFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = turkishFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = turkishSprite;
                    clownNoteImageUI.sprite = turkishSprite;
                }
                // ToUpper with the tr-TR culture follows Turkish casing: i becomes İ and ı becomes
                // I. So "hâlâ" becomes "HÂLÂ" and "Çiftlikte" becomes "ÇİFTLİKTE", where an
                // invariant ToUpper would give "ÇIFTLIKTE" without the dot. Each call builds its
                // own CultureInfo.
                textGetUp.text = "Hey! Niye hâlâ yataktasın? Çiftlikte çalışıyor olmalıydın. Kalk, hadi iş başına!".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textGetUp.font = turkishFont;
                textNoTimeToWaste.text = "Oh be, kaybedecek zamanımız yok, haydi iş başına!".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textNoTimeToWaste.font = turkishFont;
                textUpgradreTools.text = "Eşyalarını geliştirmek, ya da yeni malzemeler almak istiyorsan, Evindeki tezgahında yapabilirsin.".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textUpgradreTools.font = turkishFont;
                // "Öldün!" becomes "ÖLDÜN!". Letters without a Turkish rule become capitals in the
                // usual way.
                textYouDied.text = "Öldün!".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textYouDied.font = turkishFont;
                textSurvivedTime.text = "Hayatta Kaldığın Süre:".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textSurvivedTime.font = turkishFont;
                textTotalCoins.text = "Kazandığın toplam para:".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textTotalCoins.font = turkishFont;
                textRetry.text = "Tekrar Dene".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textRetry.font = turkishFont;
                textMenu.text = "Menü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textMenu.font = turkishFont;
                // "Devam et" becomes "DEVAM ET". The resume layout for this case follows: x
                // 82.135, width 1090.234 and size 278.
                textResume.text = "Devam et".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textResume.font = turkishFont;
                textResume.rectTransform.anchoredPosition = new Vector2(82.135f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1090.234f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "Ayarlar".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textOptions.font = turkishFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(24.76f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(953.378f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                textMainMenu.text = "Ana menü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textMainMenu.font = turkishFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-48.691f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1106.613f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 278;
                textResolution.text = "Çözünürlük".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textResolution.font = turkishFont;
                textControl.text = "Kontroller".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textControl.font = turkishFont;
                textFullscreen.text = "Tam ekran".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textFullscreen.font = turkishFont;
                textVolume.text = "Ses".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textVolume.font = turkishFont;
                textGraphics.text = "Grafikler".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textGraphics.font = turkishFont;
                // Under tr-TR "Dil" becomes "DİL", where the invariant culture would give "DIL".
                textLanguage.text = "Dil".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textLanguage.font = turkishFont;
                textClose.text = "Kapat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                textClose.font = turkishFont;
                // The Turkish dropdown options are not passed through ToUpper and stay in mixed
                // case. Their texts get regularFontNumbers, not turkishFont, so that font has to
                // contain ü and ş.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "Düşük", "Orta", "Yüksek" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "Klavye & Fare", "Xbox Kontrolcüsü", "PlayStation Kontrolcüsü" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = regularFontNumbers;
                }
                recyclerText.text = "Dönüştürücü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                recyclerText.font = turkishFont;
                recyclerSell1.text = "Sat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                recyclerSell1.font = turkishFont;
                recyclerSell2.text = "Sat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                recyclerSell2.font = turkishFont;
                recyclerSell3.text = "Sat".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                recyclerSell3.font = turkishFont;
                timer.text = "Geçen süre".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                timer.font = turkishFont;

                // Monster notes in this case stay in mixed case; only the shared labels above are
                // turned to capitals in code.
                monsterNote1.text = "Bu canavar kör gibi duruyor, ancak korkutucu bir şekilde etrafındaki canlıları" +
                    " algılayabilir. Dört ayak üzerinde hızlıca hareket eder, geçerken yüksek bir ses çıkarır. Avını pusuya düşürdükten sonra, hızla ağaçlar arasında saklanır.";
                monsterNote1.font = turkishFontMonsterNote;
                monsterNote2.text = "Yatağımın altında bir şey var. Benim gölgem gibi. Eğer uzun süre evin içinde kalırsam, " +
                    "o yavaşça, bana doğru gelecek. Bana yakın olduğunda enerjimi emdiğini hissedebiliyorum.";
                monsterNote2.font = turkishFontMonsterNote;
                monsterNote3.text = "Bu çok kötü kalpli bir palyaço, korkunç bir gülümsemesi var. Gecenin karanlığından, Onun ürpertici melodisini duyabiliyorum. Neden bilmiyorum," +
                    " ama bana kırmızı bir balon vermek istiyor.";
                monsterNote3.font = turkishFontMonsterNote;
                monsterNote4.text = "Başka bir palyaçoya rastladım, ama bu üzgün gözüküyordu. Onun ağlaması" +
                    " karanlıkta yankılanıyor, ortamı üzücü bir melodi kaplamıştı. Sanırım" +
                    " balonunu kaybetmiş, belki ona başka bir tane verebilirim.";
                monsterNote4.font = turkishFontMonsterNote;
                monsterNote5.text = "İlk bakışta, tatlı masum bir geyik gibi gözüküyor, ama yanına" +
                    " yaklaştığımda, korkunç bir yaratığa dönüşüyor. Onun" +
                    " amansız yürüyüşü tehlikeli bir tehdit, özellikle geceleri.";
                monsterNote5.font = turkishFontMonsterNote;
                monsterNote6.text = "Suyun yanında sevimli bir kurbağa ile tanıştım. Etrafı pek iyi göremiyor gibi, ama daha fazla su taşımamı sağlıyor.";
                monsterNote6.font = turkishFontMonsterNote;
                monsterNote7.text = "Bu küçük karga parlak şeyleri seviyor gibi. Benle olduğundan beri, çiftliğin etrafında" +
                    " para bulmayı bırakmadı.";
                monsterNote7.font = turkishFontMonsterNote;
                monsterNote8.text = "Ne meraklı bir hayvan çiftliğe gizlice girmiş! Arkadaş canlısı gibi. Beni takip etmeye" +
                    " başladığından beri, kendimi çok enerjik hissediyorum.";

                monsterNote8.font = turkishFontMonsterNote;
                monsterNote9.text = "Bu yarasa çok hareketli. Geceleri, geyiğin varlığını bana çığlık atarak bildiriyor," +
                    " karanlıkta değerli bir dost oluyor.";
                monsterNote9.font = turkishFontMonsterNote;
                monsterNoteAlbino.text = "Bu albino geyik yosun ve sarmaşıkla kaplanmış. Beni kovalamıyor," +
                    " kendi yoluna bakıyor, ama bu zararsız olduğu anlamına da gelmiyor.";
                monsterNoteAlbino.font = turkishFontMonsterNote;
                monsterNoteOctopus.text = "Bir ahtapot geminin yakınlarında gizleniyor, saldırmak için en zayıf anımızı bekliyor." +
                    " Yine de, dikkatli hareket edersem ondan kaçmak kolay gibi.";
                    monsterNoteOctopus.font = turkishFontMonsterNote;
                break;
            // Case 7 is Chinese. It uses chineseFont for labels, prompts and every text under both
            // dropdowns, and chineseFontMonsterNote for notes. The literals keep spaces around
            // each <sprite> tag, so the glyph stands apart from the characters beside it.
            case 7: // Chinese
                switch (selectedControl)
                {
                    case 0: // KeyBoard
                        // The bracket hints [ESC] and [START] stay in Latin letters, so
                        // chineseFont must also render those characters.
                        textoOpcion0.text = "跳过教程 [ESC]";
                        textoOpcion0.font = chineseFont;
                        textoOpcion1.text = "起床 <sprite=4>";
                        textoOpcion1.font = chineseFont;
                        textoOpcion2.text = "拿起这些种子，用 <sprite=4> 键捡起来。我在外面等你这个懒猪！";
                        textoOpcion2.font = chineseFont;
                        textoOpcion3.text = "你不知道怎么走路吗？用 <sprite=1><sprite=0><sprite=2><sprite=3> 键移动。";
                        textoOpcion3.font = chineseFont;
                        textoOpcion4.text = "我在这呢！你可以按 <sprite=4> 键在这片地播种。然后，按 <sprite=6> 浇水！";
                        textoOpcion4.font = chineseFont;
                        textoOpcion5.text = "如果你没水了，可以去下面的井里装水！按住 <sprite=4> 键就可以了。";
                        textoOpcion5.font = chineseFont;
                        textoOpcion6.text = "噢！如果你是个胆小鬼怕黑，你还可以使用 <sprite=5> 键打开你的油灯，但是用起来要谨慎。";
                        textoOpcion6.font = chineseFont;
                        textoOpcion7.text = "那里是什么噪音？我必须要跑路咯！你应该…藏起来！按住 <sprite=7> 键疾跑！";
                        textoOpcion7.font = chineseFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = chineseFont;
                        textoOpcion9.text = "按住 <sprite=4> 键";
                        textoOpcion9.font = chineseFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = chineseFont;
                        break;
                    case 1: // Gamepad Xbox
                        textoOpcion0.text = "跳过教程 [START]";
                        textoOpcion0.font = chineseFont;
                        textoOpcion1.text = "起床 <sprite=8>";
                        textoOpcion1.font = chineseFont;
                        textoOpcion2.text = "拿起这些种子，用 <sprite=8> 键捡起来。我在外面等你这个懒猪！";
                        textoOpcion2.font = chineseFont;
                        textoOpcion3.text = "你不知道怎么走路吗？使用 <sprite=12> 控制杆操控。";
                        textoOpcion3.font = chineseFont;
                        textoOpcion4.text = "我在这呢！你可以按 <sprite=10> 键在这片地播种。然后，按 <sprite=8> 浇水！";
                        textoOpcion4.font = chineseFont;
                        textoOpcion5.text = "如果你没水了，可以去下面的井里装水！按住 <sprite=8> 键就可以了。";
                        textoOpcion5.font = chineseFont;
                        textoOpcion6.text = "噢！如果你是个胆小鬼怕黑，你还可以使用 <sprite=11> 键打开你的油灯，但是用起来要谨慎。";
                        textoOpcion6.font = chineseFont;
                        textoOpcion7.text = "那里是什么噪音？我必须要跑路咯！你应该…藏起来！按住 <sprite=9> 键疾跑！";
                        textoOpcion7.font = chineseFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = chineseFont;
                        textoOpcion9.text = "按住 <sprite=8> 按钮";
                        textoOpcion9.font = chineseFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = chineseFont;
                        break;
                    case 2: // Gamepad PlayStation
                        textoOpcion0.text = "跳过教程 [START]";
                        textoOpcion0.font = chineseFont;
                        textoOpcion1.text = "起床 <sprite=13>";
                        textoOpcion1.font = chineseFont;
                        textoOpcion2.text = "拿起这些种子，用 <sprite=13> 键捡起来。我在外面等你这个懒猪！";
                        textoOpcion2.font = chineseFont;
                        textoOpcion3.text = "你不知道怎么走路吗？使用 <sprite=17> 控制杆操控。";
                        textoOpcion3.font = chineseFont;
                        textoOpcion4.text = "我在这呢！你可以按 <sprite=15> 键在这片地播种。然后，按 <sprite=13> 浇水！";
                        textoOpcion4.font = chineseFont;
                        textoOpcion5.text = "如果你没水了，可以去下面的井里装水！按住 <sprite=13> 键就可以了。";
                        textoOpcion5.font = chineseFont;
                        textoOpcion6.text = "噢！如果你是个胆小鬼怕黑，你还可以使用 <sprite=16> 键打开你的油灯，但是用起来要谨慎。";
                        textoOpcion6.font = chineseFont;
                        textoOpcion7.text = "那里是什么噪音？我必须要跑路咯！你应该…藏起来！按住 <sprite=14> 键疾跑！";
                        textoOpcion7.font = chineseFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = chineseFont;
                        textoOpcion9.text = "按住 <sprite=13> 按钮";
                        textoOpcion9.font = chineseFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = chineseFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = chineseSprite;
                    clownNoteImageUI.sprite = chineseSprite;
                }
                // The Chinese shared labels use full-width punctuation such as ！ and ：, exactly as
                // written in the literals.
                textGetUp.text = "嘿！你为什么还在赖床！你应该起来去农田干活啦！起床吧！快点的！";
                textGetUp.font = chineseFont;
                textNoTimeToWaste.text = "你终于起床了！没时间浪费了，让我们去种地吧！";
                textNoTimeToWaste.font = chineseFont;
                textUpgradreTools.text = "如果你想要升级你的工具，或者买新的东西，你可以在你的小屋上的工作台里操作！";
                textUpgradreTools.font = chineseFont;
                textYouDied.text = "菜！";
                textYouDied.font = chineseFont;
                textSurvivedTime.text = "存活时间：";
                textSurvivedTime.font = chineseFont;
                textTotalCoins.text = "总计硬币获得：";
                textTotalCoins.font = chineseFont;
                textRetry.text = "再来";
                textRetry.font = chineseFont;
                textMenu.text = "菜单";
                textMenu.font = chineseFont;
                textResume.text = "继续";
                textResume.font = chineseFont;
                // Chinese layout: all three relaid labels get a negative x (-139.769, -150.484 and
                // -162.283), with widths 538.07, 523.63 and 828.665, all at size 278.
                textResume.rectTransform.anchoredPosition = new Vector2(-139.769f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(538.07f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "选项";
                textOptions.font = chineseFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(-150.484f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(523.63f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                textMainMenu.text = "主菜单";
                textMainMenu.font = chineseFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-162.283f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(828.665f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 278;
                textResolution.text = "分辨率";
                textResolution.font = chineseFont;
                textControl.text = "控制";
                textControl.font = chineseFont;
                textFullscreen.text = "全屏";
                textFullscreen.font = chineseFont;
                textVolume.text = "音量";
                textVolume.font = chineseFont;
                textGraphics.text = "画面";
                textGraphics.font = chineseFont;
                textLanguage.text = "语言";
                textLanguage.font = chineseFont;
                textClose.text = "关闭";
                textClose.font = chineseFont;
                // Chinese graphics labels. Here the dropdown texts take chineseFont itself.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "低画质", "中画质", "高画质" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = chineseFont;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "键盘 & 鼠标", "Xbox 控制器", "PlayStation 控制器" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = chineseFont;
                }
                recyclerText.text = "回收器";
                recyclerText.font = chineseFont;
                recyclerSell1.text = "出售";
                recyclerSell1.font = chineseFont;
                recyclerSell2.text = "出售";
                recyclerSell2.font = chineseFont;
                recyclerSell3.text = "出售";
                recyclerSell3.font = chineseFont;
                timer.text = "计时器";
                timer.font = chineseFont;
                // The Chinese notes are single literals with no joining.
                monsterNote1.text = "这只怪物看似双目失明，却能以令人毛骨悚然的精确度感知附近的一切生物。它四肢着地，快速移动时会发出刺耳的声响。在伏击猎物后，它会迅速隐匿于树丛之中。";
                monsterNote1.font = chineseFontMonsterNote;
                monsterNote2.text = "床底下潜伏着什么东西。它就像是我的影子。如果我在屋内停留太久，它就会出现，缓缓向我走来。当它靠近时，我能感觉到它在吞噬我的精力。";
                monsterNote2.font = chineseFontMonsterNote;
                monsterNote3.text = "那是一个极度邪恶的小丑，脸上挂着渗人的笑容。从漆黑的夜色中，传来他阴森的旋律。不知为何，他似乎想要递给我一个红气球。";
                monsterNote3.font = chineseFontMonsterNote;
                monsterNote4.text = "我遇到了另一个小丑，但这个小丑很悲伤，他好像得了玉玉症。他的哭声在黑暗中回荡，凄凉的旋律弥漫在空气中。我想他丢失了气球，也许我可以给他找一个新的。";
                monsterNote4.font = chineseFontMonsterNote;
                monsterNote5.text = "乍看之下，这是一只可爱天真的鹿，但当我靠近时，它却变成了一个可怖的怪物。它那永不停歇的脚步是一种危险的威胁，尤其在夜晚时分。";
                monsterNote5.font = chineseFontMonsterNote;
                monsterNote6.text = "我在水边遇到了一只友好的青蛙。它的视力似乎不太好，但却愿意帮我携带更多的水，好兄弟！";
                monsterNote6.font = chineseFontMonsterNote;
                monsterNote7.text = "这只小乌鸦似乎喜欢闪亮的东西。自从它跟着我以来，就一直在农场各处找硬币。";
                monsterNote7.font = chineseFontMonsterNote;
                monsterNote8.text = "多么奇特的动物悄悄溜进了农场！它看起来很友善。自从它开始跟随我后，我就感到精力充沛，能一拳打死一只野猪。";
                monsterNote8.font = chineseFontMonsterNote;
                monsterNote9.text = "这只蝙蝠非常顽皮。在夜晚，它能通过尖叫声提醒我鹿的出现，成为黑暗中的得力帮手。";
                monsterNote9.font = chineseFontMonsterNote;
                monsterNoteAlbino.text = "这只白化鹿浑身覆盖着苔藓和藤蔓。它不会追赶我，似乎只顾走自己的路，但这丝毫不会减轻它的危险性。";
                monsterNoteAlbino.font = chineseFontMonsterNote;
                monsterNoteOctopus.text = "一只章鱼潜伏在船边，等待着完美的攻击时机。不过，只要小心移动，似乎很容易就能躲开它。";
                monsterNoteOctopus.font = chineseFontMonsterNote;
                break;
            // Case 8 is Japanese. It uses japaneseFont for labels, prompts and every dropdown
            // text, and japaneseFontMonsterNote for notes.
            case 8: // Japanese
                switch (selectedControl)
                {
                    case 0: // KeyBoard
                        textoOpcion0.text = "チュートリアルをスキップ [ESC]";
                        textoOpcion0.font = japaneseFont;
                        textoOpcion1.text = "起きる <sprite=4>";
                        textoOpcion1.font = japaneseFont;
                        textoOpcion2.text = "ほらよ、種だ、<sprite=4> で拾える。 オイラは外で待ってんカんな。";
                        textoOpcion2.font = japaneseFont;
                        textoOpcion3.text = "歩き方を知らんのカァ？ <sprite=1><sprite=0><sprite=2><sprite=3> キーを押すんだ。";
                        textoOpcion3.font = japaneseFont;
                        textoOpcion4.text = "そう、そこだ！<br>畑の上で <sprite=4> を押せば種を植えれる。<br>それから <sprite=6> で水やりができる。";
                        textoOpcion4.font = japaneseFont;
                        textoOpcion5.text = "水を補給したカったら下に井戸がある。<sprite=4> を押してる間、補給できる。";
                        textoOpcion5.font = japaneseFont;
                        textoOpcion6.text = "そうだ、<sprite=5> でランタンを灯せるが、慎重に使えよ。";
                        textoOpcion6.font = japaneseFont;
                        textoOpcion7.text = "なんだこの音？ ・・・家に隠れた方がいいぞ。<sprite=7> で走ってみろ。";
                        textoOpcion7.font = japaneseFont;
                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = japaneseFont;
                        textoOpcion9.text = "<sprite=4> を押す";
                        textoOpcion9.font = japaneseFont;
                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = japaneseFont;
                        break;
                    case 1: // Gamepad Xbox
                        // In the two gamepad branches the bracket hint is written in Japanese
                        // script, while the keyboard branch keeps [ESC].
                        textoOpcion0.text = "チュートリアルをスキップ [スタート]";
                        textoOpcion0.font = japaneseFont;
                        textoOpcion1.text = "起きる <sprite=8>";
                        textoOpcion1.font = japaneseFont;
                        textoOpcion2.text = "ほらよ、種だ、<sprite=8> で拾える。 オイラは外で待ってんカんな。";
                        textoOpcion2.font = japaneseFont;
                        textoOpcion3.text = "歩き方を知らんのカァ？ <sprite=12> スティックを倒すんだ。";
                        textoOpcion3.font = japaneseFont;
                        textoOpcion4.text = "そう、そこだ！<br>畑の上で <sprite=10> を押せば種を植えれる。<br>それから <sprite=8> で水やりができる。";
                        textoOpcion4.font = japaneseFont;
                        textoOpcion5.text = "水を補給したカったら下に井戸がある。<sprite=8> を押してる間、補給できる。";
                        textoOpcion5.font = japaneseFont;
                        textoOpcion6.text = "そうだ、<sprite=11> でランタンを灯せるが、慎重に使えよ。";
                        textoOpcion6.font = japaneseFont;
                        textoOpcion7.text = "なんだこの音？ ・・・家に隠れた方がいいぞ。<sprite=9> で走ってみろ。";
                        textoOpcion7.font = japaneseFont;
                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = japaneseFont;
                        textoOpcion9.text = "<sprite=8> を押す";
                        textoOpcion9.font = japaneseFont;
                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = japaneseFont;
                        break;
                    case 2: // Gamepad PlayStation
                        textoOpcion0.text = "チュートリアルをスキップ [スタート]";
                        textoOpcion0.font = japaneseFont;
                        textoOpcion1.text = "起きる <sprite=13>";
                        textoOpcion1.font = japaneseFont;
                        textoOpcion2.text = "ほらよ、種だ、<sprite=13> で拾える。 オイラは外で待ってんカんな。";
                        textoOpcion2.font = japaneseFont;
                        textoOpcion3.text = "歩き方を知らんのカァ？ <sprite=17> スティックを倒すんだ。";
                        textoOpcion3.font = japaneseFont;
                        textoOpcion4.text = "そう、そこだ！<br>畑の上で <sprite=15> を押せば種を植えれる。<br>それから <sprite=13> で水やりができる。";
                        textoOpcion4.font = japaneseFont;
                        textoOpcion5.text = "水を補給したカったら下に井戸がある。<sprite=13> を押してる間、補給できる。";
                        textoOpcion5.font = japaneseFont;
                        textoOpcion6.text = "そうだ、<sprite=16> でランタンを灯せるが、慎重に使えよ。";
                        textoOpcion6.font = japaneseFont;
                        textoOpcion7.text = "なんだこの音？ ・・・家に隠れた方がいいぞ。<sprite=14> で走ってみろ。";
                        textoOpcion7.font = japaneseFont;
                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = japaneseFont;
                        textoOpcion9.text = "<sprite=13> を押す";
                        textoOpcion9.font = japaneseFont;
                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = japaneseFont;
                        break;
                }
                if (clownNoteItem != null)
                {
                    clownNoteItem.sprite = japaneseSprite;
                    clownNoteImageUI.sprite = japaneseSprite;
                }
                textGetUp.text = "オイ！ まだ寝てるのカァ？ 農場で働カァねぇと！ オイ、起きろ！";
                textGetUp.font = japaneseFont;
                textNoTimeToWaste.text = "いいカァ、無駄な時間はない。 農作業を始めるぞ！";
                textNoTimeToWaste.font = japaneseFont;
                textUpgradreTools.text = "道具をアップグレードしたカったり、新しい土地を購入したいのなら、お前んちの作業台でできるぞ。";
                textUpgradreTools.font = japaneseFont;
                textYouDied.text = "やられちゃった！";
                textYouDied.font = japaneseFont;
                textSurvivedTime.text = "生存時間:";
                textSurvivedTime.font = japaneseFont;
                textTotalCoins.text = "コイン獲得数:";
                textTotalCoins.font = japaneseFont;
                textRetry.text = "リトライ";
                textRetry.font = japaneseFont;
                textMenu.text = "メニュー";
                textMenu.font = japaneseFont;
                textResume.text = "再開";
                textResume.font = japaneseFont;
                // Japanese layout: the resume label gets x -162.066 and width 482.589, the
                // narrowest resume width set in this file. Options and main menu both get a
                // positive x.
                textResume.rectTransform.anchoredPosition = new Vector2(-162.066f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(482.589f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;
                textOptions.text = "オプション";
                textOptions.font = japaneseFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(100.78f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1139.646f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;
                textMainMenu.text = "メインメニュー";
                textMainMenu.font = japaneseFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(113.241f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1502.842f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 250;
                textResolution.text = "画面サイズ";
                textResolution.font = japaneseFont;
                textControl.text = "操作方法";
                textControl.font = japaneseFont;
                textFullscreen.text = "フルスクリーン";
                textFullscreen.font = japaneseFont;
                textVolume.text = "音量";
                textVolume.font = japaneseFont;
                textGraphics.text = "グラフィック";
                textGraphics.font = japaneseFont;
                textLanguage.text = "言語";
                textLanguage.font = japaneseFont;
                textClose.text = "閉じる";
                textClose.font = japaneseFont;
                // Single-character quality labels, with japaneseFont on every text under the
                // dropdown.
                UpdateDropdownOptions(dropdownGraphics, new List<string> { "低", "中", "高" });
                foreach (TMP_Text componentText in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = japaneseFont;
                }
                UpdateDropdownOptions(controlDropdown, new List<string> { "キーボード & マウス", "Xbox コントローラー", "PlayStation コントローラー" });
                foreach (TMP_Text componentText in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    componentText.font = japaneseFont;
                }
                recyclerText.text = "リサイクル";
                recyclerText.font = japaneseFont;
                recyclerSell1.text = "売る";
                recyclerSell1.font = japaneseFont;
                recyclerSell2.text = "売る";
                recyclerSell2.font = japaneseFont;
                recyclerSell3.text = "売る";
                recyclerSell3.font = japaneseFont;
                timer.text = "タイマー";
                timer.font = japaneseFont;
                // The note pieces start with a space, so a space appears between sentences in the
                // joined string.
                monsterNote1.text = "この怪物は盲目のように見えるが、近くにいる生き物を不気味なほど正確に探知できる。" +
                    " 四つん這いで素早く移動し、通り過ぎる際に大きな音を発する。" +
                    " 獲物を待ち伏せした後は素早く木々の間に隠れる。";
                monsterNote1.font = japaneseFontMonsterNote;
                monsterNote2.text = "ベッドの下には何かが潜んでいる。 まるで自分の影のようだ。" +
                    " 長い間、家の中にいると”それ”はゆっくりとボクに向かって歩いてくる。" +
                    " 近づくにつれ、ボクの気力が奪われていくのを感じる。";
                monsterNote2.font = japaneseFontMonsterNote;
                monsterNote3.text = "とっても不吉なピエロで、本当に気味の悪い笑みを浮かべている。 夜の暗闇から彼の不気味なメロディーが聞こえてくる。" +
                    " なぜだか分からないが、彼はボクに赤い風船を差し出そうとしている。";
                monsterNote3.font = japaneseFontMonsterNote;
                monsterNote4.text = "別のピエロに出会ったが、こっちは悲しそうな感じだ。" +
                    " 彼の泣き声が暗闇に響き、悲しいメロディーが辺りを満たしている。" +
                    " 風船をなくしてしまったようだ。";
                monsterNote4.font = japaneseFontMonsterNote;
                monsterNote5.text = "一見、無邪気でかわいいシカのように見えるが、近づくと恐ろしい生き物に変身する。 容赦なく歩くその姿は特に夜間では脅威となる。";
                monsterNote5.font = japaneseFontMonsterNote;
                monsterNote6.text = "水辺で人懐っこいカエルに出会った。 視力はあまりよくないようだが、水を多く運ぶのを手伝ってくれる。";
                monsterNote6.font = japaneseFontMonsterNote;
                monsterNote7.text = "この小さなカラスは光るものが好きみたいだ。" +
                    " ボクのところに来て以来、農場のあちこちでコインを見つけるのをやめない。";
                monsterNote7.font = japaneseFontMonsterNote;
                monsterNote8.text = "なんと好奇心旺盛な動物が農場に忍び込んできたことやら！" +
                    " 人懐っこそうだな。" +
                    " ボクの後をついてくるようになってから、元気が湧いてきた。";
                monsterNote8.font = japaneseFontMonsterNote;
                monsterNote9.text = "このコウモリはとても遊び好きだ。 夜になると金切り声をあげてシカの存在を知らせてくれる。";
                monsterNote9.font = japaneseFontMonsterNote;
                monsterNoteAlbino.text = "このアルビノのシカはコケとツルに覆われている。" +
                    " ボクを追いかけることはなく、我が道を行くようだが、だからといって危険であることに変わりはない。";
                monsterNoteAlbino.font = japaneseFontMonsterNote;
                monsterNoteOctopus.text = "タコがボートの近くに潜み、攻撃するための絶好のタイミングを待っている。" +
                    " それでも注意深く動けば簡単にかわすことができそうだ。";
                monsterNoteOctopus.font = japaneseFontMonsterNote;
                // Last case. The switch has no default, so a language index outside 0 to 8 runs no
                // case at all. Every label, the layout values and the clown sprite then keep their
                // previous state.
                break;
        }


        // Vuelve a registrar los listeners
        controlDropdown.onValueChanged.AddListener(OnControlDropdownValueChanged);
        // The two handlers removed at the top are added back only after every dropdown value has
        // been set, so the index changes made in UpdateDropdownOptions never reach them. From here
        // on, a pick by the player again runs the store-then-refresh path.
        languageDropdown.onValueChanged.AddListener(OnLanguageDropdownValueChanged);

    }
    /// <summary>
    /// Replaces a dropdown's option labels while keeping the current index when it still fits. With
    /// three options, a selection of 2 stays 2. A selection of 3 or more, or any value with an
    /// empty list, resets to 0. Assigning value can fire onValueChanged, which is why UpdateTexts
    /// removes the listeners before calling this.
    /// </summary>
    void UpdateDropdownOptions(TMP_Dropdown dropdown, List<string> options)
    {
        // Guarda el valor actual del Dropdown antes de limpiar las opciones
        int previousSelection = dropdown.value;

        // Limpia las opciones existentes
        dropdown.ClearOptions();

        // Agrega las nuevas opciones suministradas
        dropdown.AddOptions(options);

        // Restaura el valor anterior si está dentro del rango de las nuevas opciones
        if (previousSelection < options.Count)
        {
            // The index is restored after ClearOptions and AddOptions, because clearing can move
            // the value. If the setter sees a change it raises onValueChanged, but no handler from
            // this script receives it, because UpdateTexts has detached them. The
            // RefreshShownValue call after this branch rewrites the caption. That matters when the
            // index is unchanged and the setter does nothing, because the caption would otherwise
            // keep the previous language's label.
            dropdown.value = previousSelection;
        }
        else
        {
            // The control handler is detached, so this fallback does not write 0 to PlayerPrefs.
            // After this branch the stored control index and the dropdown's value can differ until
            // the player picks an option again.
            dropdown.value = 0; // Asegúrate de que el valor esté dentro del rango
        }

        // Refresca el valor mostrado en el Dropdown
        dropdown.RefreshShownValue();
    }
}
