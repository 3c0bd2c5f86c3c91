// Stand-in for the Google Analytics plugin: a component, kept across scenes, whose LogEvent prints
// the event.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	void Awake() { DontDestroyOnLoad(this); }

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
