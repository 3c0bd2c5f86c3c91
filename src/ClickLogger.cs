using UnityEngine;

/// <summary>
/// Hands button clicks to the GoogleAnalyticsV3 on the "GAv3" object.
/// </summary>
public class ClickLogger : MonoBehaviour {

	public void LogClick (string buttonName) {
		GoogleAnalyticsV3 googleAna = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAna.LogEvent("click", "button", buttonName, 1);
	}
}
