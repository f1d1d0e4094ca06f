/*
 * Works like UpzoneHouse for a cabin with a single roof piece, and also drives a fireplace
 * animator. Entering sets the cabin animators' inside flags and swaps in fade materials. Staying
 * sets the fireplace's Inside flag on each physics step. Leaving clears all the flags and brings
 * back the opaque materials after 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class houseLevel2 : MonoBehaviour
{

    public Animator fireplaceAnim;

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

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Stops a pending leaveHouse so a quick re-entry is not turned opaque again.
            StopAllCoroutines();
            cabinFrontAnim.SetBool("inside", true);
            cabinFront.GetComponent<MeshRenderer>().material = cabinFrontFade;
            
            cabinRoofAnim.SetBool("inside", true);
            cabinRoof.GetComponent<MeshRenderer>().material = cabinRoofFade;

            cabinDoorAnim.SetBool("inside", true);
            cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorFade;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The fireplace parameter is Inside with a capital I, unlike the cabin animators'
            // inside; animator parameter names are case-sensitive.
            fireplaceAnim.SetBool("Inside", false);
            cabinFrontAnim.SetBool("inside", false);
            cabinRoofAnim.SetBool("inside", false);
            cabinDoorAnim.SetBool("inside", false);
            StartCoroutine(leaveHouse());
        }
    }

    IEnumerator leaveHouse()
    {
        yield return new WaitForSeconds(0.3f);
        cabinFront.GetComponent<MeshRenderer>().material = cabinFrontOpaque;
        cabinRoof.GetComponent<MeshRenderer>().material = cabinRoofOpaque;
        cabinDoor.GetComponent<MeshRenderer>().material = cabinDoorOpaque;
    }

    /// <summary>
    /// Runs on every physics step while the player is in the trigger, so the fireplace flag is set
    /// again as long as they stay.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            fireplaceAnim.SetBool("Inside", true);
        }
    }
}
