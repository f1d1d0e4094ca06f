/*
 * Opens a fixed external web page in the default browser.
 */
using UnityEngine;

public class adButton : MonoBehaviour
{
    public void openAd(){
        Application.OpenURL("https://merchstore.example/products/pumpkin-player-plush");
    }
}
