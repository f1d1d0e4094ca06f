using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns at most one tentacle at a time, using a shared static flag, with a 20 second cooldown
/// after each spawn.
/// </summary>
public class tentacleController : MonoBehaviour
{
    public GameObject[] tentacles;
    public float activationProbability = 0.5f;
    public static bool isTentacleActive = false;
    private bool isOnCooldown = false;
    public Transform player;

    private BoxCollider boxCollider;

    void Start()
    {
        boxCollider = GetComponent<BoxCollider>();
        isTentacleActive = false; // the static flag would otherwise outlive a reload
    }

    void OnTriggerEnter(Collider other)
    {
        // Verifica se o player passou pelo trigger e se nenhum outro inimigo está ativo e o trigger não está em cooldown
        if (other.CompareTag("Player") && !isTentacleActive && !isOnCooldown)
        {
            // Gera um número aleatório para determinar se um inimigo será ativado
            float randomValue = Random.Range(0f, 1f);

            // Verifica se o valor aleatório está dentro da probabilidade definida
            if (randomValue <= activationProbability)
            {
                ActivateRandomTentacle();
                StartCoroutine(Cooldown()); // Inicia o cooldown
            }
        }
    }

    void ActivateRandomTentacle()
    {
        // Seleciona um inimigo aleatório do array
        int randomEnemyIndex = Random.Range(0, tentacles.Length);

        // Ativa o inimigo selecionado aleatoriamente
        if (!tentacles[randomEnemyIndex].activeInHierarchy)
        {
            tentacles[randomEnemyIndex].SetActive(true);
            
            isTentacleActive = true;

            // Chama o método CheckPlayerPosition repetidamente com um intervalo de 30 segundos
            InvokeRepeating("CheckPlayerPosition", 30f, 30f);
        }
    }

    void CheckPlayerPosition()
    {
        // Verifica se o player passou da posição z = -16
        if (player.position.z > -16f)
        {
            // Desativa o inimigo ativo
            foreach (GameObject enemy in tentacles)
            {
                if (enemy.activeInHierarchy)
                {
                    enemy.SetActive(false);
                    isTentacleActive = false;
                    break;
                }
            }
            // Interrompe a repetição do método CheckPlayerPosition
            CancelInvoke("CheckPlayerPosition");
        }
    }

    IEnumerator Cooldown()
    {
        isOnCooldown = true;
        // The trigger collider is turned off for the cooldown, so no entries are seen during those
        // 20 seconds.
        boxCollider.enabled = false; 
        yield return new WaitForSeconds(20f); // Espera pelo tempo de cooldown 
        boxCollider.enabled = true; // Reative o BoxCollider após o cooldown
        isOnCooldown = false;
    }
}
