/*
 * Scrolls the renderer's main texture by ScrollX and ScrollY per second, with the offset computed
 * directly from Time.time.
 */
using UnityEngine;

public class matScroll : MonoBehaviour
{
    public float ScrollX;
    public float ScrollY;


    private void Start()
    {
        
    }

    private void Update()
    {
        float OffsetX = Time.time * ScrollX;
        float OffsetY = Time.time * ScrollY;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(OffsetX, OffsetY);
    }
}
