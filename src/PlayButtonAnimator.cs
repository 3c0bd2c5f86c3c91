/*
 * Animates the title-screen play choice into the logo and then loads the "game" scene.
 * `StartAnimation` hides clutter and picks the single or multiplayer button. It sets the matching
 * logo piece sprite and flies that button onto the piece. A burst of logo, outline and overlay
 * effects follows. The logo fade's completion triggers the scene switch.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayButtonAnimator : MonoBehaviour 
{
	public Transform playButton;
	public Transform multiButton;
	
	public Transform logo;
	public Transform pieceOnLogo;
	public Transform outline;
	public Transform overlay;
	
	public Transform tapHere;
	
	public Transform[] objectsToHide;
	
	public SceneSwitcher sceneSwitcher;
	public NextPeerManager nextPeerManager;
	
	public Sprite singlePlayLogoSprite;
	public Sprite multiPlayLogoSprite;

	void Start () {
		
	}
	
	public void StartAnimation(bool multiPlayer)
	{
		foreach (var t in objectsToHide) {
			t.gameObject.SetActive(false);
		}
	
		// Only the chosen button moves. The other is hidden at once, and the logo piece shows the
		// sprite for the chosen mode.
		if (multiPlayer) {
		
			playButton.gameObject.SetActive(false);
		
			pieceOnLogo.GetComponent<SpriteRenderer>().sprite = multiPlayLogoSprite;
			// Completion is attached to the move only. The scale tween has the same 0.5s length,
			// so both end together.
			multiButton.DOMove(pieceOnLogo.position, 0.5f).SetEase(Ease.InBack).OnComplete(OnPlayButtonComplete);
			multiButton.transform.DOScale(pieceOnLogo.localScale, 0.5f).SetEase(Ease.InBack);
		
		} else {
		
			multiButton.gameObject.SetActive(false);
			
			pieceOnLogo.GetComponent<SpriteRenderer>().sprite = singlePlayLogoSprite;
			playButton.DOMove(pieceOnLogo.position, 0.5f).SetEase(Ease.InBack).OnComplete(OnPlayButtonComplete);
			playButton.transform.DOScale(pieceOnLogo.localScale, 0.5f).SetEase(Ease.InBack);
		
		}
	}
	
	private void OnPlayButtonComplete()
	{
		SoundHelper.Instance.PlaySfx("correct", 1f);
		// Both buttons are hidden regardless of mode, since the piece on the logo now stands in
		// for the chosen one.
		playButton.gameObject.SetActive(false);
		multiButton.gameObject.SetActive(false);
		pieceOnLogo.gameObject.SetActive(true);
		outline.gameObject.SetActive(true);
		overlay.gameObject.SetActive(true);
		
		// `From()` starts the overlay fully opaque and fades it to its current alpha over 0.4s,
		// like a flash, and then deactivates it.
		overlay.GetComponent<Image>().DOFade(1f, 0.4f).From().OnComplete(() => {overlay.gameObject.SetActive(false);});
		logo.DOScale(logo.transform.localScale * 1.05f, 0.5f).SetEase(Ease.OutBack).OnComplete(OnLogoComplete);
		// The outline grows to 1.5 and starts fading at 0.3s, ending at 0.5s. It is destroyed when
		// the scale ends, so it cannot be reused.
		outline.DOScale(1.5f, 0.5f).SetEase(Ease.OutQuad).OnComplete(()=>{Destroy(outline.gameObject);});
		outline.GetComponent<SpriteRenderer>().DOFade(0f, 0.2f).SetDelay(0.3f);
		
		// Plays the "win" sound 0.1s after the "correct" sound.
		Sequence seq = DOTween.Sequence().PrependInterval(0.1f).AppendCallback(()=>
		{
			SoundHelper.Instance.PlaySfx("win", 1f);
		});
	}
	
	private void OnLogoComplete()
	{
		// The logo and the piece fade together over 0.2s. Only the logo fade switches the scene,
		// about 0.7s after the button lands.
		logo.GetComponent<SpriteRenderer>().DOFade(0f, 0.2f).OnComplete(OnComplete);
		pieceOnLogo.GetComponent<SpriteRenderer>().DOFade(0f, 0.2f);
	}
	
	private void OnComplete()
	{
		sceneSwitcher.SwitchScene("game");
	}

	void Update () {
	
	}
}
