using System;
using UnityEngine;

/// <summary>
/// Plain C# singleton. Counts the days in a row on which the title screen was opened into the
/// "days_in_a_row" achievement value: the same day leaves it, the next day adds one, a later day
/// starts again at 1.
/// </summary>
public class TimeChecker {

	private static TimeChecker instance;

	const string lastDayKey = "last_open_day";

	public static TimeChecker Instance {
		get {
			if (instance == null) {
				instance = new TimeChecker();
			}
			return instance;
		}
	}

	public void CheckTime() {
		DateTime today = DateTime.Today;
		string stored = PlayerPrefs.GetString(lastDayKey, string.Empty);
		int days = AchievementManager.Instance.getAchievementValue("days_in_a_row");

		DateTime lastDay;
		if (!DateTime.TryParseExact(stored, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out lastDay)) {
			days = 1;
		}
		else if ((today - lastDay).Days == 1) {
			days++;
		}
		else if ((today - lastDay).Days != 0) {
			days = 1;
		}

		PlayerPrefs.SetString(lastDayKey, today.ToString("yyyy-MM-dd"));
		AchievementManager.Instance.SetAchievementValue("days_in_a_row", days);
		Debug.Log("days in a row:" + days);
	}
}
