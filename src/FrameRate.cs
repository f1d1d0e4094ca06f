using UnityEngine;

public class FrameRate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Caps the frame rate at the monitor's refresh rate.
        Application.targetFrameRate = Screen.currentResolution.refreshRate;
    }
}
