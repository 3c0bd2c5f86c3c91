/*
 * Shows a time-out banner by hiding gameplay objects and swinging the banner into its placed
 * rotation. After a pause it calls back. Nothing here shows the hidden objects again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeOutAnimator : MonoBehaviour
{
	public GameObject[] objectsToHide;
	public GameObject timeOut;
	
	void Start () {
		
	}
	
	public void StartAnimation(TweenCallback onCompleteCallback)
	{
		foreach (var gobject in objectsToHide) {
			gobject.SetActive(false);
		}
		
		var q = timeOut.transform.rotation;
		Vector3 rotateTo = q.eulerAngles;
		// The end rotation was saved first. Starting at 135 degrees z makes the tween swing back
		// to it.
		q.eulerAngles = new Vector3(0, 0, 135f);
		timeOut.transform.rotation = q;
		
		Sequence seq = DOTween.Sequence()
		.Append(timeOut.transform.DORotate(rotateTo, 0.5f, RotateMode.Fast).SetEase(Ease.OutBack).SetDelay(0.1f).OnStart(()=> {
		
			SoundHelper.Instance.PlaySfx("timeout", 1f);
		
		}))
		
		.AppendInterval(1f).AppendCallback(onCompleteCallback);
	}
	
	void Update () {
	
	}
}
