/*
 * Counts challenge progress up to maxProgress and shows it as "n/max -" in the first text. After
 * each update both texts shake briefly. The first update saves both texts' layout positions, so
 * every shake settles back on them. Reaching maxProgress notifies challengesNightmare once and
 * hides both texts and contChall 0.6 seconds later.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using TMPro;

public class challengeProgress : MonoBehaviour
{
    public TextMeshProUGUI progressText1;
    public TextMeshProUGUI progressText2;
    public GameObject contChall;
    public int maxProgress = 10;
    public int currentProgress = 0;
    public float vibrationDuration = 0.2f;
    public float vibrationIntensity = 5f;
    private Vector3 originalPosition1;
    private Vector3 basePosition2;
    private Vector3 vibratedPosition2;
    public challengesNightmare challengesNightmare;
    private bool completed = false;
    private bool distanceAdded = false;
    private bool positionsSaved = false;

    void OnEnable()
    {
        UpdateMissionProgress();
    }

    public void ProgressChallenge()
    {
        // Capped at maxProgress, so extra calls change nothing.
        if (currentProgress < maxProgress)
        {
            currentProgress++;
            UpdateMissionProgress();
        }
    }

    void UpdateMissionProgress()
    {
        if (!positionsSaved)
        {
            savePos();
            positionsSaved = true;
        }
        // Each update starts its own shake coroutine, so quick successive calls run shakes side by
        // side.
        StartCoroutine(VibrateTexts());
        
        string progress = currentProgress.ToString() + "/" + maxProgress.ToString() + " -";

        progressText1.text = progress;

        // Fires when progress reaches 10, whatever maxProgress is, and only once. It moves the
        // second text's rest position 20 units right, and every later shake centres on that new
        // position.
        if (!distanceAdded && currentProgress >= 10)
        {
            distanceAdded = true;

            basePosition2 += new Vector3(20f, 0f, 0f);
        }
        if (currentProgress >= maxProgress)
        {
            Debug.Log("challenge Complete");
            // Verifica se o desafio já foi concluído
            if (!completed)
            {
                // completed stops a later update, such as one from OnEnable, from reporting the
                // challenge twice.
                completed = true;
                // Desafio concluído
                challengesNightmare.challengeCompleted();
                Invoke("deactivate", 0.6f);
            }
        }
    }

    IEnumerator VibrateTexts()
    {
        // Aguarda um instante para que os valores dos textos sejam atualizados
        yield return new WaitForSeconds(0.05f);

        float elapsedTime = 0f;

        // For vibrationDuration seconds, each frame puts both texts at a random offset within a
        // circle of radius vibrationIntensity. With intensity 5, each text moves up to 5 units in
        // x and y, and z stays unchanged.
        while (elapsedTime < vibrationDuration)
        {
            // Vibra a primeira textbox
            Vector3 vibratedPosition1 = originalPosition1 + (Vector3)Random.insideUnitCircle * vibrationIntensity;
            progressText1.rectTransform.localPosition = vibratedPosition1;

            // Vibra a segunda textbox
            Vector3 vibratedAmount2 = Random.insideUnitCircle * vibrationIntensity;
            vibratedPosition2 = basePosition2 + vibratedAmount2;
            progressText2.rectTransform.localPosition = vibratedPosition2;

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Retorna as textboxes às suas posições originais após a vibração
        progressText1.rectTransform.localPosition = originalPosition1;
        progressText2.rectTransform.localPosition = basePosition2;
    }

    void savePos()
    {
        originalPosition1 = progressText1.rectTransform.localPosition;
        basePosition2 = progressText2.rectTransform.localPosition;
    }

    void deactivate()
    {
        progressText1.gameObject.SetActive(false);
        progressText2.gameObject.SetActive(false);
        contChall.SetActive(false);
    }
}
