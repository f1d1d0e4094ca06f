/*
 * Drives a repeating day and night cycle by chaining coroutines. goNight plays the sun's night
 * animation, waits 470 seconds, fades ambient light to color2 and sets isNight. After 240 seconds
 * goDay fades back to color1, and 10 seconds later isNight and clownCalled are cleared and goNight
 * runs again. With transitionTime 6, one loop lasts about 470 + 6 + 240 + 10 = 726 seconds, since
 * the day fade runs alongside the 10 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lightCycle : MonoBehaviour
{
    public Animator sun;
    public Color color1;
    public Color color2;
    public float transitionTime = 6f;
    public bool isNight;
    public clownController clownController;

    public void goNight()
    {
       sun.Play("sunGoNight"); 
       StartCoroutine(StartToNightAt());
    }

    void goDay()
    {
        StartCoroutine(AmbientToDay());
        sun.Play("sunGoDay");
        StartCoroutine(timeToStartDayCycle());
    }

    IEnumerator StartToNightAt()
    {
        yield return new WaitForSeconds(470f);
        StartCoroutine(AmbientToNight());
    }

    IEnumerator NightDuration()
    {
        yield return new WaitForSeconds(240f);
        goDay();
    }

    IEnumerator timeToStartDayCycle()
    {
        yield return new WaitForSeconds(10);
        //ya termino la noche
        isNight = false;
        clownController.clownCalled = false;
        goNight();
    }

    IEnumerator AmbientToNight()
    {
        Color startColor = RenderSettings.ambientLight;
        float t = 0f;
        while (t < transitionTime)
        {
            t += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(startColor, color2, t / transitionTime);
            yield return null;
        }
        RenderSettings.ambientLight = color2;
        isNight = true;
        StartCoroutine(NightDuration());
    }

    IEnumerator AmbientToDay()
    {
        Color startColor = RenderSettings.ambientLight;
        float t = 0f;
        while (t < transitionTime)
        {
            t += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(startColor, color1, t / transitionTime);
            yield return null;
        }
        RenderSettings.ambientLight = color1;
    }
}
