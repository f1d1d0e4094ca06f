/*
 * Calls achievement2check whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class checkForFishes : MonoBehaviour
{
    public AchievementTest achievementTest;
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player"))
        {
            achievementTest.achievement2check();
        }
    }
}
