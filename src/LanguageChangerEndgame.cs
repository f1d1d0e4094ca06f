/*
 * Localizes the six labels of the end-of-game screen. At start it reads the language index stored
 * under selectedLanguage and, if one exists, rewrites every label's text and font for that
 * language. Indices 0 to 8 each set all six texts and fonts. The Cyrillic cases share russianFont,
 * the Latin ones share regularFont, and Turkish, Chinese and Japanese each have their own asset.
 * DeleteSave carries this same key across a progress reset.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageChangerEndgame : MonoBehaviour
{
    /// <summary>
    /// Every case assigns both text and font to all six labels, so all six references must be set
    /// in the inspector.
    /// </summary>
    public TMP_Text survived_Text;
    public TMP_Text time_Text;
    public TMP_Text coins_Text;
    public TMP_Text menu_Text;
    public TMP_Text youSurvivedNightmare;
    public TMP_Text theNightmare;
    
    /// <summary>
    /// Same key name that DeleteSave reads and restores, so the language choice persists through a
    /// reset.
    /// </summary>
    private const string selectedLanguageKey = "selectedLanguage";

    /// <summary>
    /// A label is drawn with whichever asset its case assigns, so each asset needs glyphs for every
    /// string written with it, or TextMeshPro shows missing characters.
    /// </summary>
    public TMP_FontAsset regularFont;
    public TMP_FontAsset russianFont;
    public TMP_FontAsset turkishFont;
    public TMP_FontAsset chineseFont;
    public TMP_FontAsset japaneseFont;

    void Start()
    {
        // With no saved key, the labels keep the text and font they were authored with.
        if (PlayerPrefs.HasKey(selectedLanguageKey))
        {
           int savedOption = PlayerPrefs.GetInt(selectedLanguageKey);
            OnDropdownValueChanged(savedOption);
        }
    }

   private void OnDropdownValueChanged(int index)
    {
        // Writes back the index it receives. When called from Start, that is the value just read,
        // so the stored value stays the same.
        PlayerPrefs.SetInt(selectedLanguageKey, index);
        PlayerPrefs.Save();
        // An index outside 0 to 8 matches no case, so the texts and fonts stay as authored even
        // though the index has just been saved.
        switch (index)
        {
            // The Ukrainian text uses russianFont, the same asset as case 2.
            case 0: // Українська
                survived_Text.text = "ТИ ВИЖИВ";
                survived_Text.font = russianFont;
                time_Text.text = "ПЕРЕЖИТО ЧАСУ:";
                time_Text.font = russianFont;
                coins_Text.text = "ВСЬОГО МОНЕТ ЗАРОБЛЕНО:";
                coins_Text.font = russianFont;
                menu_Text.text = "МЕНЮ";
                menu_Text.font = russianFont;
                youSurvivedNightmare.text = "ТИ ПЕРЕЖИВ";
                youSurvivedNightmare.font = russianFont;
                theNightmare.text = "КОШМАР";
                theNightmare.font = russianFont;
                break;
            // The Spanish, French, Portuguese and German cases all use regularFont, so that one
            // asset carries accented letters such as é, ú, ê and Ü for all of them.
            case 1: // Español
                survived_Text.text = "HAS SOBREVIVIDO";
                survived_Text.font = regularFont;
                time_Text.text = "TIEMPO SOBREVIVIDO:";
                time_Text.font = regularFont;
                coins_Text.text = "MONEDAS GANADAS:";
                coins_Text.font = regularFont;
                menu_Text.text = "Menú";
                menu_Text.font = regularFont;
                youSurvivedNightmare.text = "HAS SOBREVIVIDO";
                youSurvivedNightmare.font = regularFont;
                theNightmare.text = "A LA PESADILLA";
                theNightmare.font = regularFont;
                break;
            case 2: // Русский
                survived_Text.text = "ТЫ ВЫЖИЛ";
                survived_Text.font = russianFont;
                time_Text.text = "ПЕРЕЖИТО ВРЕМЕНИ:";
                time_Text.font = russianFont;
                coins_Text.text = "ВСЕГО ЗАРАБОТАНО МОНЕТ:";
                coins_Text.font = russianFont;
                menu_Text.text = "МЕНЮ";
                menu_Text.font = russianFont;
                youSurvivedNightmare.text = "ТЫ ПЕРЕЖИЛ";
                youSurvivedNightmare.font = russianFont;
                theNightmare.text = "КОШМАР";
                theNightmare.font = russianFont;
                break;
            case 3: // Français
                survived_Text.text = "Tu as survécu";
                survived_Text.font = regularFont;
                time_Text.text = "Temps survécu:";
                time_Text.font = regularFont;
                coins_Text.text = "Total de pièces obtenues:";
                coins_Text.font = regularFont;
                menu_Text.text = "Menu";
                menu_Text.font = regularFont;
                youSurvivedNightmare.text = "Tu as survécu";
                youSurvivedNightmare.font = regularFont;
                theNightmare.text = "Au Cauchemar";
                theNightmare.font = regularFont;
                break;
            case 4: // Português
                survived_Text.text = "Você sobreviveu";
                survived_Text.font = regularFont;
                time_Text.text = "Tempo sobrevivido:";
                time_Text.font = regularFont;
                coins_Text.text = "Total de moedas ganhas:";
                coins_Text.font = regularFont;
                menu_Text.text = "Menu";
                menu_Text.font = regularFont;
                youSurvivedNightmare.text = "Você sobreviveu";
                youSurvivedNightmare.font = regularFont;
                theNightmare.text = "ao Pesadelo";
                theNightmare.font = regularFont;
                break;
            case 5: // Deutsch
                survived_Text.text = "Du hast Überlebt";
                survived_Text.font = regularFont;
                time_Text.text = "Überlebte Zeit:";
                time_Text.font = regularFont;
                coins_Text.text = "Münzen insgesamt gesammelt:";
                coins_Text.font = regularFont;
                menu_Text.text = "Menü";
                menu_Text.font = regularFont;
                youSurvivedNightmare.text = "Du hast Überlebt";
                youSurvivedNightmare.font = regularFont;
                theNightmare.text = "den Albtraum";
                theNightmare.font = regularFont;
                break;
            case 6: // Turkish
                survived_Text.text = "Hayatta kaldın".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                survived_Text.font = turkishFont;
                time_Text.text = "Hayatta Kaldığın Süre:".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                time_Text.font = turkishFont;
                coins_Text.text = "Kazandığın toplam para:".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                coins_Text.font = turkishFont;
                menu_Text.text = "Menü".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                menu_Text.font = turkishFont;
                youSurvivedNightmare.text = "Kabus modunda".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                youSurvivedNightmare.font = turkishFont;
                theNightmare.text = "Hayatta kaldın".ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                theNightmare.font = turkishFont;
                break;
            case 7: // Chinese
                // The Chinese and Japanese strings are written as literals with their own font
                // assets, with no case conversion.
                survived_Text.text = "你活下去了";
                survived_Text.font = chineseFont;
                time_Text.text = "存活时间：";
                time_Text.font = chineseFont;
                coins_Text.text = "总计硬币获得：";
                coins_Text.font = chineseFont;
                menu_Text.text = "菜单";
                menu_Text.font = chineseFont;
                youSurvivedNightmare.text = "你在梦魇中";
                youSurvivedNightmare.font = chineseFont;
                theNightmare.text = "绽放";
                theNightmare.font = chineseFont;
                break;
            case 8: // Japanese
                survived_Text.text = "生還した！";
                survived_Text.font = japaneseFont;
                time_Text.text = "生存時間:";
                time_Text.font = japaneseFont;
                coins_Text.text = "コイン獲得数:";
                coins_Text.font = japaneseFont;
                menu_Text.text = "メニュー";
                menu_Text.font = japaneseFont;
                youSurvivedNightmare.text = "生還した！";
                youSurvivedNightmare.font = japaneseFont;
                theNightmare.text = "悪夢から";
                theNightmare.font = japaneseFont;
                break;
        }
    }
}
