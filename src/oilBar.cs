/*
 * Tracks lantern oil. While the lantern component on player is equipped, oil drains at
 * wastePerSecond, the slider eases toward the current fraction, and empty is raised at zero for
 * the lantern script to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class oilBar : MonoBehaviour
{
    public float oilAmount;
    public float maxOil;
    public float wastePerSecond;
    public Slider oilSlider;
    public float lerpSpeed;
    public GameObject player;
    public bool empty;

    public GameObject oilEdge;

    public Button buttonOil;

    // Update is called once per frame
    void Update()
    {
        oilSlider.value = Mathf.Lerp(oilSlider.value, oilAmount/maxOil, lerpSpeed);

        lerpSpeed = 3f * Time.deltaTime;

        // Draining stops once the amount is at or below -0.1, so it can end slightly under zero.
        if(!player.GetComponent<lantern>().lanternUnequipped && oilAmount > -0.1)
        {
            oilAmount -= wastePerSecond * Time.deltaTime;
        }

        if(oilAmount <= 0)
        {
            empty = true;
            oilEdge.SetActive(false);
        }
        else
        {
            empty = false;
        }

        // Values above 101 snap to 100: 80 plus a 50 refill gives 130, then 100 on the next frame.
        if(oilAmount > 101)
        {
            oilAmount = 100;
        }
    }

    public void oilBarRefill()
    {
        oilAmount += 50;
        buttonOil.GetComponent<mouseOver>().UpdateBandeja();
    }

    public void oilBarRefillSoul()
    {
        oilAmount += 60;
        buttonOil.GetComponent<mouseOver>().UpdateBandeja();
    }
}
