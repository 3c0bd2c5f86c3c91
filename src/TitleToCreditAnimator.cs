/*
 * Runs the exit animation from the title screen to the credits scene. It counts the visit toward
 * an achievement, sends the play buttons and logo to target positions, fades out the side buttons
 * in turn, and switches scene when the last fade ends. Each side Button is disabled at once and is
 * also made non-interactable as its fade starts, so no input reaches it during the transition.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TitleToCreditAnimator : MonoBehaviour {

	public Transform playButton;
	public Transform multiButton;
	public Transform logo;
	public Transform playTapHere;
	public Transform multiTapHere;
	public Image timerBar;
	public Button leaderboardButton;
	public Button soundButton;
    public Button creditButton;
	public Button achievementButton;
	public Transform logoTarget;
	public Transform playButtonTarget;
    public Transform multiButtonTarget;
    public SceneSwitcher sceneSwitcher;

	public void GoToCredit() {
		// Raises the stored "open_credit" count by one on every call.
		int storedValue = AchievementManager.Instance.getAchievementValue("open_credit");
		storedValue++;
		AchievementManager.Instance.SetAchievementValue("open_credit", storedValue);

        var popScale = new Vector3(0.7f, 0.7f);
        var rotateFrom = new Vector3(0f, 0f, 720f);
        var rotateTo = new Vector3(0f, 0f, -720f);

		timerBar.GetComponent<Image>().DOFillAmount(0f, 0.3f);
		playTapHere.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);
		
		playButton.DOMove(playButtonTarget.position, 0.5f).SetEase(Ease.InBack).SetDelay(0.2f);
		playButton.DOScale(popScale, 0.5f).SetEase(Ease.InBack).SetDelay(0.2f);
		// Two full turns in the opposite direction to the title screen intro, so the button ends
		// at its starting orientation.
		playButton.DORotate(rotateFrom, 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.InBack).SetDelay(0.2f);

		multiTapHere.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f);

		multiButton.DOMove(multiButtonTarget.position, 0.5f).SetEase(Ease.InBack).SetDelay(0.2f);
		multiButton.DOScale(popScale, 0.5f).SetEase(Ease.InBack).SetDelay(0.2f);
		multiButton.DORotate(rotateTo, 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.InBack).SetDelay(0.2f);

		// The logo starts at 0.5 s, 0.3 s after the buttons, and arrives at 1.0 s.
		logo.DOMove(logoTarget.position, 0.5f).SetEase(Ease.InBack).SetDelay(0.5f);

		soundButton.transform.FindChild("image").GetComponentInChildren<Image>().DOFade(0f, 0.3f).SetDelay(0.7f).OnStart(() => {
			DisableButton(soundButton);
		});

		leaderboardButton.transform.FindChild("image").GetComponentInChildren<Image>().DOFade(0f, 0.3f).SetDelay(0.8f).OnStart(() => {
			DisableButton(leaderboardButton);
		});

		achievementButton.transform.FindChild("image").GetComponentInChildren<Image>().DOFade(0f, 0.3f).SetDelay(0.9f).OnStart(() => {
			DisableButton(achievementButton);
		});

		// The credit button's fade is the last to start, at 1.0 s, and it ends at 1.3 s, so its
		// completion triggers the scene switch.
		creditButton.transform.FindChild("image").GetComponentInChildren<Image>().DOFade(0f, 0.3f).SetDelay(1f).OnStart(() => {
			DisableButton(creditButton);
		}).OnComplete(OnComplete);

        // These run synchronously, before any delayed tween starts.
        leaderboardButton.enabled = false;
        soundButton.enabled = false;
        creditButton.enabled = false;
        achievementButton.enabled = false;
    }

	private void OnComplete() {
        sceneSwitcher.SwitchScene("credit");
	}

	private void DisableButton(Button buttonToDisable) {
		buttonToDisable.interactable = false;
	}

	private void EnableButton(Button buttonToEnable) {
		buttonToEnable.interactable = true;
	}

	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
