using UnityEngine;
using UnityEngine.UI;

public class timerActivate : MonoBehaviour
{
    public GameObject objectToActivate;
    private Toggle toggle;
    public bool isCheck;
    
    void Start()
    {
        // Display mode: shown only when the saved value is 1; a missing key reads 0, so hidden.
        if (isCheck)
        {
            if (PlayerPrefs.GetInt("timerIsActived") == 1)
        {
            
            objectToActivate.SetActive(true);

        }
        else
        {

            objectToActivate.SetActive(false);
        }
        }

        if (!isCheck)
        {
            // Get the Toggle component on this GameObject
        toggle = GetComponent<Toggle>();

        // Set the toggle based on the saved preference (or default to false if no preference is saved)
        if (PlayerPrefs.HasKey("timerIsActived"))
        {
            bool isToggleOn = PlayerPrefs.GetInt("timerIsActived") == 1;
            // Set before the listener is attached, so the saved state is not written back on load.
            toggle.isOn = isToggleOn;
        }

        // Add a listener to call OnToggleValueChanged when the toggle value changes
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
        
        }
        
    }

    // Called when the toggle value changes
    void OnToggleValueChanged(bool isOn)
    {
        // Apply the change and save the preference
        objectToActivate.SetActive(isOn);
        // Key must match the one read above, spelling included.
        PlayerPrefs.SetInt("timerIsActived", isOn ? 1 : 0);
    }
}
