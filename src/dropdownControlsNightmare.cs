/*
 * Keeps the game's on-screen wording, fonts and pause-button layout in step with two saved
 * choices: an input-device index and a language index. Both indexes live in PlayerPrefs. The two
 * dropdown handlers write them, and UpdateTexts reads them back. UpdateTexts picks the prompt
 * sprite and skip-key label from the device index, and the strings, font assets, dropdown entries
 * and pause-button geometry from the language index. Start restores both dropdowns from
 * PlayerPrefs and then runs UpdateTexts once. While UpdateTexts rebuilds the option lists, it
 * detaches the two handlers and reattaches them at the end, so those rebuilds cannot re-enter the
 * handlers.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Every field below is assigned in the Inspector, and UpdateTexts writes to them without null
/// checks. If an unassigned field is used by the branch being run, accessing it throws and
/// UpdateTexts ends early. The statements after it do not run, including the listener re-adds at
/// its end, so the dropdowns would stop reacting to changes until something else calls UpdateTexts.
/// </summary>
public class dropdownControlsNightmare : MonoBehaviour
{
    /// <summary>
    /// Device choice, read as an index: 0 shows the ESC skip key with sprite 4, 1 shows START with
    /// sprite 8, and 2 shows START with sprite 13. UpdateTexts replaces its entries on every run
    /// with three translated labels in that same order, so the index meaning never changes with the
    /// language.
    /// </summary>
    public TMP_Dropdown controlDropdown;
    /// <summary>
    /// Language choice, read as an index matching the case labels in UpdateTexts: 0 Ukrainian, 1
    /// Spanish, 2 Russian, 3 French, 4 Portuguese, 5 German, 6 Turkish, 7 Chinese, 8 Japanese. Its
    /// own entries are never rebuilt here, so the list set up on the dropdown must keep this order.
    /// Reordering the entries would apply a different language than the one the player picked.
    /// </summary>
    public TMP_Dropdown languageDropdown;
    /// <summary>
    /// This class only relabels the three graphics entries and keeps their selected index. It never
    /// reads, saves or applies that index, and no handler of this class is attached to this
    /// dropdown.
    /// </summary>
    public TMP_Dropdown dropdownGraphics;
    /// <summary>
    /// These intro texts take their wording and font only from the language index. The device index
    /// never affects them.
    /// </summary>
    public TMP_Text textGetUp;
    public TMP_Text textNoTimeToWaste;
    public TMP_Text textUpgradreTools;
    /// <summary>
    /// Of the textoOpcion fields, numbers 0, 1, 8, 9 and 10 are written inside the nested device
    /// switch and carry a &lt;sprite=N&gt; tag that depends on the device. Numbers 2, 4, 5 and 6
    /// take language-only strings. If the saved device index is outside 0 to 2, the first group
    /// keeps whatever text it last had.
    /// </summary>
    public TMP_Text textoOpcion0;
    public TMP_Text textoOpcion1;
    public TMP_Text textoOpcion2;
    public TMP_Text textoOpcion4;
    public TMP_Text textoOpcion5;
    public TMP_Text textoOpcion6;
    public TMP_Text textoOpcion7;
    public TMP_Text textoOpcion8;
    public TMP_Text textoOpcion9;
    public TMP_Text textoOpcion10;
    /// <summary>
    /// End-of-run captions. Only the captions are written here. No survived time or coin total is
    /// written into them by this class.
    /// </summary>
    public TMP_Text textYouDied;
    public TMP_Text textSurvivedTime;
    public TMP_Text textTotalCoins;
    public TMP_Text textRetry;
    public TMP_Text textMenu;
    /// <summary>
    /// Pause-menu captions. Besides text and font, each language branch also sets their font size
    /// and the x part of their anchored position and size delta. The numbers are fitted per
    /// language: for example, the Resume width runs from 482.589 in Japanese to 1611.763 in
    /// Russian.
    /// </summary>
    public TMP_Text textResume;
    public TMP_Text textOptions;
    public TMP_Text textMainMenu;
    /// <summary>
    /// Settings-panel captions. Each language branch sets only their text and font, with no size or
    /// position change.
    /// </summary>
    public TMP_Text textResolution;
    public TMP_Text textControl;
    public TMP_Text textFullscreen;
    public TMP_Text textVolume;
    public TMP_Text textGraphics;
    public TMP_Text textLanguage;
    public TMP_Text textClose;
    /// <summary>
    /// Long descriptive notes. Each language branch gives them its MonsterNote font asset instead
    /// of the font used for the short labels. The Turkish branch leaves them in mixed case, while
    /// uppercasing most of its other labels.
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
    public TMP_Text monsterNoteAlbino;
    public TMP_Text monsterNoteOctopus;
    /// <summary>
    /// Task labels. Each language branch writes a one-line translated label here in that language's
    /// regular label font.
    /// </summary>
    public TMP_Text challenge1_1;
    public TMP_Text challenge2_1;
    public TMP_Text challenge2_2;
    public TMP_Text challenge2_3;
    public TMP_Text challenge3_1;
    public TMP_Text challenge3_2;
    public TMP_Text challenge4_1;
    public TMP_Text challenge4_2;
    public TMP_Text challenge4_3;
    public TMP_Text challenge4_4;
    public TMP_Text challenge4_5;
    /// <summary>
    /// Status and recycler captions. Within any one language, the three sell captions always
    /// receive the same word.
    /// </summary>
    public TMP_Text canUseBoatText;
    public TMP_Text ridOctopusText;
    public TMP_Text recyclerText;
    public TMP_Text recyclerSell1;
    public TMP_Text recyclerSell2;
    public TMP_Text recyclerSell3;
    /// <summary>
    /// Receives only a translated caption word, such as "Timer" in German. Nothing in this class
    /// writes a running time into it.
    /// </summary>
    public TMP_Text timer;
    // Key to store the selected control in PlayerPrefs
    private const string SelectedControlKey = "SelectedOption";
    /// <summary>
    /// These key strings are what PlayerPrefs stores, and the C# names don't matter. Changing
    /// either string makes existing players lose their saved choice, because HasKey in Start no
    /// longer finds it and UpdateTexts falls back to 0.
    /// </summary>
    private const string SelectedLanguageKey = "selectedLanguage";

    /// <summary>
    /// Latin-script assets, used by Spanish, French, Portuguese and German. regularFont is for
    /// labels and regularFontMonsterNote is for the notes. regularFontNumbers goes on every text
    /// under the graphics and control dropdowns in those four branches and in the Turkish one.
    /// </summary>
    public TMP_FontAsset regularFont;
    public TMP_FontAsset regularFontMonsterNote;
    public TMP_FontAsset regularFontNumbers;

    /// <summary>
    /// Cyrillic assets shared by two branches, Ukrainian (case 0) and Russian (case 2). Both
    /// branches use them for labels, for the notes through the MonsterNote variant, and for the
    /// texts under both dropdowns. A character added to either language's strings must exist in
    /// these assets, or in a fallback of them, to render.
    /// </summary>
    public TMP_FontAsset russianFont;
    public TMP_FontAsset russianFontMonsterNote;

    /// <summary>
    /// Turkish labels and notes use these two assets, but the Turkish branch puts
    /// regularFontNumbers, not turkishFont, on the dropdown texts.
    /// </summary>
    public TMP_FontAsset turkishFont;
    public TMP_FontAsset turkishFontMonsterNote;

    /// <summary>
    /// The Chinese branch uses chineseFont for labels and for every text under both dropdowns, and
    /// chineseFontMonsterNote only for the notes.
    /// </summary>
    public TMP_FontAsset chineseFont;
    public TMP_FontAsset chineseFontMonsterNote;

    /// <summary>
    /// The Japanese branch mirrors the Chinese one: japaneseFont for labels and dropdown texts, and
    /// japaneseFontMonsterNote for the notes.
    /// </summary>
    public TMP_FontAsset japaneseFont;
    public TMP_FontAsset japaneseFontMonsterNote;

    /// <summary>
    /// The handlers are attached before the saved indexes are pushed into the dropdowns. Because of
    /// that order, restoring a value that differs from what the dropdown already shows raises
    /// onValueChanged and runs the handler during Start.
    /// </summary>
    void Start()
    {
        // Listen for changes in the dropdown selection
        controlDropdown.onValueChanged.AddListener(OnControlDropdownValueChanged);
        languageDropdown.onValueChanged.AddListener(OnLanguageDropdownValueChanged);

        // Check if PlayerPrefs has a saved selection
        if (PlayerPrefs.HasKey(SelectedControlKey))
        {
            // Load the saved selection and update the dropdown
            int savedSelection = PlayerPrefs.GetInt(SelectedControlKey);
            // TMP_Dropdown raises onValueChanged from this setter only when the value changes.
            // With a saved 2 on a dropdown showing 0, the control handler runs, saves 2 again and
            // rebuilds the texts. With a saved 0 on a dropdown showing 0, nothing fires. When no
            // key exists, this block is skipped and the dropdown keeps its scene value.
            controlDropdown.value = savedSelection;
        }

        // Check if PlayerPrefs has a saved selection
        if (PlayerPrefs.HasKey(SelectedLanguageKey))
        {
            // Load the saved selection and update the dropdown
            int savedSelection = PlayerPrefs.GetInt(SelectedLanguageKey);
            // Same restore for the language index. A change here runs the language handler, which
            // saves the index again and calls UpdateTexts before the explicit call below.
            languageDropdown.value = savedSelection;
        }


        // This call is still needed after the two assignments above. If no key was saved, or a
        // saved index equalled the dropdown's current value, no callback fired and every text
        // would keep its scene content. When a callback did fire, this repeats the same rewrite
        // with the same indexes.
        UpdateTexts();
    }

    // Method to handle dropdown selection change
    void OnControlDropdownValueChanged(int index)
    {
        // Save the selection to PlayerPrefs
        PlayerPrefs.SetInt(SelectedControlKey, index);
        // Save writes PlayerPrefs to storage right away instead of leaving it to application quit,
        // so the choice persists even if the game does not exit normally.
        PlayerPrefs.Save();

        // This call must stay after SetInt. UpdateTexts reads the device index back from
        // PlayerPrefs, not from index, so calling it first would redraw the prompts for the
        // previous device.
        UpdateTexts();
    }


    /// <summary>
    /// Language counterpart of the control handler. index is the zero-based position of the chosen
    /// entry and is stored with no range check. An index of 9 or more would be saved and would then
    /// match no case in UpdateTexts.
    /// </summary>
    void OnLanguageDropdownValueChanged(int index)
    {
        // Save the selection to PlayerPrefs
        PlayerPrefs.SetInt(SelectedLanguageKey, index);
        PlayerPrefs.Save();

        // This runs while the language dropdown is still invoking this listener. UpdateTexts
        // removes and re-adds both code-added listeners during that call, so afterwards one copy
        // of each is attached, not two.
        UpdateTexts();
    }

    /// <summary>
    /// Rebuilds every localized string, font and button layout from the two
    /// saved indexes. It is idempotent, so calling it repeatedly is harmless.
    /// </summary>
    void UpdateTexts()
    {
        // Both reads fall back to 0 when nothing is saved. A first run therefore shows the case-0
        // language (Ukrainian) with the index-0 prompts (ESC, sprite 4).
        int selectedControlValue = PlayerPrefs.GetInt(SelectedControlKey, 0);
        int selectedLanguageValue = PlayerPrefs.GetInt(SelectedLanguageKey, 0);

        // The detach is needed because UpdateDropdownOptions assigns dropdown.value. An assignment
        // that changes the value would otherwise call the handler, which would save again and
        // start a nested UpdateTexts while this one is half done. RemoveAllListeners drops only
        // listeners added from code, so any set up in the Inspector stay attached.
        controlDropdown.onValueChanged.RemoveAllListeners();
        // The language dropdown's entries are not rebuilt below, but its listener is detached and
        // re-added together with the control one, which keeps the two in the same state.
        languageDropdown.onValueChanged.RemoveAllListeners();


        // The outer switch picks the language. Each case first runs a nested device switch for the
        // five prompt texts, then sets everything else without looking at the device. There is no
        // default case: an index other than 0 to 8 changes no text, font, layout or dropdown
        // entry, and control still reaches the listener re-adds at the end.
        switch (selectedLanguageValue)
        {
            // Ukrainian shares the Cyrillic russianFont and russianFontMonsterNote assets with the
            // Russian case. Only the strings and the pause-button geometry differ between the two
            // branches.
            case 0://Ukrainian
                // The device switch has no default, so a saved device index of 3 or more leaves
                // textoOpcion0, 1, 8, 9 and 10 unchanged. Across its three cases, only the
                // skip-key label and the sprite number change.
                switch (selectedControlValue)
                {
                    // <sprite=4> is a TextMeshPro rich-text tag that draws sprite 4 from the
                    // sprite asset used by that text. The same number appears in all five prompts,
                    // so each device shows one prompt glyph throughout.
                    case 0://Mouse
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [ESC]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=4>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Затисніть <sprite=4>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = russianFont;
                        break;
                    // The controller cases replace ESC with START and sprite 4 with sprite 8. Case
                    // 2 below differs from this one only in using sprite 13.
                    case 1://XboxController
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [START]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=8>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Затисніть <sprite=8>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = russianFont;
                        break;
                    // Every language repeats these three sprite numbers for the same device
                    // indexes, so a device shows the same glyph in every language. Changing a
                    // number in one branch alone would break that match.
                    case 2://PlayStationController
                        textoOpcion0.text = "ПРОПУСТИТИ НАВЧАННЯ [START]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=13>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Затисніть <sprite=13>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = russianFont;
                        break;
                }

                // From here to the end of the case, no value depends on the device index. These
                // lines run the same way for all three devices.
                textGetUp.text = "Швидше прокидайся! Ти повинен це побачити.";
                textGetUp.font = russianFont;

                textNoTimeToWaste.text = "Щось з'явилося серед ферми, і це щось виглядає не дуже добре.";
                textNoTimeToWaste.font = russianFont;

                textoOpcion2.text = "Я гадаю тобі варто дослідити це.";
                textoOpcion2.font = russianFont;

                textoOpcion4.text = "О, нарешті я побачив тебе поблизу! Невже ти думав, що зможеш просто полагодити свій маленький човен і упливти?";
                textoOpcion4.font = russianFont;

                textoOpcion5.text = "Мій маленький вихованець не дозволить тобі піти, поки ти не виконаєш всі завдання, які я тобі приготував.";
                textoOpcion5.font = russianFont;

                textoOpcion6.text = "Я побажаю тобі удачі... вона тобі ще знадобиться А тепер йди і принеси мені кілька блискучих монет.";
                textoOpcion6.font = russianFont;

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
                // These numbers were fitted to this caption at this font size, so changing the
                // word means re-measuring the x position, width and size together. Ukrainian uses
                // 218 for all three pause captions, smaller than the 278 most branches use, with
                // Resume at x -10.3043 and width 960.2159.
                textResume.rectTransform.anchoredPosition = new Vector2(-10.3043f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(960.2159f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 218;

                textOptions.text = "НАЛАШТУВАННЯ";
                textOptions.font = russianFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(-0.814f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1060.698f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 218;

                textMainMenu.text = "ГОЛОВНЕ МЕНЮ";
                textMainMenu.font = russianFont;
                // Main menu is the widest of the three Ukrainian pause captions, at 1315.427. This
                // branch sets it to the same 218 size as the two captions above it.
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-4.2332f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1315.427f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 218;

                textResolution.text = "РОЗДІЛЬНА ЗДАТНІСТЬ";
                textResolution.font = russianFont;

                textControl.text = "КЕРУВАННЯ";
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

                // Entries are passed in index order for low, medium and high quality.
                // UpdateDropdownOptions keeps the selected index, so the quality the player chose
                // stays selected when only the words change.
                List<string> graphicsOptionsRN = new List<string> { "Низькі", "Середні", "Високі" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsRN);

                // Passing true includes inactive children, so texts that are currently hidden also
                // get the font, such as the item template a closed dropdown clones its rows from.
                // Without it, a list opened later could show rows in the previous language's font.
                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = russianFont;
                }

                // Order must match the device indexes used in the switch above: keyboard and
                // mouse, then Xbox, then PlayStation. The control dropdown's restored value is the
                // device index UpdateTexts read from PlayerPrefs.
                List<string> controlOptionsRN = new List<string> { "Клавіатура і миша", "Контролер Xbox", "Контролер PlayStation" };
                UpdateDropdownOptions(controlDropdown, controlOptionsRN);

                // The font goes on every text under the control dropdown, including its caption
                // and option template. Changing the option strings alone would leave glyphs from
                // another language's font.
                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = russianFont;
                }

                // The recycler caption and the three sell captions are set independently of each
                // other, so each button keeps its own text object and font.
                recyclerText.text = "УТИЛІЗАТОР";
                recyclerText.font = russianFont;

                recyclerSell1.text = "ПРОДАТИ";
                recyclerSell1.font = russianFont;

                recyclerSell2.text = "ПРОДАТИ";
                recyclerSell2.font = russianFont;

                recyclerSell3.text = "ПРОДАТИ";
                recyclerSell3.font = russianFont;

                // The timer caption shares the label font. This branch writes only its caption and
                // never a time value.
                timer.text = "ТАЙМЕР";
                timer.font = russianFont;

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Цей монстр здається сліпим, але він може з лякаючою точністю виявити будь-яку істоту поблизу. Воно швидко пересувається рачки, видаючи гучні звуки, коли проходить повз. Зловивши здобич у засідці, воно швидко ховається серед дерев.";
                // Notes take russianFontMonsterNote rather than the label font. This monster-note
                // variant is the only difference in how notes and labels are styled in this
                // branch.
                monsterNote1.font = russianFontMonsterNote;

                monsterNote2.text = "Під моїм ліжком щось ховається. Це як моя власна тінь. Якщо я залишаюся всередині занадто довго, воно починає повільно наближатися до мене. Я відчуваю це, як воно висмоктує мою енергію, коли знаходиться поруч зі мною.";
                monsterNote2.font = russianFontMonsterNote;

                monsterNote3.text = "Це дуже похмурий клоун з моторошною усмішкою. З темряви ночі я чую його моторошну мелодію. Не знаю точно чому, але мені здається, що він хоче запропонувати мені свою червону повітряну кульку.";
                monsterNote3.font = russianFontMonsterNote;

                monsterNote4.text = "Мені попався ще один клоун, але цей - сумний. Його плач луною віддається в темряві, наповнюючи повітря сумною мелодією. Здається, він втратив свою кульку, може, я зможу дістати йому іншу.";
                monsterNote4.font = russianFontMonsterNote;

                monsterNote5.text = "На перший погляд це милий і невинний олень, але по мірі наближення він перетворюється на жахливу істоту. Його невпинне ходіння є небезпечною загрозою, особливо вночі.";
                monsterNote5.font = russianFontMonsterNote;

                monsterNote6.text = "Біля води я зустрів доброзичливу жабу. Схоже, у неї поганий зір, але це не заважає їй допомагати мені нести воду.";
                monsterNote6.font = russianFontMonsterNote;

                monsterNote7.text = "Цей маленький ворон, схоже, любить блискучі речі. Відколи він живе в мене, він не перестає знаходити монети по всій фермі.";
                monsterNote7.font = russianFontMonsterNote;

                monsterNote8.text = "Яка цікава тварина пробралася на ферму! Вона здається доброзичливою. Відколи вона почала ходити за мною, я відчуваю себе повним енергії.";
                monsterNote8.font = russianFontMonsterNote;

                monsterNote9.text = "Цей кажан дуже грайливий. Вночі він може своїм криком попередити мене про присутність оленя, ставши цінним напарником у темряві.";
                monsterNote9.font = russianFontMonsterNote;

                monsterNoteAlbino.text = "Цей олень-албінос покритий мохом і ліанами. Він не переслідує мене, а йде своєю дорогою, але це не робить його менш небезпечним.";
                monsterNoteAlbino.font = russianFontMonsterNote;

                monsterNoteOctopus.text = "Восьминіг ховається поряд з кораблем, вичікуючи зручного моменту для атаки. Але від нього легко ухилитися, якщо рухатися обережно.";
                monsterNoteOctopus.font = russianFontMonsterNote;


                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Злови блукаючі душі";
                // Challenge labels use the regular label font of the branch, here russianFont, not
                // the note variant.
                challenge1_1.font = russianFont;

                challenge2_1.text = "Злови синю рибу";
                challenge2_1.font = russianFont;

                challenge2_2.text = "Злови помаранчеву рибу";
                challenge2_2.font = russianFont;

                challenge2_3.text = "Злови зелену рибу";
                challenge2_3.font = russianFont;

                challenge3_1.text = "Підніми палиці з землі";
                challenge3_1.font = russianFont;

                challenge3_2.text = "Дістань із землі висушене коріння";
                challenge3_2.font = russianFont;

                challenge4_1.text = "Зберіть ягоди з воблою";
                challenge4_1.font = russianFont;

                challenge4_2.text = "Зберіть врожай солодкої капусти";
                challenge4_2.font = russianFont;

                challenge4_3.text = "Зберіть меланхолійні соняшники";
                challenge4_3.font = russianFont;

                challenge4_4.text = "Зберіть карамелізовані ананаси";
                challenge4_4.font = russianFont;

                challenge4_5.text = "Зберіть соковиті огірки";
                challenge4_5.font = russianFont;

                // Both boat-related status captions are written on every run, whether or not the
                // game currently shows them.
                canUseBoatText.text = "Тепер ти можеш використовувати човен";
                canUseBoatText.font = russianFont;

                ridOctopusText.text = "Спочатку тобі потрібно позбутися восьминога";
                ridOctopusText.font = russianFont;
                break;
            // Every language repositions and resizes the three pause-menu buttons. Only x
            // and width change, while y and height are kept from the current rect.
            case 1://Spanish
                // Spanish uses regularFont for labels, regularFontMonsterNote for notes and
                // regularFontNumbers for the dropdown texts. The three Latin-script branches that
                // follow use the same set of assets.
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "SALTAR TUTORIAL [ESC]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "LEVANTARSE <sprite=4>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Mantener <sprite=4>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "SALTAR TUTORIAL [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "LEVANTARSE <sprite=8>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Mantener <sprite=8>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "SALTAR TUTORIAL [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "LEVANTARSE <sprite=13>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Mantener <sprite=13>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }

                // The trailing space inside this literal is part of the displayed string. Whether
                // it affects layout depends on the text object's alignment.
                textGetUp.text = "¡Despierta, rápido! Tienes que ver esto. ";
                textGetUp.font = regularFont;

                textNoTimeToWaste.text = "Ha aparecido algo en mitad de la granja, y no tiene buen aspecto.";
                textNoTimeToWaste.font = regularFont;

                textoOpcion2.text = "Creo que deberías ir a investigarlo.";
                textoOpcion2.font = regularFont;

                textoOpcion4.text = "¡Oh, por fin te veo de cerca! ¿Pensabas que podrías simplemente reparar tu barquito y zarpar?";
                textoOpcion4.font = regularFont;

                textoOpcion5.text = "Mi pequeña mascota no dejará que te vayas hasta que completes los desafíos que tengo preparados para ti.";
                textoOpcion5.font = regularFont;

                textoOpcion6.text = "Te deseo suerte... la vas a necesitar. Y ahora, tráeme monedas de esas brillantes.";
                textoOpcion6.font = regularFont;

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
                // All three Spanish pause captions are drawn at 278. Resume sits at x 117.912 with
                // a width of 1179.257, and Options at x 62.298 with 1045.385.
                textResume.rectTransform.anchoredPosition = new Vector2(117.912f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1179.257f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;

                textOptions.text = "OPCIONES";
                textOptions.font = regularFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(62.298f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(1045.385f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;

                // The Spanish main-menu caption is a single short word, so its width of 594.44 and
                // x of -258.02 make it the narrowest main-menu caption of the Latin-script
                // branches. A longer wording would need a wider size delta to avoid wrapping or
                // clipping.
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

                // Same low, medium and high order as every other branch, so index 1 means medium
                // quality whatever the language.
                List<string> graphicsOptionsES = new List<string> { "Bajo", "Medio", "Alto" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsES);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // The Latin-script branches put regularFontNumbers, not regularFont, on every
                    // text under the dropdowns. The caption and the option rows therefore share
                    // one asset that differs from the other labels.
                    texto.font = regularFontNumbers;
                }

                List<string> controlOptionsES = new List<string> { "Ratón y teclado", "Mando de Xbox", "Mando de PlayStation" };
                UpdateDropdownOptions(controlDropdown, controlOptionsES);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
                }

                // Recycler and sell captions are in mixed case here, while the Cyrillic branches
                // write them in capitals.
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Este monstruo parece ciego, pero puede detectar cualquier criatura cercana con una precisión inquietante. Se mueve rápidamente a cuatro patas, emitiendo un fuerte ruido a su paso. Tras emboscar a su presa, se oculta rápidamente entre los árboles.";
                // Spanish notes use regularFontMonsterNote, which the French, Portuguese and
                // German branches also use for their notes.
                monsterNote1.font = regularFontMonsterNote;

                monsterNote2.text = "Hay algo acechando bajo mi cama. Es como una sombra de mí mismo. Si permanezco demasiado tiempo dentro de casa, vendrá, caminando lentamente a por mí. Puedo sentir cómo drena mi energía cuando está cerca de mí.";
                monsterNote2.font = regularFontMonsterNote;

                monsterNote3.text = "Es un payaso muy siniestro, con una sonrisa espeluznante. Desde la oscuridad de la noche, puedo escuchar su escalofriante melodía, no sé por qué, pero parece que quiere ofrecerme un globo rojo.";
                monsterNote3.font = regularFontMonsterNote;

                monsterNote4.text = "Me he topado con otro payaso, este está triste. Su llanto resuena en la oscuridad, llenando el aire con una triste melodía. Creo que ha perdido su globo, tal vez pueda conseguirle otro.";
                monsterNote4.font = regularFontMonsterNote;

                monsterNote5.text = "A simple vista parece un bonito e inocente ciervo, pero al acercarme, se transforma en una criatura aterradora. Su incansable caminar es una peligrosa amenaza, especialmente durante la noche.";
                monsterNote5.font = regularFontMonsterNote;

                monsterNote6.text = "Me encontré con una amigable rana cerca del agua. Parece que no tiene muy buena vista, pero está dispuesta a ayudarme a transportar más agua.";
                monsterNote6.font = regularFontMonsterNote;

                monsterNote7.text = "A este pequeño cuervo, parece gustarle las cosas brillantes. Desde que me acompaña, no ha dejado de encontrar monedas por la granja.";
                monsterNote7.font = regularFontMonsterNote;

                monsterNote8.text = "¡Qué animal tan curioso se ha colado en la granja! Parece amistoso. Desde que comenzó a seguirme, me siento lleno de energía";
                monsterNote8.font = regularFontMonsterNote;

                monsterNote9.text = "Este murciélago es muy juguetón. Durante la noche, puede chillar para alertarme de la presencia del ciervo, convirtiéndose en un valioso aliado en la oscuridad.";
                monsterNote9.font = regularFontMonsterNote;

                monsterNoteAlbino.text = "Este ciervo albino está cubierto de musgo y enredaderas. No me persigue, parece seguir su propio camino, pero eso no lo hace menos peligroso.";
                monsterNoteAlbino.font = regularFontMonsterNote;

                monsterNoteOctopus.text = "Un pulpo acecha cerca del barco, esperando el momento perfecto para atacar. Aun así, parece fácil de esquivar si me muevo con cuidado.";
                monsterNoteOctopus.font = regularFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Atrapa almas errantes";
                // The challenge captions return to regularFont after the note section, so labels
                // and notes keep distinct assets.
                challenge1_1.font = regularFont;

                challenge2_1.text = "Pesca peces azules";
                challenge2_1.font = regularFont;

                challenge2_2.text = "Pesca peces naranjas";
                challenge2_2.font = regularFont;

                challenge2_3.text = "Pesca peces verdes";
                challenge2_3.font = regularFont;

                challenge3_1.text = "Consigue palos del suelo";
                challenge3_1.font = regularFont;

                challenge3_2.text = "Consigue raíces secas del suelo";
                challenge3_2.font = regularFont;

                challenge4_1.text = "Cosecha bayas tambaleantes";
                challenge4_1.font = regularFont;

                challenge4_2.text = "Cosecha repollos dulces";
                challenge4_2.font = regularFont;

                challenge4_3.text = "Cosecha girasoles melancólicos";
                challenge4_3.font = regularFont;

                challenge4_4.text = "Cosecha piñas caramelizadas";
                challenge4_4.font = regularFont;

                challenge4_5.text = "Cosecha pepinos jugosos";
                challenge4_5.font = regularFont;

                canUseBoatText.text = "Ya puedes utilizar el barco";
                canUseBoatText.font = regularFont;

                ridOctopusText.text = "Primero, debes deshacerte del pulpo";
                ridOctopusText.font = regularFont;
                break;
            // Russian follows the Ukrainian layout of statements with its own strings and the same
            // Cyrillic font assets. Its pause-button numbers are its own, because its captions
            // differ in length.
            case 2://Russian
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [ESC]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=4>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Зажми <sprite=4>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = russianFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [START]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=8>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Зажми <sprite=8>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = russianFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "ПРОПУСТИТЬ ОБУЧЕНИЕ [START]";
                        textoOpcion0.font = russianFont;

                        textoOpcion1.text = "ВСТАВАЙ <sprite=13>";
                        textoOpcion1.font = russianFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = russianFont;

                        textoOpcion9.text = "Зажми <sprite=13>";
                        textoOpcion9.font = russianFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = russianFont;
                        break;
                }

                textGetUp.text = "Быстрее просыпайся! Ты должен это увидеть.";
                textGetUp.font = russianFont;

                textNoTimeToWaste.text = "Что-то появилось посреди фермы, и это что-то выглядит не очень хорошо.";
                textNoTimeToWaste.font = russianFont;

                textoOpcion2.text = "Я думаю тебе стоит изучить это.";
                textoOpcion2.font = russianFont;

                textoOpcion4.text = "О, наконец-то я увидел тебя вблизи! Неужели ты думал, что сможешь просто починить свою маленькую лодку и уплыть?";
                textoOpcion4.font = russianFont;

                textoOpcion5.text = "Мой маленький питомец не позволит тебе уйти, пока ты не выполнишь все задания, которые я для тебя приготовил.";
                textoOpcion5.font = russianFont;

                textoOpcion6.text = "Я пожелаю тебе удачи... она тебе ещё понадобитсяю А теперь иди и принеси мне несколько блестящих монет.";
                textoOpcion6.font = russianFont;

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
                // Russian Resume is the widest Resume of any branch, at 1611.763 with x 291.7277,
                // drawn at 250.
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
                // Main menu drops to 210 here while Resume and Options stay at 250. That is the
                // smallest main-menu size of any branch, which helps fit the caption inside its
                // 1547.878 width.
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

                // Graphics labels follow the shared low, medium and high order, and
                // UpdateDropdownOptions restores the previous quality index after the swap.
                List<string> graphicsOptionsRU = new List<string> { "Низкие", "Средние", "Высокие" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsRU);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = russianFont;
                }

                // Device labels keep the 0 keyboard, 1 Xbox, 2 PlayStation order, so the restored
                // control index still names the device whose prompts were drawn above.
                List<string> controlOptionsRU = new List<string> { "Клавиатура & Мышь", "Xbox Контроллер", "PlayStation Контроллер" };
                UpdateDropdownOptions(controlDropdown, controlOptionsRU);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = russianFont;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Этот монстр кажется слепым, но он может с пугающей точностью обнаружить любое существо поблизости. Оно быстро передвигается на четвереньках, издавая громкие звуки, когда проходит мимо. Настигнув добычу в засаде, оно быстро скрывается среди деревьев.";
                // The notes use russianFontMonsterNote, as in the Ukrainian branch.
                monsterNote1.font = russianFontMonsterNote;

                monsterNote2.text = "Под моей кроватью что-то прячеться. Это как моя собственная тень. Если я остаюсь внутри слишком долго, оно начинает медленно приближаться ко мнею Я чувствую это, как оно высасывает мою энергию, когда находиться рядом со мной.";
                monsterNote2.font = russianFontMonsterNote;

                monsterNote3.text = "Это очень мрачный клоун с жуткой улыбкой. Из темноты ночи я слышу его жуткую мелодию. Не знаю точно почему, но мне кажется, что он хочет предложить мне свой красный воздушный шарик.";
                monsterNote3.font = russianFontMonsterNote;

                monsterNote4.text = "Мне попался ещё один клоун, но этот - грустный. Его плач эхом отдается в темноте, наполняя воздух печальной мелодией. Кажется, он потерял свой шарик, может, я смогу достать ему другой.";
                monsterNote4.font = russianFontMonsterNote;

                monsterNote5.text = "На первый взгляд это милый и невинный олень, но по мере приближения он превращается в ужасающее существо. Его неустанное хождение представляет собой опасную угрозу, особенно ночью.";
                monsterNote5.font = russianFontMonsterNote;

                monsterNote6.text = "У воды я встретил дружелюбную лягушку. Похоже, у неё плохое зрение, но это не мешает ей помогать мне нести воду.";
                monsterNote6.font = russianFontMonsterNote;

                monsterNote7.text = "Этот маленький ворон, похоже, любит блестящие вещи. С тех пор как он живёт у меня, он не перестает находить монеты по всей ферме.";
                monsterNote7.font = russianFontMonsterNote;

                monsterNote8.text = "Какое любопытное животное пробралось на ферму! Оно кажется дружелюбным. С тех пор как оно стало ходить за мной, я чувствую себя полным энергии.";
                monsterNote8.font = russianFontMonsterNote;

                monsterNote9.text = "Эта летучая мышь очень игрива. Ночью она может своим криком предупредить меня о присутствии оленя, став ценным напарником в темноте. ";
                monsterNote9.font = russianFontMonsterNote;

                monsterNoteAlbino.text = "Этот олень-албинос покрыт мхом и лианами. Он не преследует меня, а идёт своим путём, но это не делает его менее опасным.";
                monsterNoteAlbino.font = russianFontMonsterNote;

                monsterNoteOctopus.text = "Осьминог скрываеться рядом с кораблём, выжидая удобного момента для атаки. Но от него легко увернуться, если двигаться осторожно.";
                monsterNoteOctopus.font = russianFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Поймай блуждающие души";
                challenge1_1.font = russianFont;

                challenge2_1.text = "Поймай синюю рыбу";
                challenge2_1.font = russianFont;

                challenge2_2.text = "Поймай оранжевую рыбу";
                challenge2_2.font = russianFont;

                challenge2_3.text = "Поймай зелёную рыбу";
                challenge2_3.font = russianFont;

                challenge3_1.text = "Подними палки с земли";
                challenge3_1.font = russianFont;

                challenge3_2.text = "Достань из земли высушенные корни";
                challenge3_2.font = russianFont;

                challenge4_1.text = "Соберите ягоды с воблой";
                challenge4_1.font = russianFont;

                challenge4_2.text = "Соберите урожай сладкой капусты";
                challenge4_2.font = russianFont;

                challenge4_3.text = "Соберите меланхоличные подсолнухи";
                challenge4_3.font = russianFont;

                challenge4_4.text = "Соберите карамелизованные ананасы";
                challenge4_4.font = russianFont;

                challenge4_5.text = "Соберите сочные огурцы";
                challenge4_5.font = russianFont;

                canUseBoatText.text = "Теперь ты можешь использовать лодку";
                canUseBoatText.font = russianFont;

                ridOctopusText.text = "Сначала тебе нужно избавиться от осьминога";
                ridOctopusText.font = russianFont;
                break;
            // French uses the Latin-script set: regularFont for labels, regularFontMonsterNote for
            // notes and regularFontNumbers for dropdown texts.
            case 3://French
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "SAUTER LE TUTORIEL [ESC]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "SE LEVER <sprite=4>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Maintenir <sprite=4>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "SAUTER LE TUTORIEL [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "SE LEVER <sprite=8>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Maintenir <sprite=8>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "SAUTER LE TUTORIEL [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "SE LEVER <sprite=13>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Maintenir <sprite=13>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }

                textGetUp.text = "Lève-toi, vite! Tu dois voir ça.";
                textGetUp.font = regularFont;

                textNoTimeToWaste.text = "Quelque chose est apparu au milieu de la ferme, et il n’a pas l’air gentil.";
                textNoTimeToWaste.font = regularFont;

                textoOpcion2.text = "Je pense que tu devrais aller enquêter.";
                textoOpcion2.font = regularFont;

                textoOpcion4.text = "Oh, je te vois enfin de près! Tu pensais vraiment que tu pouvais juste réparer ton petit bateau et partir au large?";
                textoOpcion4.font = regularFont;

                textoOpcion5.text = "Mon petit animal ne te laissera pas partir avant que tu aies complété les défis que j’ai préparé pour toi.";
                textoOpcion5.font = regularFont;

                textoOpcion6.text = "Je te souhaite bonne chance… Tu vas en avoir besoin. Maintenant, apporte moi quelques-unes de ces pièces brillantes.";
                textoOpcion6.font = regularFont;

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
                textResume.rectTransform.anchoredPosition = new Vector2(135.007f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1221.796f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;

                textOptions.text = "Options";
                textOptions.font = regularFont;
                // Options is drawn at 278 with width 890.697, while Main menu below drops to 250
                // inside a wider box.
                textOptions.rectTransform.anchoredPosition = new Vector2(-0.814f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(890.697f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;

                textMainMenu.text = "Menu principal";
                textMainMenu.font = regularFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(141.018f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1570.812f, textMainMenu.rectTransform.sizeDelta.y);
                // Main menu at 250 with x 141.018 and width 1570.812. The Portuguese branch has
                // the same caption and uses the same three numbers.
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

                List<string> graphicsOptionsFR = new List<string> { "Basse", "Moyenne", "Haute" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsFR);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // Both dropdowns get regularFontNumbers on every child text, including
                    // inactive ones, as in the other Latin-script branches.
                    texto.font = regularFontNumbers;
                }

                List<string> controlOptionsFR = new List<string> { "Clavier et Souris", "Manette Xbox", "Manette Playstation" };
                UpdateDropdownOptions(controlDropdown, controlOptionsFR);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Ce monstre est aveugle, mais il peut détecter n’importe quelle créature à proximité avec une précision impressionnante. Il se déplace rapidement sur ses quatre pattes, faisant un gros bruit lorsqu’il passe. Après avoir tendu l’embuscade à sa proie, il retourne rapidement se cacher dans la forêt.";
                monsterNote1.font = regularFontMonsterNote;

                monsterNote2.text = "Il y a quelque chose caché sous mon lit. C’est comme une ombre de moi-même. Si je reste à l’intérieur trop longtemps, il viendra, se dirigeant lentement vers moi. Je peux le sentir drainer mon énergie quand il est près de moi.";
                monsterNote2.font = regularFontMonsterNote;

                monsterNote3.text = "C’est un clown très sinistre, avec un sourire inquiétant. Depuis l’obscurité de la nuit, je peux entendre son étrange mélodie. Je ne sais pas pourquoi, mais on dirait qu’il veut m’offrir un ballon rouge.";
                monsterNote3.font = regularFontMonsterNote;

                monsterNote4.text = "J’ai croisé un autre clown, mais celui-ci est triste. Ses pleurs résonnent dans l’obscurité, remplissant l’air d’une triste mélodie. Je crois qu’il a perdu son ballon, je peux peut-être lui en trouver un autre.";
                monsterNote4.font = regularFontMonsterNote;

                monsterNote5.text = "Au premier abord, il ressemble à un cerf mignon et innocent, mais dès que je me rapproche, il se transforme en une créature terrifiante. Sa marche incessante est une menace dangereuse, surtout la nuit.";
                monsterNote5.font = regularFontMonsterNote;

                monsterNote6.text = "J’ai rencontré une grenouille amicale près de l’eau. On dirait qu’elle ne voit pas très bien, mais elle veut m’aider à transporter plus d’eau.";
                monsterNote6.font = regularFontMonsterNote;

                monsterNote7.text = "Ce petit corbeau à l’air d’aimer les choses brillantes. Depuis qu’il est avec moi, il n’a pas arrêté de trouver des pièces autour de la ferme.";
                monsterNote7.font = regularFontMonsterNote;

                monsterNote8.text = "Quel animal bizarre s’est faufilé dans la ferme\u00A0! Il a l’air amical. Depuis qu’il a commencé à me suivre, je me sens plein d’énergie.";
                monsterNote8.font = regularFontMonsterNote;

                monsterNote9.text = "Cette chauve-souris est très joueuse. La nuit, elle peut crier pour m’alerter de la présence du cerf, ce qui la fait devenir un allié de taille dans l’obscurité.";
                monsterNote9.font = regularFontMonsterNote;

                monsterNoteAlbino.text = "Ce cerf albinos est couvert de mousse et de lierre. Il ne me poursuit pas, il suit son propre chemin, mais ça ne le rend pas moins dangereux.";
                monsterNoteAlbino.font = regularFontMonsterNote;

                monsterNoteOctopus.text = "Une pieuvre rôde près du bateau, attendant le moment parfait pour frapper. Malgré cela, elle a l’air facile à éviter si je bouge avec précaution.";
                monsterNoteOctopus.font = regularFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Attraper des âmes errantes";
                challenge1_1.font = regularFont;

                challenge2_1.text = "Attraper des poisons bleus";
                challenge2_1.font = regularFont;

                challenge2_2.text = "Attraper des poissons oranges";
                challenge2_2.font = regularFont;

                challenge2_3.text = "Attraper des poissons verts";
                challenge2_3.font = regularFont;

                challenge3_1.text = "Ramasser des bâtons au sol";
                challenge3_1.font = regularFont;

                challenge3_2.text = "Ramasser des racines au sol";
                challenge3_2.font = regularFont;

                challenge4_1.text = "Cultiver des baies gélatineuses";
                challenge4_1.font = regularFont;

                challenge4_2.text = "Cultiver des choux sucrés";
                challenge4_2.font = regularFont;

                challenge4_3.text = "Cultiver des tournesols mélancoliques";
                challenge4_3.font = regularFont;

                challenge4_4.text = "Cultiver des ananas caramélisés";
                challenge4_4.font = regularFont;

                challenge4_5.text = "Cultiver des concombres juteux";
                challenge4_5.font = regularFont;

                canUseBoatText.text = "Tu peux maintenant utiliser le bateau";
                canUseBoatText.font = regularFont;

                ridOctopusText.text = "D’abord, tu dois te débarrasser de cette pieuvre";
                ridOctopusText.font = regularFont;
                break;
            // Portuguese uses the same Latin-script font assets as Spanish, French and German.
            case 4://Portuguese
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        // Unlike the all-capital skip prompts of cases 0 to 3 and 5, the
                        // Portuguese prompts are written in mixed case. This case is not applied
                        // by any code, so each branch's strings have to be written in the case
                        // they should show.
                        textoOpcion0.text = "Pular tutorial [ESC]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "Levantar <sprite=4>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Segure <sprite=4>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "Pular tutorial [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "Levantar <sprite=8>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Segure <sprite=8>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "Pular tutorial [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "Levantar <sprite=13>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Segure <sprite=13>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }

                textGetUp.text = "Acorda, rápido! Você precisa ver isso.";
                textGetUp.font = regularFont;

                textNoTimeToWaste.text = "Alguma coisa apareceu no meio da fazenda, e não parece bom.";
                textNoTimeToWaste.font = regularFont;

                textoOpcion2.text = "Acho que você deveria investigar isso.";
                textoOpcion2.font = regularFont;

                textoOpcion4.text = "Ah, finalmente vejo você de perto! Você realmente pensou que poderia simplemente consertar seu barquinho e ir embora?";
                textoOpcion4.font = regularFont;

                textoOpcion5.text = "Meu bichinho de estimação não vai deixar você sair até que complete os desafios que eu preparei para você";
                textoOpcion5.font = regularFont;

                textoOpcion6.text = "Eu lhe desejo boa sorte... Você vai precisar. Agora, me traga algumas dessas moedas brilhantes.";
                textoOpcion6.font = regularFont;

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

                textMainMenu.text = "Menu principal";
                textMainMenu.font = regularFont;
                // This caption is the same text as in the French branch, and its geometry and size
                // are identical: x 141.018, width 1570.812, size 250.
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

                // Graphics entries are relabelled in the shared order, and the selected quality
                // index carries over.
                List<string> graphicsOptionsPT = new List<string> { "Baixo", "Médio", "Alto" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsPT);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
                }

                List<string> controlOptionsPT = new List<string> { "Teclado e Mouse", "Controle de Xbox", "Controle de Playstation" };
                UpdateDropdownOptions(controlDropdown, controlOptionsPT);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Esse monstro aparenta ser cego, mas ele consegue detectar qualquer criatura próxima com uma precisão perturbadora. Ele se move rapidamente sobre as quatro patas, fazendo um barulho alto quando passa. Depois de emboscar sua presa, ele rapidamente se esconde na floresta.";
                // Notes use regularFontMonsterNote. The challenge and status captions later in
                // this case switch back to regularFont.
                monsterNote1.font = regularFontMonsterNote;

                monsterNote2.text = "Há algo à espreita debaixo da minha cama. É como uma sombra de mim mesmo. Se eu ficar dentro de casa por muito tempo, ela virá, lentamente caminhando em minha direção. Eu posso sentir minha energia sendo drenada quando se aproxima de mim.";
                monsterNote2.font = regularFontMonsterNote;

                monsterNote3.text = "É um palhaço bem sinistro, com um sorriso assustador. Pela escuridão da noite, eu consigo ouvir sua estranha melodia. Eu não sei porque, mas me parece que ele quer me oferecer um balão vermelho.";
                monsterNote3.font = regularFontMonsterNote;

                monsterNote4.text = "Eu me deparei com outro palhaço, mas esse é triste. Seu choro ecoa em meio à escuridão, enchendo o ar com uma melodia deprimente. Eu acho que ele perdeu seu balão, talvez eu poderia dar outro a ele.";
                monsterNote4.font = regularFontMonsterNote;

                monsterNote5.text = "À primeira vista parece um fofo e inocente cervo, mas à medida que eu chego mais perto, se transforma em uma terrível criatura. Sua incansável caminhada é uma ameaça perigosa, especialmente à noite.";
                monsterNote5.font = regularFontMonsterNote;

                monsterNote6.text = "Eu conheci um amigável sapinho próximo do rio. Parece que sua visão não é muito boa, mas está disposto a me ajudar a carregar mais água.";
                monsterNote6.font = regularFontMonsterNote;

                monsterNote7.text = "Esse pequeno corvo parece gostar de coisas brilhantes. Desde que esteve comigo, ele não parou de encontrar moedas ao redor da fazenda.";
                monsterNote7.font = regularFontMonsterNote;

                monsterNote8.text = "Que animal curioso entrou sorrateiramente na fazenda! Ele parece amigável. Desde que ele começou a me seguir, estou me sentindo cheio de energia.";
                monsterNote8.font = regularFontMonsterNote;

                monsterNote9.text = "Esse morcego é muito brincalhão. À noite, ele pode gritar para me alertar sobre a presença do cervo, tornando-se um valioso aliado na escuridão.";
                monsterNote9.font = regularFontMonsterNote;

                monsterNoteAlbino.text = "Esse cervo albino está coberto de musgo e vinhas. Ele não me persegue, parecendo seguir seu próprio caminho, mas isso não faz ele menos perigoso.";
                monsterNoteAlbino.font = regularFontMonsterNote;

                monsterNoteOctopus.text = "Um polvo se esconde perto do navio, esperando o momento perfeito para atacar. Mesmo assim, parece fácil escapar se eu me mover com cuidado.";
                monsterNoteOctopus.font = regularFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Capturar almas errantes";
                challenge1_1.font = regularFont;

                challenge2_1.text = "Pesque peixes azuis";
                challenge2_1.font = regularFont;

                challenge2_2.text = "Pesque peixes laranja";
                challenge2_2.font = regularFont;

                challenge2_3.text = "Pesque peixes verdes";
                challenge2_3.font = regularFont;

                challenge3_1.text = "Pegue gravetos pelo chão";
                challenge3_1.font = regularFont;

                challenge3_2.text = "Pegue raízes secas pelo chão";
                challenge3_2.font = regularFont;

                challenge4_1.text = "Colha frutas bambas";
                challenge4_1.font = regularFont;

                challenge4_2.text = "Colha repolhos doces";
                challenge4_2.font = regularFont;

                challenge4_3.text = "Colha girassóis melancólicos";
                challenge4_3.font = regularFont;

                challenge4_4.text = "Colha abacaxis caramelizados";
                challenge4_4.font = regularFont;

                challenge4_5.text = "Colha pepinos suculentos";
                challenge4_5.font = regularFont;

                canUseBoatText.text = "Agora você pode usar o barco";
                canUseBoatText.font = regularFont;

                ridOctopusText.text = "Primeiro, você precisa se livrar do polvo";
                ridOctopusText.font = regularFont;
                break;
            // German uses the Latin-script font assets, with all three pause captions at 278.
            case 5://German
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [ESC]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "AUFSTEHEN <sprite=4>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = regularFont;

                        // The hold prompt puts the verb before the sprite tag. The Turkish and
                        // Japanese branches put the tag first to fit their word order.
                        textoOpcion9.text = "Halte <sprite=4>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "AUFSTEHEN <sprite=8>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Halte <sprite=8>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = regularFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "TUTORIAL ÜBERSPRINGEN [START]";
                        textoOpcion0.font = regularFont;

                        textoOpcion1.text = "AUFSTEHEN <sprite=13>";
                        textoOpcion1.font = regularFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = regularFont;

                        textoOpcion9.text = "Halte <sprite=13>";
                        textoOpcion9.font = regularFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = regularFont;
                        break;
                }

                textGetUp.text = "Wach auf, schnell! Du musst das hier sehen.";
                textGetUp.font = regularFont;

                textNoTimeToWaste.text = "Etwas ist in der Mitte der Farm aufgetaucht und es sieht nicht gut aus.";
                textNoTimeToWaste.font = regularFont;

                textoOpcion2.text = "Ich denke du solltest es mal untersuchen.";
                textoOpcion2.font = regularFont;

                textoOpcion4.text = "Oh, endlich sehe ich dich von nahem! Hast du wirklich geglaubt, du könntest so einfach dein Boot reparieren und wegsegeln?";
                textoOpcion4.font = regularFont;

                textoOpcion5.text = "Mein kleines Haustier lässt dich nicht gehen, bis du alle Herausforderungen, die ich für dich vorbereitet habe, gemeistert hast.";
                textoOpcion5.font = regularFont;

                textoOpcion6.text = "Viel Glück... du wirst es brauchen. Und nun, bring mir welche von diesen glänzenden Münzen.";
                textoOpcion6.font = regularFont;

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
                // Main menu at x 23.278 and width 1282.7, drawn at 278 like the two captions
                // above, unlike the French and Portuguese branches, which shrink it to 250.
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

                // Same three-entry graphics order as every branch, so a saved quality index means
                // the same level in German.
                List<string> graphicsOptionsDE = new List<string> { "Niedrig", "Mittel", "Hoch" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsDE);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
                }

                // Device labels keep the order the device switch relies on.
                List<string> controlOptionsDE = new List<string> { "Maus & Tastatur", "Xbox Controller", "PlayStation Controller" };
                UpdateDropdownOptions(controlDropdown, controlOptionsDE);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Dieses Monster scheint Blind zu sein, dennoch kann es nahe Kreaturen mit einer erschreckenden Genauigkeit aufspüren. Es bewegt sich schnell auf allen Vieren und gibt ein lautes Geräusch von sich ab beim Vorbeilaufen. Nachdem er seine Beute überfallen hat, versteckt er sich schnell zwischen den Bäumen.";
                // Notes take regularFontMonsterNote and stay in mixed case, like every other
                // branch's notes.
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

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Fange wandernde Seelen";
                challenge1_1.font = regularFont;

                challenge2_1.text = "Fange blauen Fisch";
                challenge2_1.font = regularFont;

                challenge2_2.text = "Fange orangenen Fisch";
                challenge2_2.font = regularFont;

                challenge2_3.text = "Fange grünen Fisch";
                challenge2_3.font = regularFont;

                challenge3_1.text = "Nimm Stöcker vom Boden";
                challenge3_1.font = regularFont;

                challenge3_2.text = "Nimm getrocknete Wurzeln vom Boden";
                challenge3_2.font = regularFont;

                challenge4_1.text = "Ernte Wackelbeeren";
                challenge4_1.font = regularFont;

                challenge4_2.text = "Ernte süßes Kraut";
                challenge4_2.font = regularFont;

                challenge4_3.text = "Ernte melancholische Sonnenblumen";
                challenge4_3.font = regularFont;

                challenge4_4.text = "Ernte karamellisierte Ananas";
                challenge4_4.font = regularFont;

                challenge4_5.text = "Ernte saftige Gurken";
                challenge4_5.font = regularFont;

                canUseBoatText.text = "Du kannst das Boot jetzt benutzen";
                canUseBoatText.font = regularFont;

                ridOctopusText.text = "Erstmal musst du den Octopus loswerden";
                ridOctopusText.font = regularFont;
                break;
            // Turkish writes its short labels in capitals by converting them with the tr-TR
            // culture. It uses turkishFont for labels, turkishFontMonsterNote for notes and
            // regularFontNumbers for the dropdown texts.
            case 6://Turkish
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "EĞİTİMİ ATLA [ESC]";
                        textoOpcion0.font = turkishFont;

                        textoOpcion1.text = "UYAN <sprite=4>";
                        textoOpcion1.font = turkishFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = turkishFont;

                        // These prompt strings are already written in capitals and are not passed
                        // through ToUpper. The sprite tag comes before the words to fit Turkish
                        // word order.
                        textoOpcion9.text = "<sprite=4> BASILI TUT";
                        textoOpcion9.font = turkishFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = turkishFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "EĞİTİMİ ATLA [START]";
                        textoOpcion0.font = turkishFont;

                        textoOpcion1.text = "UYAN <sprite=8>";
                        textoOpcion1.font = turkishFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = turkishFont;

                        textoOpcion9.text = "<sprite=8> BASILI TUT";
                        textoOpcion9.font = turkishFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = turkishFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "EĞİTİMİ ATLA [START]";
                        textoOpcion0.font = turkishFont;

                        textoOpcion1.text = "UYAN <sprite=13>";
                        textoOpcion1.font = turkishFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = turkishFont;

                        textoOpcion9.text = "<sprite=13> BASILI TUT";
                        textoOpcion9.font = turkishFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = turkishFont;
                        break;
                }

                // ToUpper with the tr-TR culture follows Turkish casing rules: a dotted i becomes
                // İ and a dotless ı becomes I. For example, "Bunu görmen lazım." becomes "BUNU
                // GÖRMEN LAZIM." Each call constructs a new CultureInfo for the conversion.
                textGetUp.text = "Kalk, hemen! Bunu görmen lazım.".ToUpper(new CultureInfo("tr-TR"));
                textGetUp.font = turkishFont;

                textNoTimeToWaste.text = "Çiftliğin ortasında bir şey belirdi, ve iyi gibi durmuyor.".ToUpper(new CultureInfo("tr-TR"));
                textNoTimeToWaste.font = turkishFont;

                textoOpcion2.text = "Bence oraya gidip incelemelisin.".ToUpper(new CultureInfo("tr-TR"));
                textoOpcion2.font = turkishFont;

                textoOpcion4.text = "Ah, sonunda seni gözlerimle gördüm! Gerçekten o küçük tekneni tamir edip kaçabileceğini mi sandın?".ToUpper(new CultureInfo("tr-TR"));
                textoOpcion4.font = turkishFont;

                textoOpcion5.text = "Küçük hayvanım sana hazırladığım görevleri bitirmeden gitmene izin vermeyecek.".ToUpper(new CultureInfo("tr-TR"));
                textoOpcion5.font = turkishFont;

                textoOpcion6.text = "Sana şans diliyorum... ihtiyacın olacak. Ve şimdi, bana şu parlak paralardan getir.".ToUpper(new CultureInfo("tr-TR"));
                textoOpcion6.font = turkishFont;

                // "Öldün!" converts to "ÖLDÜN!"; the casing rules of the tr-TR culture also apply
                // to letters such as ö and ü.
                textYouDied.text = "Öldün!".ToUpper(new CultureInfo("tr-TR"));
                textYouDied.font = turkishFont;

                textSurvivedTime.text = "Hayatta Kaldığın Süre:".ToUpper(new CultureInfo("tr-TR"));
                textSurvivedTime.font = turkishFont;

                textTotalCoins.text = "Kazandığın toplam para:".ToUpper(new CultureInfo("tr-TR"));
                textTotalCoins.font = turkishFont;

                textRetry.text = "Tekrar Dene".ToUpper(new CultureInfo("tr-TR"));
                textRetry.font = turkishFont;

                // Mixed-case menu words such as "Menü" go through the same tr-TR conversion and
                // show as "MENÜ".
                textMenu.text = "Menü".ToUpper(new CultureInfo("tr-TR"));
                textMenu.font = turkishFont;

                textResume.text = "Devam et".ToUpper(new CultureInfo("tr-TR"));
                textResume.font = turkishFont;
                textResume.rectTransform.anchoredPosition = new Vector2(82.135f, textResume.rectTransform.anchoredPosition.y);
                textResume.rectTransform.sizeDelta = new Vector2(1090.234f, textResume.rectTransform.sizeDelta.y);
                textResume.fontSize = 278;

                textOptions.text = "Ayarlar".ToUpper(new CultureInfo("tr-TR"));
                textOptions.font = turkishFont;
                textOptions.rectTransform.anchoredPosition = new Vector2(24.76f, textOptions.rectTransform.anchoredPosition.y);
                textOptions.rectTransform.sizeDelta = new Vector2(953.378f, textOptions.rectTransform.sizeDelta.y);
                textOptions.fontSize = 278;

                // "Ana menü" becomes "ANA MENÜ", placed at x -48.691 with width 1106.613 and size
                // 278.
                textMainMenu.text = "Ana menü".ToUpper(new CultureInfo("tr-TR"));
                textMainMenu.font = turkishFont;
                textMainMenu.rectTransform.anchoredPosition = new Vector2(-48.691f, textMainMenu.rectTransform.anchoredPosition.y);
                textMainMenu.rectTransform.sizeDelta = new Vector2(1106.613f, textMainMenu.rectTransform.sizeDelta.y);
                textMainMenu.fontSize = 278;

                textResolution.text = "Çözünürlük".ToUpper(new CultureInfo("tr-TR"));
                textResolution.font = turkishFont;

                textControl.text = "Kontroller".ToUpper(new CultureInfo("tr-TR"));
                textControl.font = turkishFont;

                textFullscreen.text = "Tam ekran".ToUpper(new CultureInfo("tr-TR"));
                textFullscreen.font = turkishFont;

                textVolume.text = "Ses".ToUpper(new CultureInfo("tr-TR"));
                textVolume.font = turkishFont;

                textGraphics.text = "Grafikler".ToUpper(new CultureInfo("tr-TR"));
                textGraphics.font = turkishFont;

                // The culture matters here: "Dil" becomes "DİL" under tr-TR, whereas a
                // culture-invariant conversion would give "DIL" with a dotless capital.
                textLanguage.text = "Dil".ToUpper(new CultureInfo("tr-TR"));
                textLanguage.font = turkishFont;

                textClose.text = "Kapat".ToUpper(new CultureInfo("tr-TR"));
                textClose.font = turkishFont;

                // Dropdown entries are passed without ToUpper, so they stay in mixed case. The
                // loop below gives them regularFontNumbers, not turkishFont.
                List<string> graphicsOptionsTR = new List<string> { "Düşük", "Orta", "Yüksek" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsTR);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
                }

                List<string> controlOptionsTR = new List<string> { "Klavye & Fare", "Xbox Kontrolcüsü", "PlayStation Kontrolcüsü" };
                UpdateDropdownOptions(controlDropdown, controlOptionsTR);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = regularFontNumbers;
                }

                // "Dönüştürücü" becomes "DÖNÜŞTÜRÜCÜ". The three sell captions below each convert
                // "Sat" to "SAT".
                recyclerText.text = "Dönüştürücü".ToUpper(new CultureInfo("tr-TR"));
                recyclerText.font = turkishFont;

                recyclerSell1.text = "Sat".ToUpper(new CultureInfo("tr-TR"));
                recyclerSell1.font = turkishFont;

                recyclerSell2.text = "Sat".ToUpper(new CultureInfo("tr-TR"));
                recyclerSell2.font = turkishFont;

                recyclerSell3.text = "Sat".ToUpper(new CultureInfo("tr-TR"));
                recyclerSell3.font = turkishFont;

                timer.text = "Geçen süre".ToUpper(new CultureInfo("tr-TR"));
                timer.font = turkishFont;

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "Bu canavar kör gibi duruyor, ancak korkutucu bir şekilde etrafındaki canlıları algılayabilir. Dört ayak üzerinde hızlıca hareket eder, geçerken yüksek bir ses çıkarır. Avını pusuya düşürdükten sonra, hızla ağaçlar arasında saklanır.";
                // Notes are assigned without ToUpper and keep their mixed case, in
                // turkishFontMonsterNote.
                monsterNote1.font = turkishFontMonsterNote;

                monsterNote2.text = "Yatağımın altında bir şey var. Benim gölgem gibi. Eğer uzun süre evin içinde kalırsam, o yavaşça, bana doğru gelecek. Bana yakın olduğunda enerjimi emdiğini hissedebiliyorum.";
                monsterNote2.font = turkishFontMonsterNote;

                monsterNote3.text = "Bu çok kötü kalpli bir palyaço, korkunç bir gülümsemesi var. Gecenin karanlığından, Onun ürpertici melodisini duyabiliyorum. Neden bilmiyorum, ama bana kırmızı bir balon vermek istiyor.";
                monsterNote3.font = turkishFontMonsterNote;

                monsterNote4.text = "Başka bir palyaçoya rastladım, ama bu üzgün gözüküyordu. Onun ağlaması karanlıkta yankılanıyor, ortamı üzücü bir melodi kaplamıştı. Sanırım balonunu kaybetmiş, belki ona başka bir tane verebilirim.";
                monsterNote4.font = turkishFontMonsterNote;

                monsterNote5.text = "İlk bakışta, tatlı masum bir geyik gibi gözüküyor, ama yanına yaklaştığımda, korkunç bir yaratığa dönüşüyor. Onun amansız yürüyüşü tehlikeli bir tehdit, özellikle geceleri.";
                monsterNote5.font = turkishFontMonsterNote;

                monsterNote6.text = "Suyun yanında sevimli bir kurbağa ile tanıştım. Etrafı pek iyi göremiyor gibi, ama daha fazla su taşımamı sağlıyor.";
                monsterNote6.font = turkishFontMonsterNote;

                monsterNote7.text = "Bu küçük karga parlak şeyleri seviyor gibi. Benle olduğundan beri, çiftliğin etrafında para bulmayı bırakmadı.";
                monsterNote7.font = turkishFontMonsterNote;

                monsterNote8.text = "Ne meraklı bir hayvan çiftliğe gizlice girmiş! Arkadaş canlısı gibi. Beni takip etmeye başladığından beri, kendimi çok enerjik hissediyorum.";
                monsterNote8.font = turkishFontMonsterNote;

                monsterNote9.text = "Bu yarasa çok hareketli. Geceleri, geyiğin varlığını bana çığlık atarak bildiriyor, karanlıkta değerli bir dost oluyor.";
                monsterNote9.font = turkishFontMonsterNote;

                monsterNoteAlbino.text = "Bu albino geyik yosun ve sarmaşıkla kaplanmış. Beni kovalamıyor, kendi yoluna bakıyor, ama bu zararsız olduğu anlamına da gelmiyor.";
                monsterNoteAlbino.font = turkishFontMonsterNote;

                monsterNoteOctopus.text = "Bir ahtapot geminin yakınlarında gizleniyor, saldırmak için en zayıf anımızı bekliyor. Yine de, dikkatli hareket edersem ondan kaçmak kolay gibi.";
                monsterNoteOctopus.font = turkishFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "Etrafta dolaşan ruhları yakala".ToUpper(new CultureInfo("tr-TR"));
                // Challenges are uppercased with tr-TR. For example, "Mavi balığı yakala" two
                // lines below becomes "MAVİ BALIĞI YAKALA", with i turning into İ and ı into I.
                challenge1_1.font = turkishFont;

                challenge2_1.text = "Mavi balığı yakala".ToUpper(new CultureInfo("tr-TR"));
                challenge2_1.font = turkishFont;

                challenge2_2.text = "Turuncu balığı yakala".ToUpper(new CultureInfo("tr-TR"));
                challenge2_2.font = turkishFont;

                challenge2_3.text = "Yeşil balığı yakala".ToUpper(new CultureInfo("tr-TR"));
                challenge2_3.font = turkishFont;

                challenge3_1.text = "Yerden çubukları al".ToUpper(new CultureInfo("tr-TR"));
                challenge3_1.font = turkishFont;

                challenge3_2.text = "Yerden kuru kökleri topla".ToUpper(new CultureInfo("tr-TR"));
                challenge3_2.font = turkishFont;

                challenge4_1.text = "Wobble meyvelerini hasat et".ToUpper(new CultureInfo("tr-TR"));
                challenge4_1.font = turkishFont;

                challenge4_2.text = "Tatlı lahanaları hasat et".ToUpper(new CultureInfo("tr-TR"));
                challenge4_2.font = turkishFont;

                challenge4_3.text = "Üzgün ayçiçeklerini hasat et".ToUpper(new CultureInfo("tr-TR"));
                challenge4_3.font = turkishFont;

                challenge4_4.text = "Karamelize ananasları hasat et".ToUpper(new CultureInfo("tr-TR"));
                challenge4_4.font = turkishFont;

                challenge4_5.text = "Sulu salatalıkları hasat et".ToUpper(new CultureInfo("tr-TR"));
                challenge4_5.font = turkishFont;

                // "Şimdi teknene binebilirsin" becomes "ŞİMDİ TEKNENE BİNEBİLİRSİN" once
                // converted.
                canUseBoatText.text = "Şimdi teknene binebilirsin".ToUpper(new CultureInfo("tr-TR"));
                canUseBoatText.font = turkishFont;

                ridOctopusText.text = "İlk olarak, ahtapottan kurtulman gerek".ToUpper(new CultureInfo("tr-TR"));
                ridOctopusText.font = turkishFont;
                break;
            // Chinese uses chineseFont for labels and dropdown texts and chineseFontMonsterNote
            // for notes. Since the script has no case, no case conversion is applied.
            case 7://Chinese
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "跳过教程 [ESC]";
                        textoOpcion0.font = chineseFont;

                        textoOpcion1.text = "起床 <sprite=4>";
                        textoOpcion1.font = chineseFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = chineseFont;

                        // The keyboard hold prompt ends with a different word than the two
                        // controller variants. That word is chosen per device inside this switch.
                        textoOpcion9.text = "按住 <sprite=4> 键";
                        textoOpcion9.font = chineseFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = chineseFont;
                        break;
                    case 1://XboxController
                        textoOpcion0.text = "跳过教程 [START]";
                        textoOpcion0.font = chineseFont;

                        textoOpcion1.text = "起床 <sprite=8>";
                        textoOpcion1.font = chineseFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = chineseFont;

                        textoOpcion9.text = "按住 <sprite=8> 按钮";
                        textoOpcion9.font = chineseFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = chineseFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "跳过教程 [START]";
                        textoOpcion0.font = chineseFont;

                        textoOpcion1.text = "起床 <sprite=13>";
                        textoOpcion1.font = chineseFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = chineseFont;

                        textoOpcion9.text = "按住 <sprite=13> 按钮";
                        textoOpcion9.font = chineseFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = chineseFont;
                        break;
                }

                textGetUp.text = "快醒醒！你必须看看这个！";
                textGetUp.font = chineseFont;

                textNoTimeToWaste.text = "在农场中部出现了一些大货…看起来很不妙。";
                textNoTimeToWaste.font = chineseFont;

                textoOpcion2.text = "我觉得你应该去调查一下。";
                textoOpcion2.font = chineseFont;

                textoOpcion4.text = "噢！你终于看起来很接近了！你真的觉得你修好船就可以跑路了吗？";
                textoOpcion4.font = chineseFont;

                textoOpcion5.text = "我的小宠物不会让你离开的，除非你完成我准备给你的挑战。";
                textoOpcion5.font = chineseFont;

                textoOpcion6.text = "祝你好运…你会需要这个的。现在，给我一些亮闪闪的硬币。";
                textoOpcion6.font = chineseFont;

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
                // The two-character Chinese captions get the narrowest pause geometry after
                // Japanese: Resume at width 538.07 and x -139.769, and Options at 523.63, all at
                // 278.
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

                // Graphics entries stay in the shared order, so the restored quality index keeps
                // its meaning.
                List<string> graphicsOptionsCH = new List<string> { "低画质", "中画质", "高画质" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsCH);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    // CJK branches put their label font on the dropdown texts. Latin-script
                    // numbers font would not cover these characters.
                    texto.font = chineseFont;
                }

                List<string> controlOptionsCH = new List<string> { "键盘 & 鼠标", "Xbox 控制器", "PlayStation 控制器" };
                UpdateDropdownOptions(controlDropdown, controlOptionsCH);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = chineseFont;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "这只怪物看似双目失明，却能以令人毛骨悚然的精确度感知附近的一切生物。它四肢着地，快速移动时会发出刺耳的声响。在伏击猎物后，它会迅速隐匿于树丛之中。";
                // Notes take chineseFontMonsterNote. The challenge captions below use chineseFont
                // again.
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

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "抓住游荡的灵魂";
                challenge1_1.font = chineseFont;

                challenge2_1.text = "抓住蓝鱼";
                challenge2_1.font = chineseFont;

                challenge2_2.text = "抓住橘鱼";
                challenge2_2.font = chineseFont;

                challenge2_3.text = "抓住绿鱼";
                challenge2_3.font = chineseFont;

                challenge3_1.text = "从地上捡起小木棍儿";
                challenge3_1.font = chineseFont;

                challenge3_2.text = "从地上捡起干枯树根";
                challenge3_2.font = chineseFont;

                challenge4_1.text = "收获摇曳的野浆果";
                challenge4_1.font = chineseFont;

                challenge4_2.text = "收获甜美的卷心菜";
                challenge4_2.font = chineseFont;

                challenge4_3.text = "收获抑郁的向日葵";
                challenge4_3.font = chineseFont;

                challenge4_4.text = "收获焦糖大大菠萝";
                challenge4_4.font = chineseFont;

                challenge4_5.text = "收获汁水丰盈的黄瓜";
                challenge4_5.font = chineseFont;

                canUseBoatText.text = "你现在可以使用船了";
                canUseBoatText.font = chineseFont;

                ridOctopusText.text = "首先，你需要摆脱章鱼。";
                ridOctopusText.font = chineseFont;
                break;
            // Japanese mirrors the Chinese set: japaneseFont for labels and dropdown texts, and
            // japaneseFontMonsterNote for notes.
            case 8://Japanese
                switch (selectedControlValue)
                {
                    case 0://Mouse
                        textoOpcion0.text = "チュートリアルをスキップ [ESC]";
                        textoOpcion0.font = japaneseFont;

                        textoOpcion1.text = "起きる <sprite=4>";
                        textoOpcion1.font = japaneseFont;

                        textoOpcion8.text = "<sprite=4>";
                        textoOpcion8.font = japaneseFont;

                        // The sprite tag precedes the verb here, following Japanese word order, as
                        // in the Turkish branch.
                        textoOpcion9.text = "<sprite=4> を押す";
                        textoOpcion9.font = japaneseFont;

                        textoOpcion10.text = "<sprite=4>";
                        textoOpcion10.font = japaneseFont;
                        break;
                    case 1://XboxController
                        // The controller skip prompt shows the start key in katakana instead of
                        // the Latin START used by the other branches.
                        textoOpcion0.text = "チュートリアルをスキップ [スタート]";
                        textoOpcion0.font = japaneseFont;

                        textoOpcion1.text = "起きる <sprite=8>";
                        textoOpcion1.font = japaneseFont;

                        textoOpcion8.text = "<sprite=8>";
                        textoOpcion8.font = japaneseFont;

                        textoOpcion9.text = "<sprite=8> を押す";
                        textoOpcion9.font = japaneseFont;

                        textoOpcion10.text = "<sprite=8>";
                        textoOpcion10.font = japaneseFont;
                        break;
                    case 2://PlayStationController
                        textoOpcion0.text = "チュートリアルをスキップ [スタート]";
                        textoOpcion0.font = japaneseFont;

                        textoOpcion1.text = "起きる <sprite=13>";
                        textoOpcion1.font = japaneseFont;

                        textoOpcion8.text = "<sprite=13>";
                        textoOpcion8.font = japaneseFont;

                        textoOpcion9.text = "<sprite=13> を押す";
                        textoOpcion9.font = japaneseFont;

                        textoOpcion10.text = "<sprite=13>";
                        textoOpcion10.font = japaneseFont;
                        break;
                }

                textGetUp.text = "オイ、起きろ！ アレを見てみろ！";
                textGetUp.font = japaneseFont;

                textNoTimeToWaste.text = "農場の真ん中になんカァ現れたぞ、いい雰囲気じゃなさそうだったがな。";
                textNoTimeToWaste.font = japaneseFont;

                textoOpcion2.text = "調べに行った方がいい。";
                textoOpcion2.font = japaneseFont;

                textoOpcion4.text = "オォ、やっとキミを間近で見ることができた！ あの小さなボートを修理して海に出られるとでも思ったカボ？";
                textoOpcion4.font = japaneseFont;

                textoOpcion5.text = "ワタシが用意した課題をクリアするまで、リトルペットが帰してはくれないカボ。";
                textoOpcion5.font = japaneseFont;

                textoOpcion6.text = "幸運を祈る・・・ それしか道はない。 さぁ、ワタシの元へ輝くコインを持ってくるカボ。";
                textoOpcion6.font = japaneseFont;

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
                // Japanese Resume has the smallest width of any branch, 482.589 at x -162.066 and
                // size 278.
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

                // Single-character quality labels in the shared low, medium and high order.
                List<string> graphicsOptionsJP = new List<string> { "低", "中", "高" };
                UpdateDropdownOptions(dropdownGraphics, graphicsOptionsJP);

                foreach (TMP_Text texto in dropdownGraphics.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = japaneseFont;
                }

                List<string> controlOptionsJP = new List<string> { "キーボード & マウス", "Xbox コントローラー", "PlayStation コントローラー" };
                UpdateDropdownOptions(controlDropdown, controlOptionsJP);

                foreach (TMP_Text texto in controlDropdown.GetComponentsInChildren<TMP_Text>(true))
                {
                    texto.font = japaneseFont;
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

                //-------------------------------------------------------MONSTER NOTES--------------------------------------------------

                monsterNote1.text = "この怪物は盲目のように見えるが、近くにいる生き物を不気味なほど正確に探知できる。 四つん這いで素早く移動し、通り過ぎる際に大きな音を発する。 獲物を待ち伏せした後は素早く木々の間に隠れる。";
                // Notes use japaneseFontMonsterNote, which keeps them on a different asset from
                // the short labels.
                monsterNote1.font = japaneseFontMonsterNote;

                monsterNote2.text = "ベッドの下には何かが潜んでいる。 まるで自分の影のようだ。 長い間、家の中にいると”それ”はゆっくりとボクに向かって歩いてくる。 近づくにつれ、ボクの気力が奪われていくのを感じる。";
                monsterNote2.font = japaneseFontMonsterNote;

                monsterNote3.text = "とっても不吉なピエロで、本当に気味の悪い笑みを浮かべている。 夜の暗闇から彼の不気味なメロディーが聞こえてくる。 なぜだか分からないが、彼はボクに赤い風船を差し出そうとしている。";
                monsterNote3.font = japaneseFontMonsterNote;

                monsterNote4.text = "別のピエロに出会ったが、こっちは悲しそうな感じだ。 彼の泣き声が暗闇に響き、悲しいメロディーが辺りを満たしている。 風船をなくしてしまったようだ。";
                monsterNote4.font = japaneseFontMonsterNote;

                monsterNote5.text = "一見、無邪気でかわいいシカのように見えるが、近づくと恐ろしい生き物に変身する。 容赦なく歩くその姿は特に夜間では脅威となる。";
                monsterNote5.font = japaneseFontMonsterNote;

                monsterNote6.text = "水辺で人懐っこいカエルに出会った。 視力はあまりよくないようだが、水を多く運ぶのを手伝ってくれる。";
                monsterNote6.font = japaneseFontMonsterNote;

                monsterNote7.text = "この小さなカラスは光るものが好きみたいだ。 ボクのところに来て以来、農場のあちこちでコインを見つけるのをやめない。";
                monsterNote7.font = japaneseFontMonsterNote;

                monsterNote8.text = "なんと好奇心旺盛な動物が農場に忍び込んできたことやら！ 人懐っこそうだな。 ボクの後をついてくるようになってから、元気が湧いてきた。";
                monsterNote8.font = japaneseFontMonsterNote;

                monsterNote9.text = "このコウモリはとても遊び好きだ。 夜になると金切り声をあげてシカの存在を知らせてくれる。";
                monsterNote9.font = japaneseFontMonsterNote;

                monsterNoteAlbino.text = "このアルビノのシカはコケとツルに覆われている。 ボクを追いかけることはなく、我が道を行くようだが、だからといって危険であることに変わりはない。";
                monsterNoteAlbino.font = japaneseFontMonsterNote;

                monsterNoteOctopus.text = "タコがボートの近くに潜み、攻撃するための絶好のタイミングを待っている。 それでも注意深く動けば簡単にかわすことができそうだ。";
                monsterNoteOctopus.font = japaneseFontMonsterNote;

                //-------------------CHALLANGES----------------------------------

                challenge1_1.text = "さまよう魂を捕まえる";
                challenge1_1.font = japaneseFont;

                challenge2_1.text = "青い魚を釣る";
                challenge2_1.font = japaneseFont;

                challenge2_2.text = "オレンジ色の魚を釣る";
                challenge2_2.font = japaneseFont;

                challenge2_3.text = "緑の魚を釣る";
                challenge2_3.font = japaneseFont;

                challenge3_1.text = "木の枝を拾う";
                challenge3_1.font = japaneseFont;

                challenge3_2.text = "枯れた根っこを拾う";
                challenge3_2.font = japaneseFont;

                challenge4_1.text = "ウォーブルベリーを収穫";
                challenge4_1.font = japaneseFont;

                challenge4_2.text = "スイートキャベツを収穫";
                challenge4_2.font = japaneseFont;

                challenge4_3.text = "メランコリックヒマワリを収穫";
                challenge4_3.font = japaneseFont;

                challenge4_4.text = "キャラメリゼパイナップルを収穫";
                challenge4_4.font = japaneseFont;

                challenge4_5.text = "ジューシーキュウリを収穫";
                challenge4_5.font = japaneseFont;

                canUseBoatText.text = "ボートが使えるようになった";
                canUseBoatText.font = japaneseFont;

                ridOctopusText.text = "まずはタコを取り除こう";
                ridOctopusText.font = japaneseFont;
                break;
        }
        // The listeners are re-added only after every dropdown rebuild in the chosen case, so the
        // value assignments inside UpdateDropdownOptions could not reach them. Because
        // RemoveAllListeners ran at the top, each call ends with one code-added copy of each
        // handler rather than adding a new one every time.
        controlDropdown.onValueChanged.AddListener(OnControlDropdownValueChanged);
        languageDropdown.onValueChanged.AddListener(OnLanguageDropdownValueChanged);
    }

    /// <summary>
    /// Replaces a dropdown's entries with options while trying to keep the selected index, then
    /// refreshes the caption. UpdateTexts calls it for both the graphics and the control dropdowns
    /// in every language case.
    /// </summary>
    private void UpdateDropdownOptions(TMP_Dropdown dropdown, List<string> options)
    {
        // Read before ClearOptions so the selection can be restored once the entries have been
        // replaced.
        int currentValue = dropdown.value;
        dropdown.ClearOptions();
        // AddOptions turns each string into one entry, in list order. List position i becomes the
        // index the dropdown reports for that entry.
        dropdown.AddOptions(options);

        // The index is kept only if it still points inside the new list. With three options, a
        // current value of 2 is restored as 2, while a value of 3 or more falls back to 0. An
        // empty list always ends at 0.
        if (currentValue < options.Count)
        {
            // Assigning value raises onValueChanged when it differs from the dropdown's stored
            // value. For the control and language dropdowns, UpdateTexts has already detached its
            // own handlers, but any other listeners on the dropdown still run.
            dropdown.value = currentValue;
        }
        else
        {
            // The fallback to the first entry keeps the dropdown pointing at an existing option
            // when the previous index would be out of range.
            dropdown.value = 0;
        }

        // Redraws the caption from the entry at the current index. The caption then shows the new
        // wording even when the value assignment above changed nothing and raised no event.
        dropdown.RefreshShownValue();
    }
}
