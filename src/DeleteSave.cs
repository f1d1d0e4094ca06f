/*
 * Resets saved progress in two ways. While its button is the EventSystem's selected object,
 * holding space, the left mouse button, the gamepad south button or a pointer press fills
 * progressSlider over holdTime seconds; ExecuteAction then clears PlayerPrefs but restores four
 * settings keys. Separately, holding the Delete key for holdingTime seconds clears every
 * PlayerPrefs key. Both paths play source and reload the current scene 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class DeleteSave : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Button button;
    public Slider progressSlider;
    public float holdTime = 5f;
    /// <summary>
    /// Threshold for the Delete-key path only, which counts frame time in holdTimer instead of
    /// measuring from holdStartTime.
    /// </summary>
    public float holdingTime = 6f;
    private bool isHolding = false;
    private float holdStartTime;
    public AudioSource source;
    

    public float holdTimer = 0f;

    void Update()
    {
        // When focus moves to another control, the else branch cancels any hold in progress and
        // empties the slider.
        if (EventSystem.current.currentSelectedGameObject == button.gameObject)
        {
            if (isHolding)
            {
                // Example: 2.5 s into a 5 s hold, the slider shows 0.5. Progress is computed
                // before this frame's input is read, so a hold started this frame shows progress
                // from the next frame.
                float elapsedTime = Time.time - holdStartTime;
                float normalizedValue = Mathf.Clamp01(elapsedTime / holdTime);
                progressSlider.value = normalizedValue;
                 if (elapsedTime >= holdTime)
                {
                    ExecuteAction();
                    isHolding = false;
                    progressSlider.value = 0f;
                }
            }
            // Each device is read only when present, so a gamepad-only player can still hold.
            if ((Keyboard.current != null && Keyboard.current.spaceKey.isPressed) || 
                (Mouse.current != null && Mouse.current.leftButton.isPressed) || 
                (Gamepad.current != null && Gamepad.current.buttonSouth.isPressed))
            {
                if (!isHolding)
                {
                    StartHolding();
                }
            }
            else
            {
                if (isHolding)
                {
                    StopHolding();
                }
            }
        }
        else
        {
            if (isHolding)
            {
                StopHolding();
            }
        }

        // Runs whatever is selected. Releasing Delete zeroes holdTimer, so the key must be held
        // without a break.
        if (Input.GetKey(KeyCode.Delete))
        {
            holdTimer += Time.deltaTime;
            if (holdTimer >= holdingTime)
            {
                // Unlike ExecuteAction, this path keeps no settings keys.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
                source.Play();
                holdTimer = 0f;
                Invoke("RestartScene", 0.2f);
            }
        }
        else
        {
            holdTimer = 0f;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartHolding();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopHolding();
    }

    public void StartHolding()
    {
        isHolding = true;
        holdStartTime = Time.time;
    }

    public void StopHolding()
    {
        isHolding = false;
        progressSlider.value = 0f;
    }

    void ExecuteAction()
    {
        // The four values are read before DeleteAll and written back after it, so graphics,
        // language, control scheme and first-run state survive the reset. If FirstTime was absent,
        // it is stored as 0, which MainMenuSelectScheme treats as not being a first run.
        int lvlGraphics = PlayerPrefs.GetInt("graphicsQuality", 2);
        int lvlLanguages = PlayerPrefs.GetInt("selectedLanguage", 0);
        int selectedControlScheme = PlayerPrefs.GetInt("SelectedOption", 0);
        int firsTime = PlayerPrefs.GetInt("FirstTime", 0);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("selectedLanguage", lvlLanguages);
        PlayerPrefs.SetInt("SelectedOption", selectedControlScheme);
        PlayerPrefs.SetInt("FirstTime", firsTime);
        PlayerPrefs.SetInt("graphicsQuality", lvlGraphics);
        PlayerPrefs.Save();
        source.Play();
        // The 0.2 s delay lets the sound start before the reload. The string must match
        // RestartScene's name.
        Invoke("RestartScene", 0.2f);
    }

    void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
