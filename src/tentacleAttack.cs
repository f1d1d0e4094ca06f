/*
 * Arms a tentacle attack on each enable. The first player entry stops the foam, shows the tentacle
 * and noteUnlockerOct, and triggers the horizontal or vertical attack animation. 4.5 seconds later
 * the tentacle and tentacleReset are hidden and the shared static flag is cleared, letting
 * tentacleController spawn another tentacle.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class tentacleAttack : MonoBehaviour
{
    public bool isWaitingToAttack;
    public GameObject tentacle;
    public GameObject tentacleReset;
    public Animator tentacleAnim;
    public ParticleSystem foamWaitingParticle;
    public bool isVertical;
    public tentacleController tentacleController;
    public GameObject noteUnlockerOct;

    void OnEnable()
    {
        isWaitingToAttack = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Verifica se o jogador entrou no gatilho e se o tentáculo está esperando para atacar
        if (other.CompareTag("Player") && isWaitingToAttack)
        {
            isWaitingToAttack = false;
            foamWaitingParticle.Stop();
            tentacle.SetActive(true);
            noteUnlockerOct.SetActive(true);
            if (!isVertical)
            {
                tentacleAnim.SetTrigger("attackHorizontal");
            }
            else
            {
                tentacleAnim.SetTrigger("attackVertical");
            }
            Invoke("deactiveTentacle", 4.5f);
        }
    }

    public void deactiveTentacle()
    {
        // global:: names the tentacleController type rather than the same-named field, to reach
        // its static flag.
        global::tentacleController.isTentacleActive = false;
        tentacle.SetActive(false);
        tentacleReset.SetActive(false);
    }
}
