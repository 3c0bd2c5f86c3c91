/*
 * Keeps the ids of unlocked achievements in EncryptedPlayerPrefs under "ach_done" as one
 * semicolon-separated string. The string is loaded once in the constructor and rewritten on every
 * unlock. The "achievement_count" value is kept at least as large as the number of stored ids.
 */
using System.Collections.Generic;
using System.Linq;

public class AchievementListener{

    private List<string> unlocked;

    public AchievementListener() {
        unlocked = new List<string>();
        LoadUnlockedList();
    }

    private void LoadUnlockedList() {
        string stored = EncryptedPlayerPrefs.GetString("ach_done", string.Empty);
        string[] arr = stored.Split(';');
        foreach (string item in arr)
        {
            // Skipped because splitting an empty stored string gives one empty item, which would
            // otherwise count as an id.
            if (item.Equals(string.Empty))
                continue;
            unlocked.Add(item);
        }
    }

    private void SaveUnlockedList() { 
        string stored = string.Empty;
        foreach (string item in unlocked)
        {
            stored += item + ";";
        }
        // Drops only the trailing separator: ids a and b give "a;b;", then "a;b".
        stored = stored.TrimEnd(';');
        EncryptedPlayerPrefs.SetString("ach_done", stored);
    }

    public void OnAchievementUnlocked(AchievementData ad) {
        unlocked.Add(ad.id);
        // Distinct keeps the first occurrence of each id, so an id unlocked twice is stored and
        // counted once.
        unlocked = unlocked.Distinct().ToList();
        SaveUnlockedList();
        int storedCount = AchievementManager.Instance.getAchievementValue("achievement_count");
        // Raises the counter but never lowers it. With 3 ids and a stored count of 2 it becomes 3;
        // with a stored count of 5 it stays 5.
        storedCount = unlocked.Count >= storedCount ? unlocked.Count : storedCount;
        AchievementManager.Instance.SetAchievementValue("achievement_count", storedCount);

    }
}
