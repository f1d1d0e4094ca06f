/*
 * Plays the crowFly animation state as soon as the object starts.
 */
using UnityEngine;

public class crowFlying : MonoBehaviour
{
    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("crowFly");
    }
}
