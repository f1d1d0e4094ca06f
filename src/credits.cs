/*
 * Opens and closes the credits panel and moves the EventSystem selection to a set button each
 * time. The selection is cleared to null first, so the new one takes effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class credits : MonoBehaviour
{
    public GameObject creditsPanel;
    public GameObject creditsFirstButton;
    public GameObject creditsCloseFirstButton;

    public void openCredits()
    {
        creditsPanel.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(creditsFirstButton);
    }

    public void closeCredits()
    {
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(creditsCloseFirstButton);
        creditsPanel.SetActive(false);
    }
}
