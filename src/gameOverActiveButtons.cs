/*
 * Keeps the retry and menu buttons inert for time seconds, then enables them and gives keyboard or
 * gamepad focus to retryButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameOverActiveButtons : MonoBehaviour
{
    public Button retry, menu;
    public GameObject retryButton;
    public float time;
    void Start()
    {
        retry.interactable = false;
        menu.interactable = false;
        StartCoroutine(activeButtons());
    }

    IEnumerator activeButtons()
    {
        yield return new WaitForSeconds(time);
        retry.interactable = true;
        menu.interactable = true;
        // Clearing first ensures a fresh selection even if the retry button was already selected.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(retryButton);
    }
}
