/*
 * Runs a panel offering extra play time in exchange for a rewarded ad. Start hides the panel and
 * subscribes its handlers to ad events, and OnDestroy unsubscribes them. Show opens the panel:
 * with no ads it declines at once, and when the ad has its own GUI it shows that GUI and arms
 * goToTimeOutAfterPause. For each ad kind, a reward-granted event sets a flag, and the later
 * dismissed event reads it. A set flag leads to VideoWatched, which starts extra time; a failed
 * ad, or a dismissal without a grant, leads to No, which starts the timeout animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraTimeOffer : MonoBehaviour {
    public Image timerBar;
    public Text offerText;
    public float offerTime = 5f;
    private float timer;
    private bool timerStart;

    /// <summary>
    /// Goes up by one on every Show call; nothing in this class resets it.
    /// </summary>
    public int offerShownTimes = 0;
    
    public SceneSwitcher sceneSwitcher;

    public TangramManager tangramManager;

    public GameObject backgroundOver;

    /// <summary>
    /// Set by the matching RewardGranted handler, then read and cleared by the Dismissed handler,
    /// so a grant only counts when it arrives before the dismissal.
    /// </summary>
    private bool successAdGranted = false;
    private bool helperAdGranted = false;
    private bool neutralAdGranted = false;

	// regsiter events
	private void RegisterEvents() {

		// UnregisterEvents removes these same nine handlers, so both lists must be kept matched
		// when a handler is added or removed.
		AdsorbEvents.adsorbOnSuccessRewardedAdDismissed += adsorbOnSuccessRewardedAdDismissed;

		AdsorbEvents.adsorbOnSuccessRewardGranted += adsorbOnSuccessRewardGranted;

		AdsorbEvents.adsorbOnHelperRewardedAdDismissed += adsorbOnHelperRewardedAdDismissed;

		AdsorbEvents.adsorbOnHelperRewardGranted += adsorbOnHelperRewardGranted;

		AdsorbEvents.adsorbOnNeutralRewardedAdDismissed += adsorbOnNeutralRewardedAdDismissed;

		AdsorbEvents.adsorbOnNeutralRewardGranted += adsorbOnNeutralRewardGranted;

		AdsorbEvents.adsorbOnSuccessRewardedAdFailed += adsorbOnSuccessRewardedAdFailed;

		AdsorbEvents.adsorbOnHelperRewardedAdFailed += adsorbOnHelperRewardedAdFailed;

		AdsorbEvents.adsorbOnNeutralRewardedAdFailed += adsorbOnNeutralRewardedAdFailed;
	}

	// unregister events
	private void UnregisterEvents() {

		AdsorbEvents.adsorbOnSuccessRewardedAdDismissed -= adsorbOnSuccessRewardedAdDismissed;

		AdsorbEvents.adsorbOnSuccessRewardGranted -= adsorbOnSuccessRewardGranted;

		AdsorbEvents.adsorbOnHelperRewardedAdDismissed -= adsorbOnHelperRewardedAdDismissed;

		AdsorbEvents.adsorbOnHelperRewardGranted -= adsorbOnHelperRewardGranted;

		AdsorbEvents.adsorbOnNeutralRewardedAdDismissed -= adsorbOnNeutralRewardedAdDismissed;

		AdsorbEvents.adsorbOnNeutralRewardGranted -= adsorbOnNeutralRewardGranted;

		AdsorbEvents.adsorbOnSuccessRewardedAdFailed -= adsorbOnSuccessRewardedAdFailed;

		AdsorbEvents.adsorbOnHelperRewardedAdFailed -= adsorbOnHelperRewardedAdFailed;

		AdsorbEvents.adsorbOnNeutralRewardedAdFailed -= adsorbOnNeutralRewardedAdFailed;
	}


	#region REWARDED EVENTS
	public void adsorbOnSuccessRewardedAdFailed(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnSuccessRewardedAdFailed for filter '" + filterName + "'");
		// A failed ad of any kind is handled as if the player declined.
		No();
	}

	public void adsorbOnHelperRewardedAdFailed(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnHelperRewardedAdFailed for filter '" + filterName + "'");
		No();
	}

	public void adsorbOnNeutralRewardedAdFailed(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnNeutralRewardedAdFailed for filter '" + filterName + "'");
		No();
	}

	public void adsorbOnSuccessRewardedAdDismissed(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnSuccessRewardedAdDismissed for filter '" + filterName + "'");
		// Example: granted then dismissed gives extra time, while dismissed with no grant gives
		// No; clearing the flag keeps a later dismissal from granting again.
		if (successAdGranted) {
			successAdGranted = false;
			VideoWatched(true, 15);
		}
		else {
			No();
		}
	}

	public void adsorbOnSuccessRewardGranted(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnSuccessRewardGranted for filter '" + filterName + "'");
		successAdGranted = true;
	}

	public void adsorbOnHelperRewardedAdDismissed(string filterName) {
        // Clearing the flag first stops a pending DoNo from also calling No after this handler has
        // decided the result.
        goToTimeOutAfterPause = false;
		Debug.Log("Adsorb Example - adsorbOnHelperRewardedAdDismissed for filter '" + filterName + "'");
		if (helperAdGranted) {
			helperAdGranted = false;
			VideoWatched(true, 15);
		}
		else {
			No();
		}
	}

	public void adsorbOnHelperRewardGranted(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnHelperRewardGranted for filter '" + filterName + "'");
		helperAdGranted = true;
	}

	public void adsorbOnNeutralRewardedAdDismissed(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnNeutralRewardedAdDismissed for filter '" + filterName + "'");
		if (neutralAdGranted) {
			neutralAdGranted = false;
			VideoWatched(true, 15);
		}
		else {
			No();
		}
	}

	public void adsorbOnNeutralRewardGranted(string filterName) {
		Debug.Log("Adsorb Example - adsorbOnNeutralRewardGranted for filter '" + filterName + "'");
		neutralAdGranted = true;
	}
	#endregion

    // Use this for initialization
    void Start () {
        // Subscription doesn't depend on the object being active, so the handlers still receive
        // events while the panel is hidden.
        this.gameObject.SetActive(false);

        RegisterEvents();
    }

	public void OnDestroy() {
		UnregisterEvents();
	}

    public void Show () {
        this.gameObject.SetActive(true);
        timerBar.enabled = false;
        offerShownTimes++;

        // If ads are available but have no GUI, Show only opens the panel and waits for Watch or
        // No.
        if (AdsorbAdsManager.Instance.isAdsAvailable()) {
            if (AdsorbAdsManager.Instance.IsAdHasGUI()) {
                backgroundOver.SetActive(true);
                AdsorbAdsManager.Instance.ShowPriorityGUIAds();
                // Arms the fallback in OnApplicationPause, so an ad that pauses the app but never
                // reports back still ends in a timeout.
                goToTimeOutAfterPause = true;
            }
            else {
                backgroundOver.SetActive(false);
            }
        }
        else {
            No();
        }
    }

    /// <summary>
    /// Lets callers check whether an ad can be offered before calling Show.
    /// </summary>
    public bool IsExtraTimeAvailable {
        get {
            return AdsorbAdsManager.Instance.isAdsAvailable();
        }
    }

    private void Hide() {
        this.gameObject.SetActive(false);
    }

    private void StartTimer() {
        timer = offerTime;
        timerStart = true;
    }

    private void OnTimerBarEmpty () {
        DoNoWatch();
    }

    /// <summary>
    /// Declining closes the offer and hands control to tangramManager's timeout animation.
    /// </summary>
    private void DoNoWatch () {
        goToTimeOutAfterPause = false;
        Hide();
        tangramManager.StartTimeoutAnimation();
    }

    private void DoYesWatch () {
        goToTimeOutAfterPause = false;

        AdsorbAdsManager.Instance.ShowVideoAds();
    }

    /// <summary>
    /// Ends the offer with a granted reward by closing the panel and starting extra time.
    /// </summary>
    private void VideoWatched(bool completeWatch, int reward) {
        goToTimeOutAfterPause = false;
        Hide();
        tangramManager.StartExtraTime();
    }

    /// <summary>
    /// The ad's result arrives later through the dismissed or failed handlers, not as a return
    /// value here.
    /// </summary>
    public void Watch () {
        goToTimeOutAfterPause = false;
        timerStart = false;
        DoYesWatch();
    }

    public void No () {
        goToTimeOutAfterPause = false;
        timerStart = false;
        DoNoWatch();
    }

    bool goToTimeOutAfterPause = false;
    /// <summary>
    /// Invoke finds the method by its name, so the string must match DoNo; the 2-second delay
    /// leaves time for an ad event to clear the flag first.
    /// </summary>
    private void OnApplicationPause () {
        if (backgroundOver.activeInHierarchy && goToTimeOutAfterPause) {
            Invoke("DoNo", 2f);
        }
    }

    private void DoNo () {
        // Checks the flag again because a handler, Watch or No may have cleared it during the
        // delay.
        if(goToTimeOutAfterPause) {
            No();
            goToTimeOutAfterPause = false;
        }
    }

	void Update () {
        // Escape while the overlay is showing declines the offer.
        if(Input.GetKeyDown(KeyCode.Escape) && backgroundOver.activeInHierarchy) {
            No();
        }
    }
	
}
