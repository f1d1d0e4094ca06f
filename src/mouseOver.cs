/*
 * Shows a shop item's details whenever this slot is hovered by the pointer or selected through UI
 * navigation: it fills the shared name and description labels with the text for the saved
 * language, copies the slot's sprite into a large icon, shows those panels and plays a tray
 * animation. UpdateBandeja then writes the amount line, either as an upgrade level or as a
 * quantity. Both methods read the "selectedLanguage" PlayerPrefs integer (0 to 8) each time, so a
 * language change takes effect on the next hover or select. The labels, icon and animator are
 * shared, so the most recently selected slot overwrites what another slot showed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Both pointer enter and UI selection route into Selected, so hovering with a mouse and moving
/// focus with a keyboard or gamepad give the same result.
/// </summary>
public class mouseOver : MonoBehaviour, IPointerEnterHandler, ISelectHandler
{
    public Animator bandejaPlay;
    public GameObject shopManager;
    public GameObject bigIcon;
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemDescription;
    /// <summary>
    /// Only UpdateBandeja writes this label's text and font; Selected only makes it visible.
    /// </summary>
    public TextMeshProUGUI itemAmount;

    /// <summary>
    /// Each name and description pair below is used by one selectedLanguage value in Selected:
    /// English 0, Español 1, Russian 2, French 3, Portuguese 4, German 5, Turkish 6, Chinese 7,
    /// Japanese 8.
    /// </summary>
    [Header("ITEM NAME LANGUAGES")]
    public string ItemNameEnglish;
    public string ItemNameEspañol;
    public string ItemNameRussian;
    public string ItemNameFrench;
    public string ItemNamePortuguese;
    public string ItemNameGerman;
    public string ItemNameTurkish;
    public string ItemNameChinese;
    public string ItemNameJapanese;

    [Header("ITEM DESCRIPTION LANGUAGES")]
    public string ItemDescriptionEnglish;
    public string ItemDescriptionEspañol;
    public string ItemDescriptionRussian;
    public string ItemDescriptionFrench;
    public string ItemDescriptionPortuguese;
    public string ItemDescriptionGerman;
    public string ItemDescriptionTurkish;
    public string ItemDescriptionChinese;
    public string ItemDescriptionJapanese;

    [Header("UPGRADE OR AMOUNT")]
    public bool useUpgrade;
    public bool useAmount;
    public string upgradeOrAmount;
    /// <summary>
    /// Printed with float.ToString, which follows the current culture, so 2.5 can show as "2,5" on
    /// some systems.
    /// </summary>
    public float numberLevel;
    /// <summary>
    /// Appended directly after the number with no separator, so any spacing must be part of this
    /// string.
    /// </summary>
    public string textBoxItemAmount;

    public TMP_FontAsset regularFont;
    /// <summary>
    /// Used for the amount line in the Latin-script languages, while the name and description lines
    /// use regularFont.
    /// </summary>
    public TMP_FontAsset regularFontNumbers;
    public TMP_FontAsset russianFont;
    public TMP_FontAsset turkishFont;
    public TMP_FontAsset chineseFont;
    public TMP_FontAsset japaneseFont;

    public void Selected()
    {
        //set text
        
        int selectedLanguage = PlayerPrefs.GetInt("selectedLanguage", 0);
        // With the key absent the default is 0; a stored value outside 0 to 8 matches no case, and
        // the labels keep the text and font from the previous selection.
        switch (selectedLanguage)
        {
            // The fonts chosen here should stay consistent with the same-numbered cases in
            // UpdateBandeja, because both switches style labels shown together.
            case 0:
                itemName.text = ItemNameEnglish;
                itemName.font = russianFont;
                itemDescription.text = ItemDescriptionEnglish;
                itemDescription.font = russianFont;
                break;
            case 1:
                itemName.text = ItemNameEspañol;
                itemName.font = regularFont;
                itemDescription.text = ItemDescriptionEspañol;
                itemDescription.font = regularFont;
                break;
            case 2:
                itemName.text = ItemNameRussian;
                itemName.font = russianFont;
                itemDescription.text = ItemDescriptionRussian;
                itemDescription.font = russianFont;
                break;
            case 3:
                itemName.text = ItemNameFrench;
                itemName.font = regularFont;
                itemDescription.text = ItemDescriptionFrench;
                itemDescription.font = regularFont;
                break;
            case 4:
                itemName.text = ItemNamePortuguese;
                itemName.font = regularFont;
                itemDescription.text = ItemDescriptionPortuguese;
                itemDescription.font = regularFont;
                break;
            case 5:
                itemName.text = ItemNameGerman;
                itemName.font = regularFont;
                itemDescription.text = ItemDescriptionGerman;
                itemDescription.font = regularFont;
                break;
            case 6:
                // The tr-TR culture applies Turkish casing, so "i" becomes "İ" rather than "I".
                // Only this case calls a method on the strings, so a null Turkish field throws
                // here instead of showing blank.
                itemName.text = ItemNameTurkish.ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                itemName.font = turkishFont;
                itemDescription.text = ItemDescriptionTurkish.ToUpper(new System.Globalization.CultureInfo("tr-TR"));
                itemDescription.font = turkishFont;
                break;
            case 7:
                itemName.text = ItemNameChinese;
                itemName.font = chineseFont;
                itemDescription.text = ItemDescriptionChinese;
                itemDescription.font = chineseFont;
                break;
            case 8:
                itemName.text = ItemNameJapanese;
                itemName.font = japaneseFont;
                itemDescription.text = ItemDescriptionJapanese;
                itemDescription.font = japaneseFont;
                break;
        }
        
        // Both this object and bigIcon need an Image component; the sprite reference is shared,
        // not duplicated.
        bigIcon.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
        //visulas
        bigIcon.SetActive(true);
        itemName.gameObject.SetActive(true);
        itemDescription.gameObject.SetActive(true);
        itemAmount.gameObject.SetActive(true);
        bandejaPlay.Play("bandejaMov3");

        // Called last so the amount line is refreshed with the same language as the name and
        // description that were just set.
        UpdateBandeja();
    }

    /// <summary>
    /// Public, so it can be re-run after numberLevel changes to refresh only the amount line
    /// without replaying the tray animation.
    /// </summary>
    public void UpdateBandeja()
    {
        // Reads the preference again instead of receiving it from Selected, so it also works when
        // called on its own.
        int selectedLanguage = PlayerPrefs.GetInt("selectedLanguage", 0);
        if(useUpgrade == true)
        {
            switch (selectedLanguage)
            {
                case 0:
                    itemAmount.text = "Прокачати рівень: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = russianFont;
                    break;
                case 1:
                    itemAmount.text = "Nivel de mejora: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 2:
                    itemAmount.text = "Прокачать уровень: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = russianFont;
                    break;
                case 3:
                    // Example: numberLevel 3 and textBoxItemAmount "/5" with language 3 give
                    // "Niveau: 3/5".
                    itemAmount.text = "Niveau: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 4:
                    itemAmount.text = "Nível de Melhoria: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 5:
                    itemAmount.text = "Verbesserungs level: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 6:
                    itemAmount.text = "Geliştirme seviyesi: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 7:
                    itemAmount.text = "升级等级：" + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = chineseFont;
                    break;
                case 8:
                    itemAmount.text = "アップグレードレベル: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = japaneseFont;
                    break;
            }
        }
        else if(useAmount == true)
        {
            switch (selectedLanguage)
            {
                case 0:
                    itemAmount.text = "Обсяг: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = russianFont;
                    break;
                case 1:
                    itemAmount.text = "Cantidad: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 2:
                    itemAmount.text = "Объем: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = russianFont;
                    break;
                case 3:
                    itemAmount.text = "Montant: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 4:
                    itemAmount.text = "Quantidade: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 5:
                    itemAmount.text = "Anzahl: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 6:
                    itemAmount.text = "Miktar: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = regularFontNumbers;
                    break;
                case 7:
                    itemAmount.text = "数量：" + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = chineseFont;
                    break;
                case 8:
                    itemAmount.text = "所持数: " + numberLevel.ToString() + textBoxItemAmount;
                    itemAmount.font = japaneseFont;
                    break;
            }
        }
    }

    /// <summary>
    /// Fired by the EventSystem when the pointer enters this object's raycast area.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        Selected();
    }

    /// <summary>
    /// Fired when the EventSystem sets this object as the selected UI element.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        Selected();
    }
}
