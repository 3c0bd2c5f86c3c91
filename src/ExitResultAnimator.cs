/*
 * Runs the exit transitions on a results screen using DOTween. Three of the public start methods
 * store the scene name, send one panel to `target` and fade `overlay`. When the overlay fade
 * finishes, `OnComplete` switches to that stored scene. `StartAnimateToMoreFree` changes no scene:
 * it swaps the result panel for the more-free-games panel in place.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExitResultAnimator : MonoBehaviour
{
	public GameObject watchVideo;
	public GameObject result;
	public GameObject moreFreeGames;
	
	public Image overlay;
	
	public GameObject target;
	public GameObject origMoreFree;
	public SceneSwitcher sceneSwitcher;
	public Button[] buttonList;
	
	/// <summary>
	/// Set by each scene-switching start method and read when the overlay fade completes, so it
	/// must be stored before the tween is created.
	/// </summary>
	private string nextSceneName;
	
	public void StartAnimateFromResult(string nextSceneName)
	{
		this.nextSceneName = nextSceneName;
		watchVideo.SetActive(false);
		result.transform.DOMove(target.transform.position, 0.5f).SetEase(Ease.InBack);
		// The fade starts after 0.2s and lasts 0.5s, so the scene switches at about 0.7s, just
		// after the 0.5s panel move ends.
		overlay.DOFade(0f, 0.5f).SetDelay(0.2f).OnComplete(OnComplete);
	}
	
	public void StartAnimateToTitle(string nextSceneName)
	{
		this.nextSceneName = nextSceneName;
		moreFreeGames.transform.DOMove(target.transform.position, 0.5f).SetEase(Ease.InBack);
		overlay.DOFade(0f, 0.5f).SetDelay(0.2f).OnComplete(OnComplete);
	}
	
	public void StartAnimateToMoreFree()
	{
		watchVideo.SetActive(false);
		var DELAY_INTERVAL = 0.1f;
		// Staggers disabling by 0.1s per index: the button at index 3 becomes non-interactable at
		// 0.3s.
		for (int i = 0; i < buttonList.Length; i++) {
			var button = buttonList[i];
			DOVirtual.DelayedCall((i * DELAY_INTERVAL), () => button.interactable = false);
		}
		// The result panel leaves between 0.2s and 0.7s and is deactivated once it arrives at
		// `target`.
		result.transform.DOMove(target.transform.position, 0.5f).SetDelay(0.2f).SetEase(Ease.InBack).OnComplete(()=> {
			result.gameObject.SetActive(false);
		});
		moreFreeGames.gameObject.SetActive(true);
		// `From()` makes the panel start at `origMoreFree` and slide to its current position,
		// starting at 0.9s, after the result panel has gone.
		moreFreeGames.transform.DOMove(origMoreFree.transform.position, 0.5f).SetDelay(0.9f).From().SetEase(Ease.OutBack);
	}
	
	public void StartAnimateFromWatch(string nextSceneName)
	{
		this.nextSceneName = nextSceneName;
		result.SetActive(false);
		// Disables the Button components rather than their objects, so the watch panel stays
		// visible while it moves away.
		foreach (var button in watchVideo.GetComponentsInChildren<Button>()) {
			button.enabled = false;
		}
		watchVideo.transform.DOMove(target.transform.position, 0.5f).SetEase(Ease.InBack);
		overlay.DOFade(0f, 0.5f).SetDelay(0.2f).OnComplete(OnComplete);
	}
	
	private void OnComplete()
	{
		sceneSwitcher.SwitchScene(nextSceneName);
	}
	
	void Start () {
		
	}
	
	void Update () {
	
	}
}
