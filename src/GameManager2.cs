/*
 * Holds the shared counters and water level, and each frame mirrors them onto the UI: the count
 * goes into a text field and the water slider eases toward water divided by maxWater. When water
 * first reaches zero, a coroutine hides the water edge object half a second later. Numeric keypad
 * keys change count, water and the time scale directly, and one clears all saved preferences.
 * barIcons2 reads the seed and material counts from this component every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameManager2 : MonoBehaviour
{
    public int count, totalMoney;

    public TMP_Text text;

    public float water;

    public Slider waterBar;

    public float maxWater;

    public int seed1Obtained;

    public GameObject waterEdge;

    public int numSeeds1, numSeeds2, numSeeds3, numSeeds4, numSeeds5, numStick, numFiber, numIrisCoin;
    
    

    void Start()
    {
        // Water starts full, and Update clamps it back to maxWater each frame, so any amount added
        // past the maximum is cut off.
        water = maxWater;

        // Confines the cursor to the game window and hides it; monsterNotes makes it visible again
        // while its notes are open.
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    /// <summary>
    /// lerpSpeed starts at 0, so the first frame's Lerp leaves the slider where it is; after that
    /// it uses the previous frame's deltaTime.
    /// </summary>
    float lerpSpeed;

    public bool alreadyOut;

    // Update is called once per frame
    void Update()
    {
        text.text = "" + count;

        if(water > maxWater)
        {
            water = maxWater;
        }
        
        // At 60 fps lerpSpeed is about 3 × 0.0167 = 0.05, so the slider closes about 5% of the
        // remaining gap each frame.
        waterBar.value = Mathf.Lerp(waterBar.value, water/maxWater, lerpSpeed);
        lerpSpeed = 3f * Time.deltaTime;

        // alreadyOut latches, so hideWaterEdge runs once and nothing here resets it.
        if(water <= 0 && !alreadyOut)
        {
            alreadyOut = true;
            StartCoroutine(hideWaterEdge());
        }

        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            count += 5;
        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            count -= 5;
        }

        if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            count += 100;
        }

        if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            count = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            water = maxWater;
        }

        if(Input.GetKeyDown(KeyCode.Keypad4))
        {
            water -= 50;
        }

        if(Input.GetKeyDown(KeyCode.Keypad3))
        {
            Time.timeScale += 0.2f;
            // fixedDeltaTime is kept at 0.01 times the scale, so physics takes the same number of
            // steps per scaled second; a scale of 1.2 gives 0.012.
            Time.fixedDeltaTime = Time.timeScale*.01f;
        }

        // Ctrl plus Keypad3 also fires the branch above in the same frame, so the scale rises by
        // 10.2 in total.
        if(Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Keypad3))
        {
            Time.timeScale += 10;
            Time.fixedDeltaTime = Time.timeScale*.01f;
        }

        // The check runs before subtracting, so 0.15 can still drop to 0.05; at 0.1 or below the
        // key does nothing.
        if(Input.GetKeyDown(KeyCode.Keypad1) && Time.timeScale > 0.1f)
        {
            Time.timeScale -= 0.1f;
            Time.fixedDeltaTime = Time.timeScale*.01f;
        }

        if(Input.GetKeyDown(KeyCode.Keypad2))
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = Time.timeScale*.01f;
        }

        if(Input.GetKeyDown(KeyCode.Keypad0))
        {
            // Also clears the MonsterNoteSpawned flag that monsterNotes reads in its Start.
            PlayerPrefs.DeleteAll();
        }
    }

    IEnumerator hideWaterEdge()
    {
        yield return new WaitForSeconds(0.5f);
        waterEdge.SetActive(false);
    }
}
