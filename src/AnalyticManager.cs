using UnityEngine;

/// <summary>
/// Hands events to the GoogleAnalyticsV3 on the "GAv3" object. Kept across scenes.
/// </summary>
public class AnalyticManager : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad(this);
	}

	public void LogEvent (string category, string action, string label, long value) {
		GoogleAnalyticsV3 googleAna = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAna.LogEvent(category, action, label, value);
	}
}
