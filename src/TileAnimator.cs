/*
 * Flies each tile button in from a common point with staggered delays. Pause and star stay hidden
 * until the last tile lands, then the caller is notified.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TileAnimator : MonoBehaviour
{
	public Transform buttons;
	public Transform tweenPos;
	public Transform pauseButton;
	public Transform star;
	
	void Start () {
		
	}
	
	public void AnimateNewQuizButton(TweenCallback onTweenComplete)
	{
		float delay = 0f;
		
		Tweener lastTW = null;
		
		pauseButton.gameObject.SetActive(false);
		star.gameObject.SetActive(false);
		
		foreach (Transform t in buttons)
		{
			// Only children with a TileButton are animated. Other children under `buttons` keep
			// their place.
			if (t.GetComponent<TileButton>() != null) {
			
				Vector3 targetPos = t.position;
				t.position = tweenPos.position;
				
				// Each tile schedules the pop sound by method name 0.2s after its own tween
				// starts.
				lastTW = t.DOMove(targetPos, 0.5f).SetEase(Ease.OutBack).SetDelay(delay).OnStart(() => {Invoke("PlayPopSound", 0.2f);});
				
				// With 0.05s steps, the fourth tile starts at 0.15s. Every tile takes 0.5s, so the
				// last one finishes last.
				delay += 0.05f;
			}
		}
		
		// If there are no tiles, the callback never runs and pause and star stay hidden.
		if (lastTW != null) {
		lastTW.OnComplete(()=>{
			onTweenComplete();
			pauseButton.gameObject.SetActive(true);
			star.gameObject.SetActive(true);
		});
		}
	}
	
	private void PlayPopSound()
	{
		SoundHelper.Instance.PlaySfx("buttonpop", 1f);
	}
	
	void Update () {
		
	}
}
