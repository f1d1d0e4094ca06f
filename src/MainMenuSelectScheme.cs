/*
 * Shows a control-scheme chooser only on the first run. Awake reads FirstTime (default 1) to
 * decide whether the panel stays active. When the panel is shown, Start restores the saved scheme
 * into the dropdown and, after half a second, moves controller focus to controlsFirstButton. Each
 * of the three buttons stores scheme 0, 1 or 2, hides the panel and clears the first-run flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class MainMenuSelectScheme : MonoBehaviour
{
    public AudioSource click;
    public TMP_Dropdown dropdown;
    public Button buttonOpcion1;
    public Button buttonOpcion2;
    public Button buttonOpcion3;

    public GameObject controlsFirstButton;
    public GameObject mainMenuFirstButton;

    private const string SelectedOptionKey = "SelectedOption";
    private const string FirstTimeKey = "FirstTime";

    public void Awake()
    {
        // An absent key counts as a first run.
        if (PlayerPrefs.GetInt(FirstTimeKey, 1) == 1)
        {
            gameObject.SetActive(true);
        }
        else
        {
            dropdown.value = PlayerPrefs.GetInt(SelectedOptionKey, 0); // Start won't run to set it
            gameObject.SetActive(false);
        }
    }
    private void Start()
    {

        StartCoroutine(setSelectedButton());
        buttonOpcion1.onClick.AddListener(delegate { OnButtonOpcion1Clicked(); });
        buttonOpcion2.onClick.AddListener(delegate { OnButtonOpcion2Clicked(); });
        buttonOpcion3.onClick.AddListener(delegate { OnButtonOpcion3Clicked(); });

        // Without a saved option, scheme 0 is stored, so the key always exists once Start has run.
        if (PlayerPrefs.HasKey(SelectedOptionKey))
        {
            int savedOption = PlayerPrefs.GetInt(SelectedOptionKey);
            SetSelectedOption(savedOption);
        }
        else
        {
            SetSelectedOption(0);
        }
    }

    public void OnButtonOpcion1Clicked()
    {
        SetSelectedOption(0);
        // Deactivating the panel also stops the focus coroutine if its half-second wait has not
        // finished yet.
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(FirstTimeKey, 0);
        click.Play();
    }

    public void OnButtonOpcion2Clicked()
    {
        SetSelectedOption(1);
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(FirstTimeKey, 0);
        click.Play();
    }

    public void OnButtonOpcion3Clicked()
    {
        SetSelectedOption(2);
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(FirstTimeKey, 0);
        click.Play();
    }

    void SetSelectedOption(int index)
    {
        // Clearing the selection first forces the EventSystem to process mainMenuFirstButton as a
        // new selection even when it is already selected, since selecting the current object again
        // is ignored.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(mainMenuFirstButton);
        PlayerPrefs.SetInt(SelectedOptionKey, index);
        PlayerPrefs.Save();
        // Setting the dropdown's value fires its onValueChanged listeners whenever the value
        // actually changes.
        dropdown.value = index;
    }

    private IEnumerator setSelectedButton()
    {
        // By the time this wait ends, Start has already selected mainMenuFirstButton through
        // SetSelectedOption, so focus is then moved to controlsFirstButton instead.
        yield return new WaitForSeconds(0.5f);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(controlsFirstButton);
    }
}
