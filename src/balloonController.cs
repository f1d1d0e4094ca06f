/*
 * Each frame this sets two animator bools from the CharacterController velocity and the
 * playerControllerScript isMovingLeft flag, and clears both when horizontal speed is at most 0.25.
 */
using UnityEngine;


public class balloonController : MonoBehaviour
{

    public CharacterController playerController;
    public playerController playerControllerScript;
    public Animator anim;

    void Start()
    {

    }

    void Update()
    {
        float horizontalVelocity = playerController.velocity.x;

        // While moving, the two bools are always opposite: isMovingLeft false sets movingLeft
        // true, and isMovingLeft true sets movingRight true.
        if (playerController.velocity.magnitude > 0 && Mathf.Abs(horizontalVelocity) > 0.25f)
        {
            if (playerControllerScript.isMovingLeft == false)
            {
                anim.SetBool("movingLeft", true);
            }
            else
            {
                anim.SetBool("movingLeft", false);
            }
            if (playerControllerScript.isMovingLeft == true)
            {
                anim.SetBool("movingRight", true);
            }
            else
            {
                anim.SetBool("movingRight", false);
            }
        }
        else
        {
            anim.SetBool("movingLeft", false);
            anim.SetBool("movingRight", false);
        }
    }
}
