/*
 * Makes the cabin see-through while the player is inside the trigger volume and restores it after
 * they leave. Entering sets each animator's inside flag and swaps fade materials onto the front,
 * both roof pieces and the door. Leaving clears the flags and puts the opaque materials back 0.3 s
 * later through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpzoneHouse : MonoBehaviour
{

    public GameObject cabinFront;
    public Animator cabinFrontAnim;
    public Material cabinFrontOpaque;
    public Material cabinFrontFade;

    public GameObject cabinRoof1, cabinRoof2;
    public Animator cabinRoofAnim;
    public Material cabinRoofOpaque;
    public Material cabinRoofFade;
    
    public GameObject cabinDoor;
    public Animator cabinDoorAnim;
    public Material cabinDoorOpaque;
    public Material cabinDoorFade;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Cancels a pending leaveHouse, so a quick exit and re-entry does not swap opaque
            // materials back in while the player is inside.
            StopAllCoroutines();
            cabinFrontAnim.SetBool("inside", true);
            cabinFront.GetComponent<MeshRenderer>().material = cabinFrontFade;
            
            cabinRoofAnim.SetBool("inside", true);
            cabinRoof1.GetComponent<MeshRenderer>().material = cabinRoofFade;
            cabinRoof2.GetComponent<MeshRenderer>().material = cabinRoofFade;

            cabinDoorAnim.SetBool("inside", true);
            cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorFade;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            cabinFrontAnim.SetBool("inside", false);
            cabinRoofAnim.SetBool("inside", false);
            cabinDoorAnim.SetBool("inside", false);
            StartCoroutine(leaveHouse());
        }
    }

    /// <summary>
    /// The opaque swap is delayed by 0.3 s, while the animators are told at once that inside is
    /// false.
    /// </summary>
    IEnumerator leaveHouse()
    {
        yield return new WaitForSeconds(0.3f);
        cabinFront.GetComponent<MeshRenderer>().material = cabinFrontOpaque;
        cabinRoof1.GetComponent<MeshRenderer>().material = cabinRoofOpaque;
        cabinRoof2.GetComponent<MeshRenderer>().material = cabinRoofOpaque;
        cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorOpaque;
    }

}
