/*
 * Reveals a high-score badge: it is hidden at Start, then popped in from zero scale and spun
 * without end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HighScoreAnimator : MonoBehaviour 
{
	public Transform highscoreEffect;
	
	public void StartAnimation()
	{
		highscoreEffect.gameObject.SetActive(true);
		highscoreEffect.DOScale(Vector3.zero, 1.0f).From().SetEase(Ease.OutBack);
		// Adds -360 degrees about the world z-axis every 10s. `SetLoops(-1)` repeats it forever at
		// constant speed.
		highscoreEffect.DORotate(new Vector3(0, 0, -360), 10.0f, RotateMode.WorldAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
	}
	
	void Start () {
		highscoreEffect.gameObject.SetActive(false);
	}
	
	void Update () {
	
	}
}
