using UnityEngine;
using UnityEngine.UI;

public class fpsCounter : MonoBehaviour
{
    public Text fpsText; // Referencia al objeto de texto donde se mostrarán los FPS
    private float deltaTime; // Variable para calcular el tiempo entre frames
    private float timer; // Variable para calcular el tiempo transcurrido
    private int frameCount; // Variable para contar la cantidad de frames

    void Update()
    {
        // Calcula el tiempo entre frames y actualiza la variable de tiempo
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;

        // Calcula los FPS y muéstralos en el objeto de texto
        float fps = 1.0f / deltaTime;
        frameCount++;
        // The timer uses scaled time, so with timeScale at 0 the text stops refreshing even though
        // the fps value keeps updating.
        timer += Time.deltaTime;

        // Cada 0.5 segundos, actualiza el texto de los FPS
        if (timer >= 0.5f)
        {
            fpsText.text = "FPS: " + Mathf.Round(fps);
            timer = 0f;
            frameCount = 0;
        }
    }
}
