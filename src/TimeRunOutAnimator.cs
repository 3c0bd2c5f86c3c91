/*
 * Pulses the timer text to warn that time is running out. Each one-second pulse checks the game
 * state again: it repeats while time remains and the game runs, otherwise it restores the normal
 * look.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeRunOutAnimator : MonoBehaviour
{
	/// <summary>
	/// True from the first pulse until the restore branch runs. It is public so other code can see
	/// whether pulses are in progress.
	/// </summary>
	public bool isAnimationStarted = false;
	public Vector3 scaleFrom;
	public Color normalColor, timerColor;
	
	public Sprite normalSprite, timerSprite;
	public RectTransform timerText;
	public TangramManager tangramManager;
	
	public Image timerBar;
	
	public void StartAnimation()
	{
		isAnimationStarted = true;
		timerText.GetComponent<Text>().color = timerColor;
		timerText.GetComponent<Text>().fontStyle = FontStyle.Bold;
		// The text jumps to `scaleFrom` and then eases back to one over 1s, so each call is a
		// single one-second pulse.
		timerText.localScale = scaleFrom;
		
		timerBar.sprite = timerSprite;
		
		timerText.DOScale(Vector3.one, 1.0f).SetEase(Ease.OutQuint).OnStart(() => {SoundHelper.Instance.PlaySfx("startcount");}).OnComplete(OnComplete);
	}
	
	private void OnComplete()
	{
		// Keeps pulsing only while the timer is above 0 and at most 5 with the game running. A
		// timer of 3 keeps pulsing, while 0 or a paused game restores colour, font and sprite.
		if (tangramManager.timer > 0 && tangramManager.timer <= 5f && tangramManager.gameState == GameState.RUNNING) {
			StartAnimation();
		} else {
			isAnimationStarted = false;
			timerText.GetComponent<Text>().fontStyle = FontStyle.Normal;
			timerText.GetComponent<Text>().color = normalColor;
			timerBar.sprite = normalSprite;
		}
		
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
