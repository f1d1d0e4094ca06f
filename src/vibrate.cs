using UnityEngine;

/// <summary>
/// Jitters the object around its start position using Perlin noise on the Y and Z axes.
/// </summary>
public class vibrate : MonoBehaviour
{
    public float speed = 1.0f; // Speed of the Perlin noise
    public float magnitude = 0.1f; // Magnitude (intensity) of the Perlin noise shifting
    public float yMultiplier = 0.5f; // Vertical shifting multiplier (adjust for subtlety)

    private Vector3 initialPosition; // Store the initial position of the object

    void Start()
    {
        // Store the initial position (that was set in the inspector)
        initialPosition = transform.position;
    }

    void Update()
    {
        // Calculate the Perlin noise for the x-axis and y-axis (separate perlin noise)
        float noiseX = Mathf.PerlinNoise(Time.time * speed, 0f) * 2f - 1f; // (-1 to 1)
        float noiseY = Mathf.PerlinNoise(0f, Time.time * speed) * 2f - 1f; // (-1 to 1)

        // Create the displacement vector (include Y-axis shifting)
        Vector3 displacement = new Vector3(0f, noiseY * yMultiplier, noiseX) * magnitude;

        // Apply the displacement to the object's position
        transform.position = initialPosition + displacement;
    }
}
