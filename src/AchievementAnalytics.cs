/*
 * Sends achievement unlock and claim events to Google Analytics under the "achievement" category,
 * with the achievement title as label and a value of 1. A lazily created single instance is
 * reached through Instance.
 */
using UnityEngine;

public class AchievementAnalytics
{
	private static AchievementAnalytics _instance;
	public AchievementAnalytics()
	{
	}

	public static AchievementAnalytics Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new AchievementAnalytics();
			}

			return _instance;
		}
	}

	public void OnAchievementUnlocked(AchievementData ad)
	{
		// Needs an active scene object named "GAv3" carrying a GoogleAnalyticsV3 component;
		// otherwise Find or GetComponent yields null and the call throws.
		GoogleAnalyticsV3 googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogEvent("achievement","unlocked",ad.title,1);
	}

	public void OnAchievementClaimed(AchievementData ad)
	{
		GoogleAnalyticsV3 googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogEvent("achievement","claimed",ad.title,1);
	}
}
