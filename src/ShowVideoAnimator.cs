/*
 * Sends the result panel away, then slides the video panel into view and calls the caller's
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowVideoAnimator : MonoBehaviour
{
	public Transform result;
	
	public Transform showVideo;
	public Transform targetResult;
	public Transform origVideo;
	
	public void StartAnimation(TweenCallback onComplete)
	{	
		result.DOMove(targetResult.position, 0.5f).SetEase(Ease.InBack).SetDelay(0.5f).OnComplete(() =>{result.gameObject.SetActive(false);});
		showVideo.gameObject.SetActive(true);
		// `From()` moves it from `origVideo` to its current position. The 1.2s delay starts it
		// after the result panel, which leaves by 1.0s.
		showVideo.DOMove(origVideo.position, 0.5f).SetEase(Ease.OutBack).From().SetDelay(1.2f).OnComplete(onComplete);
	}
	
	void Start () {
		
	}
	
	void Update () {
	
	}
}
