using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Rumbles the current gamepad for a fixed time when the player enters this trigger.
/// </summary>
public class TriggerVibration : MonoBehaviour
{
    public float vibrationDuration = 0.5f;
    public float leftMotorStrength = 0.5f;
    public float rightMotorStrength = 0.5f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);
            // A second entry before the timer ends cancels the earlier stop, so it cannot cut the
            // newer rumble short.
            CancelInvoke("StopVibration");
            Invoke("StopVibration", vibrationDuration);
        }
    }

    private void StopVibration()
    {
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }
}
