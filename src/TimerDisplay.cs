/*
 * Each frame, formats playerController.timeAlive into the label, adding an hours field only after
 * an hour has passed.
 */
using UnityEngine;
using TMPro;

public class TimerDisplay : MonoBehaviour
{
    public TextMeshProUGUI timerText;
    public playerController timeScript;

    void Update()
    {
        if (timeScript != null)
        {
            float time = timeScript.timeAlive;

            int hours = Mathf.FloorToInt(time / 3600f);
            int minutes = Mathf.FloorToInt((time % 3600f) / 60f);
            int seconds = Mathf.FloorToInt(time % 60f);
            // These are hundredths, not milliseconds: 75.456 s gives 7545.6 % 100 = 45.6, floored
            // to 45, so the label shows 01:15.45.
            int milliseconds = Mathf.FloorToInt((time * 100f) % 100f);

            if (hours > 0)
            {
                timerText.text = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", hours, minutes, seconds, milliseconds);
            }
            else
            {
                timerText.text = string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, milliseconds);
            }
        }
    }
}
