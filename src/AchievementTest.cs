/*
 * Unlocks Steam achievements through the Steamworks client when game conditions are met. Gameplay
 * code calls the numbered check methods. Most of them test counters, flags on referenced
 * components or saved PlayerPrefs values. On success they trigger the achievement and call
 * CheckAllAchievements, which grants ACHIEVEMENT_13 once the twelve others read as unlocked. Money
 * is polled every three seconds, and CheckAllAchievements also runs once three seconds after start
 * so that a completion already earned is picked up.
 */
using UnityEngine;
using Steamworks;
using Steamworks.Data;

public class AchievementTest : MonoBehaviour
{
    public shopManager shopManager;

    public int forageTaken = 0;
    public fishingSite fishingSite;
    public int harvested = 0;
    public moneyCount moneyCount;
    public int totalMoneyEarned = 0;

    public playerController playerController;

    public GameObject checkFishTrigger;

    // Start is called before the first frame update
    void Start()
    {
        // CheckMoney runs immediately and then every 3 seconds until achievement5check cancels it.
        InvokeRepeating("CheckMoney", 0f, 3f);

        Invoke("CheckAllAchievements", 3);
    }
    #region primeros achievements

    public void achievement1check()
    {
        // Each of the four upgrade counts must be at least 10; for example, counts of 10, 12, 10
        // and 9 fail on the fourth.
        if (shopManager.numOfUpgrade1 >= 10
            && shopManager.numOfUpgrade2 >= 10
            && shopManager.numOfUpgrade3 >= 10
            && shopManager.numOfUpgrade4 >= 10
            && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_1");

            CheckAllAchievements();
        }
    }

    public void achievement2check()
    {
        if(fishingSite.smallCatched 
        && fishingSite.midCatched
        && fishingSite.bigCatched 
        && fishingSite.trashCatched 
        && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_2");

            //disable the trigger so it cannot be abused
            checkFishTrigger.SetActive(false);

            CheckAllAchievements();
        }
    }

    public void achievement3check()
    {
        // The counter rises on every call, even when the client is not running, so progress still
        // counts toward 50 for a later call. Every call from the 50th on reaches the unlock when
        // the client is valid.
        forageTaken++;
        
        if(forageTaken >= 50 && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_3");
            
            CheckAllAchievements();
        }
    }

    public void achievement4check()
    {
        harvested++;
        
        if(harvested >= 200 && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_4");
            
            CheckAllAchievements();
        }
    }

    public void achievement5check()
    {
        // CheckMoney refreshes totalMoneyEarned just before calling this.
        if(totalMoneyEarned >= 10000 && SteamClient.IsValid)
        {

            // Once unlocked, polling stops, so the achievement is not triggered again every 3
            // seconds.
            CancelInvoke("CheckMoney");
            
            UnlockAchievement("ACHIEVEMENT_5");
            
            CheckAllAchievements();
        }
    }

    public void achievement6check()
    {
        if(SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_6");
            
            CheckAllAchievements();
        }
    }

    public void achievement7check()
    {
        bool frog;
        bool bat;
        bool opossum;
        bool crow;

        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an animal that was never
        // unlocked counts as false.
        frog = PlayerPrefs.GetInt("frogUnlocked") == 1;
        bat = PlayerPrefs.GetInt("batUnlocked") == 1;
        opossum = PlayerPrefs.GetInt("opossumUnlocked") == 1;
        crow = PlayerPrefs.GetInt("crowUnlocked") == 1;

        Debug.Log(crow);
        Debug.Log(opossum);
        Debug.Log(bat);
        Debug.Log(frog);
        if(frog && bat && opossum && crow && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_7");
            
            CheckAllAchievements();
        }
    }

    public void achievement8check()
    {
        if(SteamClient.IsValid)
        { 
            // The unlock is delayed 4 seconds, and UnlockAch8 does not check the client again when
            // it runs.
            Invoke("UnlockAch8", 4);
        } 
    }

    public void achievement9check()
    {
        if(SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_9");
            
            CheckAllAchievements();
        }
    }

    public void achievement10check()
    {
        if(SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_10");
            
            CheckAllAchievements();
        }
    }

    public void achievement11check()
    {
        // timeAlive must be at or under a ceiling; a value of 1800 passes the 2100 ceiling of
        // achievement12check but not this 1500 one.
        if(playerController.timeAlive <= 1500 && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_11");
            
            CheckAllAchievements();
        }
    }

    public void achievement12check()
    {
        if(playerController.timeAlive <= 2100 && SteamClient.IsValid)
        {
            UnlockAchievement("ACHIEVEMENT_12");
            CheckAllAchievements();
        }
    }
    #endregion

    #region auxiliar functions
    public void CheckAllAchievements()
    {
        // The delayed startup call reaches here with no other check, and states can only be read
        // while the client runs.
        if (!SteamClient.IsValid) return;

        bool allAchievementsUnlocked = true;

        // Reads ACHIEVEMENT_1 through ACHIEVEMENT_12 and stops at the first one still locked, so a
        // single locked id skips ACHIEVEMENT_13.
        for (int i = 1; i <= 12; i++)
        {
            string achievementId = $"ACHIEVEMENT_{i}";
            Achievement achievement = new Achievement(achievementId);

            if (!achievement.State)
            {
                allAchievementsUnlocked = false;
                break;
            }
        }

        if (allAchievementsUnlocked)
        {
            UnlockAchievement("ACHIEVEMENT_13");
            
        }
    }

    // Call this method to unlock an achievement
    public void UnlockAchievement(string id)
    {
        Achievement achievement = new Achievement(id);
        achievement.Trigger();
        Debug.Log("Achievement " + id + " unlocked");
    }

    // Call this method to reset an achievement
    public void ResetAchievement(string id)
    {
        Achievement achievement = new Achievement(id);
        achievement.Clear();
        Debug.Log("Achievement " + id + " cleared");
    }

    private void CheckMoney() //achievement5 auxiliar invoke versio to avoid the code to check money EVERY frame
    {
        // Adds the two money counts; for example, 2500 plus 7600 gives 10100, which passes the
        // 10000 threshold.
        totalMoneyEarned = moneyCount.count + moneyCount.totalMoney;

        achievement5check();
    }

    private void UnlockAch8() //achievement8 auxiliar invoke
    {
        UnlockAchievement("ACHIEVEMENT_8");
            
        CheckAllAchievements();
    }
#endregion

}
