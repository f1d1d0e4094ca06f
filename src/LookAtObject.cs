using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    /// <summary>
    /// Turns this object every frame to face transformPos, which must be assigned.
    /// </summary>
    public Transform transformPos;
    
    void Update()
    {
        // Make the object look at the target
        transform.LookAt(transformPos.position);
    }
}
