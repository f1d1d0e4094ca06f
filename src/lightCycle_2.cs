/*
 * Loops a day-night cycle. goNight starts the sun's night animation, and 470 seconds later the
 * ambient light fades to color2 and isNight becomes true. After 240 seconds of night, goDay fades
 * back to color1, plays the day animation and, 10 seconds later, clears isNight and calls goNight
 * again. Each step is a coroutine that starts the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lightCycle_2 : MonoBehaviour
{
    public Animator sun;

    public Color color1;
    public Color color2;

    public bool isNight;

    public float transitionTime = 6f;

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
        yield return new WaitForSeconds(10f);
        isNight = false;
        goNight();
    }

    IEnumerator AmbientToNight()
    {
        Color startColor = RenderSettings.ambientLight;
        float t = 0;

        // Lerp reaches the target when t equals transitionTime; with 6 seconds, the colour is
        // halfway at 3 seconds in. If transitionTime is zero or less, the loop is skipped and the
        // final colour is set at once.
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
        float t = 0;

        while (t < transitionTime)
        {
            t += Time.deltaTime;
            RenderSettings.ambientLight = Color.Lerp(startColor, color1, t / transitionTime);
            yield return null;
        }
        RenderSettings.ambientLight = color1;
    }
}
