/*
 * A lazily created singleton that wires the AchievementDatabase's unlock, recheck and claim events
 * to the plugins, the AchievementListener, AchievementAnalytics and its own log handlers. It also
 * gives the rest of the game string-keyed access to achievement values. Callers usually read a
 * value with getAchievementValue, change it and write it back with SetAchievementValue. The
 * database behind it raises the events wired in the constructor.
 */
using System.Collections.Generic;

public class AchievementManager {

    private static AchievementManager instance;

    private AchievementDatabase achDatabase;
    private List<BaseAchievementPlugin> achievementPlugins;
    private AchievementListener achListener;

    /// <summary>
    /// Created on first access, so the event wiring happens the first time any caller touches
    /// Instance.
    /// </summary>
    public static AchievementManager Instance { 
        get {
            if (instance == null) {
                instance = new AchievementManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Private, so Instance is the only way to get the manager; the database comes from its own
    /// singleton.
    /// </summary>
    private AchievementManager() {
        achDatabase = AchievementDatabase.Instance;
        achListener = new AchievementListener();

        achievementPlugins = new List<BaseAchievementPlugin>();
        // The list holds one plugin, and every plugin in it is subscribed to both the unlock and
        // the recheck event below.
        achievementPlugins.Add(new GoogleAchievement());

        // Subscription order is call order: on each unlock the plugins run first, then the
        // listener, the analytics, then the log.
        foreach (BaseAchievementPlugin plugin in achievementPlugins) {
            achDatabase.onAchievementUnlocked += plugin.UnlockAchievement;
            achDatabase.onAchievementRecheckUnlock += plugin.OnAchievementRechecked;
        }
        achDatabase.onAchievementUnlocked += achListener.OnAchievementUnlocked;
        achDatabase.onAchievementUnlocked += AchievementAnalytics.Instance.OnAchievementUnlocked;
        achDatabase.onAchievementClaimed += AchievementAnalytics.Instance.OnAchievementClaimed;

        achDatabase.onAchievementRecheckUnlock += AchievementUnlockRechecked;
        achDatabase.onAchievementUnlocked += AchievementUnlocked;
    }

    private void AchievementUnlocked(AchievementData ad)
    {
        UnityEngine.Debug.Log("achievement unlocked:" + ad.title);
    }

    private void AchievementUnlockRechecked(AchievementData ad)
    {
        UnityEngine.Debug.Log("achievement rechecked:" + ad.title);
    }

    /// <summary>
    /// Delegates to the database; any recheck events it raises reach the plugins and the log
    /// handler wired above.
    /// </summary>
    public void RecheckAchievements() {
        achDatabase.RecheckAllAchievements();
    }

    public void SetAchievementValue(string key, int value)
    {
        achDatabase.SetAchievableValue(key, value);
    }

    public int getAchievementValue(string key) {
        return achDatabase.GetAchievableValue(key);
    }
}
