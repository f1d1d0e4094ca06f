using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Cinemachine;

/// <summary>
/// The lethal part of a tentacle: touching it kills the player, opens the game over panel and gives
/// gamepad feedback.
/// </summary>
public class tentacleDeath : MonoBehaviour
{
    public playerController playerController;
    public GameObject gameOverPanel;
    public GameObject retryFirstButton;
    public GameObject tentacle;
    public float vibrationDuration = 0.45f; // Duração da vibração em segundos
    public float leftMotorStrength = 1f; // Intensidade da vibração do motor esquerdo
    public float rightMotorStrength = 1f; // Intensidade da vibração do motor direito
    public CinemachineImpulseSource impulse;

    void OnEnable()
    {
        // Shakes the camera each time the object is enabled.
        impulse.GenerateImpulse(1.4f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            gameObject.GetComponent<AudioSource>().Play();
            Invoke("Vibration", 0.01f);
            playerController.isDeadInstantly = true;
            gameOverPanel.SetActive(true);
            // Selection is cleared first so that selecting the retry button registers as a new
            // selection and the gamepad focus lands on it.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(retryFirstButton);
            // The mouse cursor is shown 2.2 seconds after death.
            Invoke("cursorVisible", 2.2f);
        }

    }

    void Vibration()
    {
            // Verifica se o Gamepad está conectado
        if (Gamepad.current != null)
        {
            // Aplica vibração aos motores
            Gamepad.current.SetMotorSpeeds(leftMotorStrength, rightMotorStrength);

            // Desativa a vibração após a duração
            Invoke("StopVibration", vibrationDuration);
        }
    }

    // Método que interrompe a vibração dos motores
    void StopVibration()
    {
        // Verifica se o Gamepad está conectado
        if (Gamepad.current != null)
        {
            // Interrompe a vibração dos motores
            Gamepad.current.SetMotorSpeeds(0f, 0f);
        }
    }

    void cursorVisible()
    {
        Cursor.visible = true;
    }
}
