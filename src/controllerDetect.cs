using UnityEngine;
using UnityEngine.InputSystem;

public class controllerDetect : MonoBehaviour
{
    public bool controllerDetected;
    public float timeDetect;

    // Update is called once per frame
    void Update()
    {
        // Kept between -1 and 3, so after a press it stays detected for about 2.9 seconds.
        timeDetect = Mathf.Clamp(timeDetect, -1, 3);
        timeDetect -= Time.deltaTime;
        // Check if a button was pressed this frame on the current gamepad
        if (Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame || Gamepad.current != null && Gamepad.current.buttonEast.wasPressedThisFrame)
        {

            timeDetect = 3;
        }
        if (timeDetect > 0.1)
        {
            controllerDetected = true;
        }
        else
        {
            controllerDetected = false;
        }
    }
}
