using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns souls on a countdown while fewer than two are active, using separate day and night
/// chances given as percentages from 0 to 100.
/// </summary>
public class soulController : MonoBehaviour
{
    public GameObject[] souls; // Array de inimigos
    public float countdownTime; // Tempo de contagem regressiva em segundos
    public float activationProbDay; // Probabilidade de ativar o inimigo durante o dia
    public float activationProbNight; // Probabilidade de ativar o inimigo durante a noite
    public float currentTime;
    public int currentActiveSouls;
    public lightCycle lightCycle;
    public bool working = false;
    public float timeToStart;

    void Start()
    {
        currentTime = countdownTime;
    }

    void Update()
    {
        // Spawning is held off until timeToStart runs out; a value of zero or less starts at once.
        if (working == false && timeToStart > 0)
        {
            timeToStart -= Time.deltaTime;
        }
        else
        {
            working = true;
        }

        // The countdown pauses while two or more souls are active, so no more than two are spawned
        // by this timer.
        if (working == true && currentActiveSouls < 2)
        {
            currentTime -= Time.deltaTime;
        }
            
        // Every time the countdown runs out it resets, whether or not a soul spawns; for example,
        // with a night chance of 30, about 3 expiries in 10 spawn a soul.
        if (currentTime <= 0f)
        {
            // Chama o método para ativar o inimigo com base na probabilidade e na hora do dia
            TryToSpawnSoul();

            // Reinicia o tempo de contagem regressiva
            currentTime = countdownTime;
        }
        
    }

    void TryToSpawnSoul()
    {
        // Gera um número aleatório entre 0 e 100
        float randomSpawn = Random.Range(0f, 100f);

        // Verifica se está de noite e chama o método ativar a alma de acordo com a probabilidade intervalar
        if (lightCycle.isNight == false)
        {
            if (randomSpawn < activationProbDay)
            {
                SpawnRandomSoul();
            }
        }
        else
        {
            if (randomSpawn < activationProbNight)
            {
                SpawnRandomSoul();
            }
        }
    }

    void SpawnRandomSoul()
    {
        // Seleciona um inimigo aleatório da lista de inimigos não ativos em cena
        List<int> inactiveSoulIndices = new List<int>();

        for (int i = 0; i < souls.Length; i++)
        {
            if (!souls[i].activeInHierarchy)
            {
                inactiveSoulIndices.Add(i);
            }
        }

        // Verifica se há inimigos não ativos para ativar
        if (inactiveSoulIndices.Count > 0)
        {
            // Chooses only among inactive souls, so an active soul is never re-enabled; if all are
            // active, nothing happens and the count is unchanged.
            int randomIndex = inactiveSoulIndices[Random.Range(0, inactiveSoulIndices.Count)];

            // Ativa o GameObject do inimigo
            souls[randomIndex].SetActive(true);

            currentActiveSouls += 1;
        }
    }
}
