/*
 * Tilts a Cinemachine virtual camera's pitch between minRotation and maxRotation using the mouse
 * wheel or the gamepad right stick, and ties the lens field of view to that pitch so the two move
 * together. Input only changes targetRotation and targetFOV. Every frame, the transform and the
 * lens are then eased toward those targets.
 */
using UnityEngine;
using Cinemachine;
using UnityEngine.InputSystem;
public class CameraRotationScript : MonoBehaviour
{
    private CinemachineVirtualCamera virtualCamera;

    public float mouseRotationSpeed = 10f;
    public float gamepadRotationSpeed = 5f;
    public float minRotation = 15f;
    public float maxRotation = 45f;
    public float minFOV = 40f;
    public float maxFOV = 60f;
    public float smoothness = 0.5f;


    private float targetRotation;
    private float targetFOV;
    
    private float gamepadRightStickY;

    /// <summary>
    /// Starts at pitch 45 with the widest field of view, the pair the pitch-to-FOV mapping gives
    /// for 45 when maxRotation is 45.
    /// </summary>
    void Start()
    {
        virtualCamera = GetComponent<CinemachineVirtualCamera>();
        transform.eulerAngles = new Vector3(45f, 0f, 0f);
        targetRotation = 45f;
        targetFOV = maxFOV;
        virtualCamera.m_Lens.FieldOfView = maxFOV;
    }

    void Update()
    {
    if (Gamepad.current != null)
        {
        gamepadRightStickY = Gamepad.current.rightStick.y.ReadValue();
        }
            // The wheel is read through the legacy Input Manager, so that input handling must be
            // enabled alongside the Input System package.
            float mouseScrollDelta = Input.mouseScrollDelta.y;
            if (mouseScrollDelta != 0)
            {
                targetRotation += mouseScrollDelta * mouseRotationSpeed;
                targetRotation = Mathf.Clamp(targetRotation, minRotation, maxRotation);
            
                // Maps pitch onto 0..1 and then onto the FOV range. For example, a wheel step of
                // -1 at pitch 45 gives 35, the ratio (35-15)/30 ≈ 0.33 and a FOV of 40 + 20*0.33 ≈
                // 46.7.
                float rotationRatio = (targetRotation - minRotation) / (maxRotation - minRotation);
                targetFOV = Mathf.Lerp(minFOV, maxFOV, rotationRatio);
            }
        
            // The 0.1 threshold is a dead zone against stick drift. The subtraction means pushing
            // the stick up lowers the pitch, the opposite of scrolling up.
            if (Mathf.Abs(gamepadRightStickY) > 0.1f)
            {
                targetRotation -= gamepadRightStickY * gamepadRotationSpeed;
                targetRotation = Mathf.Clamp(targetRotation, minRotation, maxRotation);
            
                float rotationRatio = (targetRotation - minRotation) / (maxRotation - minRotation);
                targetFOV = Mathf.Lerp(minFOV, maxFOV, rotationRatio);
            }
        
            // With smoothness 0.5, each frame closes half of the remaining gap, so the easing
            // speed depends on the frame rate.
            float smoothedRotation = Mathf.Lerp(transform.eulerAngles.x, targetRotation, smoothness);
            transform.eulerAngles = new Vector3(smoothedRotation, transform.eulerAngles.y, transform.eulerAngles.z);

            float smoothedFOV = Mathf.Lerp(virtualCamera.m_Lens.FieldOfView, targetFOV, smoothness);
            virtualCamera.m_Lens.FieldOfView = smoothedFOV;
    }
}
