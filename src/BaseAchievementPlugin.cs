/// <summary>
/// Contract for an achievement backend that AchievementManager subscribes to the database's unlock
/// and recheck events.
/// </summary>
public abstract class BaseAchievementPlugin {

    public abstract void UnlockAchievement(AchievementData ad);
    public abstract void OnAchievementRechecked(AchievementData ad);
}
