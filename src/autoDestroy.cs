/*
 * After destroyTime seconds from each enable, this either deactivates or destroys the object;
 * setActive takes precedence when both flags are set, and with neither flag nothing happens.
 */
using UnityEngine;

public class autoDestroy : MonoBehaviour
{
    public float destroyTime;

    public bool setActive;
    public bool destroy;

    void OnEnable()
    {
        if (setActive)
        {
            Invoke("SetActiveObj", destroyTime);
        }
        else if (destroy)
        {
            Invoke("DestroyObj", destroyTime);
        }
    }

    void SetActiveObj()
    {
        gameObject.SetActive(false);
    }

    void DestroyObj()
    {
        Destroy(gameObject);
    }
}
