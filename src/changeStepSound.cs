/*
 * When the Player enters this trigger, the footSteps surface flags chosen in the inspector are
 * set; all three are cleared on exit.
 */
using UnityEngine;

public class changeStepSound : MonoBehaviour
{
    public footSteps footSteps;

    public bool isWood;
    public bool isCropDirt;
    public bool isStone;

    void OnTriggerEnter(Collider other)
    {
        
        if(other.CompareTag("Player"))
        {
            if(isWood)
            {
                footSteps.onWood = true;
            }
            if(isCropDirt)
            {
                footSteps.onCropDirt = true;
            }
            if(isStone)
            {
                footSteps.onStone = true;
            }

        }
        
    }
    
    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            // Exit clears every surface flag, not only this zone's, so leaving one zone while
            // still inside an overlapping one drops that zone's flag too.
            footSteps.onWood = false;
            footSteps.onCropDirt = false;
            footSteps.onStone = false;
        }
    }
}
