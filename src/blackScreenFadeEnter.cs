/*
 * On scene start this shows the black image at full opacity, then after 0.1 s fades its alpha to
 * zero over 2 s and destroys the object 5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class blackScreenFadeEnter : MonoBehaviour
{
    public Image blackScreen;
    
    public GameObject blackScreenObj;

    void Start()
    {
        blackScreenObj.SetActive(true);
        blackScreen.canvasRenderer.SetAlpha(1);
        StartCoroutine(fade());
    }
    
    IEnumerator fade()
    {
        yield return new WaitForSeconds(0.1f);
        blackScreen.CrossFadeAlpha(0, 2f, false);
        Destroy(blackScreenObj, 5f);
    }
}
