/*
 * Reports each unlocked or rechecked achievement as 100 percent complete through Unity's Social
 * API, using the achievement's GplayID.
 */
using UnityEngine;

public class GoogleAchievement : BaseAchievementPlugin
{
    public override void UnlockAchievement(AchievementData ad)
    {
        // Nothing is reported while the local user is not signed in, and the callback ignores the
        // success flag.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(ad.GplayID, 100, (bool success) =>
            {
            });
        }
    }

    public override void OnAchievementRechecked(AchievementData ad)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(ad.GplayID, 100, (bool success) =>
            {
            });
        }
    }
}
