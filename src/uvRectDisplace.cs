using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a RawImage texture vertically by shifting its uvRect each frame.
/// </summary>
public class uvRectDisplace : MonoBehaviour
{
    RawImage bubbles;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        bubbles = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        Rect newUVrect = bubbles.uvRect;
        // Frame-rate independent: speed is in UV units per second, so 0.5 moves half a texture
        // height per second.
        newUVrect.y += speed * Time.deltaTime;
        bubbles.uvRect = newUVrect;
    }
}
