using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Result screen offer: a finished video starts the next game with extra time.
/// </summary>
public class ShowVideoOffer : MonoBehaviour {

	public ShowVideoAnimator showVideoAnimator;
	public ExitResultAnimator exitResultAnimator;

	public void Show () {
		showVideoAnimator.StartAnimation(null);
	}

	public void Watch () {
		ShowOptions options = new ShowOptions();
		options.resultCallback = OnVideoResult;
		Advertisement.Show("rewardedVideo", options);
	}

	/// <summary>
	/// Only a finished video grants the extra time, which TangramManager reads once.
	/// </summary>
	private void OnVideoResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			EncryptedPlayerPrefs.SetInt(SaveDataKeys.PLAY_WITH_EXTRA, 1);
			exitResultAnimator.StartAnimateFromWatch("game");
		}
	}
}
