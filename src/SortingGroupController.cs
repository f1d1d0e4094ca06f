using UnityEngine;
using UnityEngine.Rendering;

public class SortingGroupController : MonoBehaviour
{
    private SortingGroup sortingGroup;
    private Camera mainCamera;
    public bool addOffset;
    public float offSet;
    void Start()
    {
        // Get the SortingGroup component on this object
        sortingGroup = GetComponent<SortingGroup>();
        mainCamera = Camera.main;
    }

    /// <summary>
    /// Nearer objects draw on top; each unit of depth is 100 sorting steps.
    /// </summary>
    void Update()
    {
            if (sortingGroup != null && mainCamera != null)
        {
            // Use the Z position of the object's root to control the sorting order
            float zPosition = transform.position.z - mainCamera.transform.position.z;

            if (!addOffset)
            {
                // 2.5 units in front of the camera gives order -250.
                sortingGroup.sortingOrder = Mathf.RoundToInt(zPosition * -100); // Adjust scale as needed
            }
            else
            {
                // The offset is added after scaling, so 10 shifts order by ten steps.
                sortingGroup.sortingOrder = Mathf.RoundToInt(zPosition * -100 + offSet); // Adjust scale as needed
            }
            
        }
    }
}
