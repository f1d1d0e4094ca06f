/*
 * Holds the money, water and item counts that other scripts read and change, shows money in the
 * text field, and eases the water slider toward the current fraction. Start fills water, then
 * confines and hides the cursor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class moneyCount : MonoBehaviour
{
    public int count;
    public int totalMoney;
    public TMP_Text text;
    public float water;
    public Slider waterBar;
    public float maxWater;

    public int seed1Obtained;
    public GameObject waterEdge;

    public int numSeeds1;
    public int numSeeds2;
    public int numSeeds3;
    public int numSeeds4;
    public int numSeeds5;

    public int numStick;
    public int numFiber;
    public int numIrisCoin;

    private float lerpSpeed;

    public bool alreadyOut;

    // Start is called before the first frame update
    void Start()
    {
        water = maxWater;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = count.ToString();

        if(water > maxWater)
        {
            water = maxWater;
        }

        waterBar.value = Mathf.Lerp(waterBar.value, water/maxWater, lerpSpeed);

        // Computed after its use, so each frame eases with the previous frame's value, which is
        // zero on the first frame; at 60 fps it is 0.05, closing 5% of the gap per frame.
        lerpSpeed = 3f * Time.deltaTime;

        // alreadyOut latches so the edge is hidden once, 0.5 seconds after water runs out.
        if(water <= 0 && !alreadyOut)
        {
            alreadyOut = true;
            StartCoroutine(hideWaterEdge());
        }
    }


    IEnumerator hideWaterEdge()
    {
        yield return new WaitForSeconds(0.5f);
        waterEdge.SetActive(false);
    }
}
