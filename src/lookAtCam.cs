using UnityEngine;

/// <summary>
/// Billboards the object by matching the camera's forward direction, not by pointing at its
/// position.
/// </summary>
public class lookAtCam : MonoBehaviour
{
    public GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        transform.rotation = Quaternion.LookRotation(cam.transform.forward);
    }
}
