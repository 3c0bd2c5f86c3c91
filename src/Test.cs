/*
 * Logs achievement unlock and claim events and adds one to the "play_time" value on Start.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The handlers are added before the increment, so an unlock event it raises is logged;
		// they are never removed.
		AchievementDatabase.Instance.onAchievementUnlocked += AchievementUnlocked;
		AchievementDatabase.Instance.onAchievementClaimed += AchievementClaimed;

		AchievementDatabase.Instance.SetAchievableValue ("play_time", AchievementDatabase.Instance.GetAchievableValue("play_time") + 1);
	}

	public void AchievementUnlocked(AchievementData ad)
	{
		Debug.Log ("unlocked:" + ad.title);
	}
	public void AchievementClaimed(AchievementData ad)
	{
		Debug.Log ("claimed:" + ad.title);
	}
	// Update is called once per frame
	void Update () {
	}
}
