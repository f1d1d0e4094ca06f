using UnityEngine;
using TMPro;


public class UIhider : MonoBehaviour
{
     
    public Canvas canvas;
    private bool isVisible = true;
    
    void Update()
    {
        // The flag starts true while the canvas is shown, so the first press hides it; the flag
        // follows the canvas state.
        if(Input.GetKeyDown(KeyCode.P)){
            isVisible = !isVisible;
            if(isVisible){
                canvas.enabled = true;
            }else{
                canvas.enabled = false;
            }
        }
    }
}
