using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Activates pre-placed coins one at a time, in random order, each at most once.
/// </summary>
public class itemGenCoinController : MonoBehaviour
{
    public float timeToSpawnCoin;
    public float currentTime;
    public GameObject[] coinPrefabs; // List of coin prefabs
    public bool filled;
    private List<GameObject> availableCoins; // List to track remaining coins
    private GameObject lastSpawnedCoin;  // To track the last spawned coin

    void Start()
    {
        currentTime = timeToSpawnCoin;

        // Initialize the available coins list
        availableCoins = new List<GameObject>(coinPrefabs);
    }

    void Update()
    {
        // The countdown pauses while a coin waits to be collected; itemGenCoin clears filled on
        // pickup.
        if (!filled)
        {
            currentTime -= Time.deltaTime;
        }

        if (currentTime <= 0 && !filled)
        {
            ActivateRandomCoin();
            // Reads the interval after it has grown by 200: starting at 60, waits run 60, 260, 460
            // seconds.
            currentTime = timeToSpawnCoin;
            filled = true;
        }
    }

    void ActivateRandomCoin()
    {
        // filled is still set true by the caller, though nothing was activated.
        if (availableCoins.Count == 0)
        {
            Debug.LogWarning("No more coins to activate.");
            return;
        }

        // Get a random index from the available coins list
        int randomIndex = Random.Range(0, availableCoins.Count);

        // Activate the coin at the random index
        GameObject coin = availableCoins[randomIndex];
        coin.SetActive(true);

        // Track the last spawned coin
        lastSpawnedCoin = coin;

        // Remove the activated coin from the list so it won't be reactivated
        availableCoins.RemoveAt(randomIndex);
        timeToSpawnCoin += 200;
    }

}
