/*
 * Plays a "ready" then "start" intro before gameplay using DOTween callbacks chained one after
 * another. `StartAnimator` hides the listed objects and pops in `ready`. Its completion swaps in
 * `start`, which scales and spins into place and then fades out. The hidden objects are then shown
 * again and the caller's callback runs last.
 */
using UnityEngine;
using DG.Tweening;

public class GameStartAnimator : MonoBehaviour
{
	public GameObject[] objectsToHide;
	public GameObject ready;
	public GameObject start;
	
	public float countDownTweenTime = 0.5f;
	public float startScaleTweenTime = 0.5f;
	public float startRotateTweenTime = 0.4f;

	/// <summary>
	/// Stored so the final step of the chain can reach the caller's callback.
	/// </summary>
	TweenCallback onAnimationComplete;
	
	void Start () {
	}

	public void StartAnimator (TweenCallback onComplete)
	{
		onAnimationComplete = onComplete;
	
	
		foreach (var gobject in objectsToHide) {
			gobject.SetActive(false);
		}
		start.SetActive(false);
		
		// The current scale is kept as the end value before it is zeroed, so the sprite grows from
		// nothing back to its authored size.
		var scaleTo = ready.transform.localScale;
		ready.transform.localScale = new Vector3(0, 0, 1);
		
		
		ready.transform.DOScale(scaleTo, countDownTweenTime)
		.SetEase(Ease.OutBack)
		.SetDelay(0.5f)
		.OnStart(PlayCountSound)
		.OnComplete(OnCountComplete);
		
	}
	private void PlayStartSound()
	{
		SoundHelper.Instance.PlaySfx("start", 1f);
	}

	private void PlayCountSound()
	{
		SoundHelper.Instance.PlaySfx("startcount", 1f);
	}
	
	private void OnCountComplete()
	{
		ready.SetActive(false);
		start.SetActive(true);
		
		Vector3 scaleTo = start.transform.localScale;
		start.transform.localScale = new Vector3(0, 0, 1);
		
		// The authored rotation is read before the z-angle is forced to 180, so the tween spins
		// the sprite back to how it was placed.
		Vector3 rotateTo = start.transform.rotation.eulerAngles;
		
		Quaternion q = start.transform.rotation;
		q.eulerAngles = new Vector3(0, 0, 180);
		start.transform.rotation = q;
		
		start.transform.DOScale(scaleTo, startScaleTweenTime)
		.SetEase(Ease.OutBack)
		.OnStart(PlayStartSound)
		.OnComplete(OnStartComplete);
		
		// Runs alongside the scale tween. Only the scale tween's completion continues the chain.
		start.transform.DORotate(rotateTo, startRotateTweenTime).SetEase(Ease.OutQuint);
		
	}
	
	private void OnStartComplete()
	{
		// `start` needs a SpriteRenderer for this 0.3s fade.
		start.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).OnComplete(OnFadeComplete);
	}
	
	private void OnFadeComplete()
	{
		foreach (var gobject in objectsToHide) {
			gobject.SetActive(true);
		}
		
		onAnimationComplete();
	}
	
	void Update () {
	
	}
}
