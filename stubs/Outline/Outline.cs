// Stand-in for the outline add-on's global Outline component: it keeps whether it is on and its width.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public float OutlineWidth = 2f;
}
