/*
 * Marks the cabin as a safe zone. On entry it stops the enemy and the wendigo from following, and
 * the albino wendigo too in nightmare mode. It also swaps the cabin front, roof and door to fade
 * materials, sets their "inside" animator bools, tells the opossum the player is home and sets the
 * clown note's "outside" bool to false. On exit it turns following back on for the enemy and the
 * wendigo only, clears those animation bools and restores the opaque materials 0.3 s later through
 * leaveHouse. OnTriggerStay keeps the fireplace "Inside" bool true while the player remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class safeZone : MonoBehaviour
{
    public Animator fireplaceAnim;

    public GameObject enemy;

    public GameObject wendigo;

    public GameObject albinoWendigo;
    public bool isNightmare;

    public GameObject cabinFront;
    public Animator cabinFrontAnim;
    public Material cabinFrontOpaque;
    public Material cabinFrontFade;

    public GameObject cabinRoof;
    public Animator cabinRoofAnim;
    public Material cabinRoofOpaque;
    public Material cabinRoofFade;

    public GameObject cabinDoor;
    public Animator cabinDoorAnim;
    public Material cabinDoorOpaque;
    public Material cabinDoorFade;

    public Animator clownNoteAnim;

    public OpossumFollow opossumFollow;

    public bool inside;

    //Cuando estoy en el trigger de la zona segura, la hoguera se enciende y el enemigo se desactiva su seguimiento
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Cancels a pending leaveHouse, so leaving and quickly returning cannot put the opaque
            // materials back while the player is inside.
            StopAllCoroutines();
            enemy.GetComponent<enemyController>().followPlayer = false;

            wendigo.GetComponent<wendigoController>().followPlayer = false;

            // The albino wendigo is only switched off here, never switched back on by this script.
            if (isNightmare && albinoWendigo.GetComponent<albinoWendigoController>().followPlayer)
            {
                albinoWendigo.GetComponent<albinoWendigoController>().followPlayer = false;
            }

            cabinFrontAnim.SetBool("inside", true);
            cabinFront.GetComponent<MeshRenderer>().material = cabinFrontFade;

            cabinRoofAnim.SetBool("inside", true);
            cabinRoof.GetComponent<MeshRenderer>().material = cabinRoofFade;

            cabinDoorAnim.SetBool("inside", true);
            cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorFade;

            opossumFollow.playerInHome = true;


            // The note may be unassigned or inactive, and both cases skip the animator call.
            if(clownNoteAnim != null)
            {
                if(clownNoteAnim.gameObject.activeInHierarchy)
                {
                    clownNoteAnim.SetBool("outside", false);
                }
            }

            inside = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            fireplaceAnim.SetBool("Inside", false);

            // Following is turned back on for these two whenever the player leaves, no matter what
            // state they had before entering.
            enemy.GetComponent<enemyController>().followPlayer = true;

            wendigo.GetComponent<wendigoController>().followPlayer = true;


            cabinFrontAnim.SetBool("inside", false);


            cabinRoofAnim.SetBool("inside", false);


            cabinDoorAnim.SetBool("inside", false);

            // Fade materials go on at once when entering, but the opaque ones come back only after
            // the 0.3 s delay.
            StartCoroutine(leaveHouse());

            opossumFollow.playerInHome = false;

            if (clownNoteAnim != null && clownNoteAnim.gameObject.activeInHierarchy)
            {
                if (clownNoteAnim.gameObject.activeInHierarchy)
                {
                    clownNoteAnim.SetBool("outside", true);
                }
            }

            inside = false;
        }
    }

    IEnumerator leaveHouse()
    {
        yield return new WaitForSeconds(0.3f);

        cabinFront.GetComponent<MeshRenderer>().material = cabinFrontOpaque;

        cabinRoof.GetComponent<MeshRenderer>().material = cabinRoofOpaque;

        cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorOpaque;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Written every physics step while the player stays inside, and cleared only by
            // OnTriggerExit.
            fireplaceAnim.SetBool("Inside", true);
        }
    }
}
