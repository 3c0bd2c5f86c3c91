/*
 * Lazily creates one shared instance that opens URLs or, for a listed game, launches its installed
 * Android package or opens its store page with tracking parameters. The constructor finds a scene
 * object named "GAv3" for analytics, so the first Instance access needs that object loaded. Events
 * are logged only when enableAnalytics is set.
 */
using UnityEngine;

public class URLOpener
{
    private static URLOpener instance;
    public bool enableAnalytics;
    private GoogleAnalyticsV3 analytics;

    private URLOpener()
    {
        // If no object has this name, Find returns null and GetComponent throws, so instance stays
        // unset.
        analytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        PackageManager m_PackageManager = PackageManager.Instance;
    }

    public static URLOpener Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new URLOpener();
            }

            return instance;
        }
    }

    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    public void OpenAndroidApp(string gameName, GameDatabase.GameData gameData)
    {
        Debug.Log("open app");

        if (PackageManager.Instance.isAppInstalled(gameData.packageName))
        {
            Debug.Log("app installed");
            if (enableAnalytics)
            {
                analytics.LogEvent("more free games", "game open", gameData.title, 1);
            }
            PackageManager.Instance.launchApp(gameData.packageName);
        }
        else
        {
            if (enableAnalytics)
            {
                analytics.LogEvent("more free games", "store open", gameData.title, 1);
            }

            Debug.Log("not installed, open url");
            // The parts use %3D and %26 for = and & so they stay inside the single referrer
            // parameter.
            string referrer =
                "&referrer=" +
                "utm_source%3DMoreFreeGames";

            // For example, "Space Run" becomes "%26utm_medium%3DSpace-Run".
            string campaign =
                "%26utm_medium%3D" + gameName.Replace(" ", "-");

            string content =
                "%26utm_content%3D" + gameData.title.Replace(" ", "-") + "-Download";

            string campaignBaseID = "%26utm_campaign%3DMoreFreeGamesCampaign";

            string url = "market://details?id=" + gameData.packageName + referrer + campaign + content + campaignBaseID;

            OpenUrl(url);
        }
    }
}
