/*
 * Plays the title screen's intro: the logo and the two play buttons fly and pop in from marker
 * positions, then the secondary buttons and labels are revealed and made clickable one after
 * another. StartAnimation hides the secondary items, makes their parent Buttons non-interactable,
 * and then queues DOTween tweens with per-element delays. The multi button's move tween is the
 * last entrance tween to finish, at 0.6 + 0.5 = 1.1 s with default delays, and its completion runs
 * OnComplete. OnComplete shows everything again, fades each item in, and re-enables each Button
 * only when its own fade has finished.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TitleScreenAnimator : MonoBehaviour {

	public Transform logo;
	public Transform playButton;
	public Transform multiButton;
    public Transform creditButton;
	public Transform singleText;
	public Transform multiText;
    public Transform highScoreButton;
    public Transform soundButton;
	public Transform achievementButton;
	public Transform timerBar;
	public Transform logoFrom;
	public Transform buttonFrom;
	public Transform buttonMultiFrom;
	public float logoDelay = 0.3f;
	public float playButtonDelay = 0.6f;
	public float multiButtonDelay = 0.6f;

    public void StartAnimation() {

        var popScale = new Vector3(0.7f, 0.7f);
        var rotateFrom = new Vector3(0f, 0f, -720f);
        var rotateTo = new Vector3(0f, 0f, 720f);

        creditButton.gameObject.SetActive(false);
        soundButton.gameObject.SetActive(false);
		highScoreButton.gameObject.SetActive(false);
		achievementButton.gameObject.SetActive(false);
        singleText.gameObject.SetActive(false);
        multiText.gameObject.SetActive(false);

        DisableButton(creditButton);
        DisableButton(soundButton);
		DisableButton(highScoreButton);
        DisableButton(achievementButton);
        
        // From() tweens from the given value to the current one, so the logo starts at logoFrom
        // and lands where it was placed in the scene, growing from 0.7 to its own scale.
        logo.DOMove(logoFrom.position, 0.5f).From().SetEase(Ease.OutBack).SetDelay(logoDelay).OnStart(() => {
            // OnStart fires after the delay, so the pop sound plays 0.2 s after the logo begins
            // moving.
            Invoke("PlayPopSound", 0.2f);
        });
		logo.DOScale(popScale, 0.5f).From().SetEase(Ease.OutBack).SetDelay(logoDelay);
		
		playButton.DOMove(buttonFrom.position, 0.5f).From().SetEase(Ease.OutBack).SetDelay(playButtonDelay).OnStart(() => {
            Invoke("PlayPopSound", 0.2f);
        });
        playButton.DOScale(popScale, 0.5f).From().SetEase(Ease.OutBack).SetDelay(playButtonDelay);
		// Adds two full turns around z, so the button ends facing as before; the multi button
		// spins the opposite way.
		playButton.DORotate(rotateFrom, 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutBack).SetDelay(playButtonDelay);

		multiButton.DOMove(buttonMultiFrom.position, 0.5f).From().SetEase(Ease.OutBack).SetDelay(multiButtonDelay).OnStart(() => {
            Invoke("PlayPopSound", 0.2f);
        }).OnComplete(OnComplete);
		multiButton.DOScale(popScale, 0.5f).From().SetEase(Ease.OutBack).SetDelay(multiButtonDelay);
		multiButton.DORotate(rotateTo, 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutBack).SetDelay(multiButtonDelay);

		timerBar.GetComponent<Image>().DOFillAmount(0f, 0.3f).From().SetDelay(playButtonDelay + 0.3f);
	}

    private void PlayPopSound() {
        SoundHelper.Instance.PlaySfx("buttonpop", 1f);
    }

	private void OnComplete() {
        creditButton.gameObject.SetActive(true);
        soundButton.gameObject.SetActive(true);
		highScoreButton.gameObject.SetActive(true);
		achievementButton.gameObject.SetActive(true);
		singleText.gameObject.SetActive(true);
        multiText.gameObject.SetActive(true);
		playButton.GetComponent<PlayButton>().ActivateButton(0f);
		multiButton.GetComponent<PlayButton>().ActivateButton(multiButton.GetComponent<PlayButton>().scaleDuration / 2f);
		
        singleText.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).From().SetDelay(0.1f);
        multiText.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).From().SetDelay(0.1f);

        // The fades start 0.1 s apart, from 0.2 to 0.5 s, and each Button becomes clickable only
        // in its own completion callback, so nothing can be pressed while it is still invisible.
        soundButton.GetComponent<Image>().DOFade(0f, 0.3f).From().SetDelay(0.2f).OnComplete(() => {
            EnableButton(soundButton);
        });

        highScoreButton.GetComponent<Image>().DOFade(0f, 0.3f).From().SetDelay(0.3f).OnComplete(() => {
            EnableButton(highScoreButton);
        });

        achievementButton.GetComponent<Image>().DOFade(0f, 0.3f).From().SetDelay(0.4f).OnComplete(() => {
			EnableButton(achievementButton);
		});

        creditButton.GetComponent<Image>().DOFade(0f, 0.3f).From().SetDelay(0.5f).OnComplete(() => {
            EnableButton(creditButton);
        });
	}

    /// <summary>
    /// Expects the given transform's parent to hold the Button; otherwise GetComponent returns null
    /// and the assignment throws.
    /// </summary>
    private void DisableButton(Transform buttonToDisable) {
        buttonToDisable.parent.GetComponent<Button>().interactable = false;
    }

    private void EnableButton(Transform buttonToEnable) {
        buttonToEnable.parent.GetComponent<Button>().interactable = true;
    }

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
