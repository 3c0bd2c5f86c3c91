// Stand-in for Unity Ads (UnityEngine.Advertisements): Show answers the project's own ShowResult,
// Finished while ads are available (a setting), else Failed.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool adsAvailable = true;

		public static void Show(string placement, ShowOptions options)
		{
			Engine.Out.WriteLine("unity ads: video " + placement + (adsAvailable ? " watched" : " failed"));
			ShowResult result = adsAvailable ? ShowResult.Finished : ShowResult.Failed;
			Engine.After(0.5f, () => options.resultCallback(result));
		}
	}
}
