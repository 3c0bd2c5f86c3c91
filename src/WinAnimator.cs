/*
 * Plays the correct-answer feedback: a white flash fades away, the quiz object swells slightly,
 * its outline detaches and expands while fading, a win sound plays, and the win text shrinks into
 * place with a temporary bold, colored look. The caller's callback runs when the quiz object's 0.5
 * s scale tween completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WinAnimator : MonoBehaviour {

	public Image overlay;
	public RectTransform winTextRect;
	public Vector3 winTextScaleFrom;
	public Color winTextColor;
	public Color winTextOrigColor;

	public void StartAnimation(Transform quizObject, TweenCallback onCompleteCallback) {

		overlay.gameObject.SetActive(true);
		overlay.color = Color.white;

		overlay.DOFade(0f, 0.2f).OnComplete(FadeoutComplete);
        
		quizObject.DOScale(quizObject.transform.localScale * 1.05f, 0.5f).SetEase(Ease.OutBack).OnComplete(onCompleteCallback);
				
		var outline = quizObject.FindChild("outline");
        // Detached so it scales on its own and can be destroyed alone; FindChild will not find it
        // on a later call for the same object.
        outline.parent = null;
        outline.gameObject.SetActive(true);

		outline.DOScale(1.5f, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
            Destroy(outline.gameObject);
		});
		outline.GetComponent<SpriteRenderer>().DOFade(0, 0.2f).SetDelay(0.3f);
        
		Sequence mySequence = DOTween.Sequence();

		mySequence.PrependInterval(0.1f).AppendCallback(() => {
			SoundHelper.Instance.PlaySfx("win", 1f);		
		});

		var winText = winTextRect.GetComponentInChildren<Text>();
		winText.color = winTextColor;
		winText.fontStyle = FontStyle.Bold;
		winText.fontSize = 65;

		winTextRect.localScale = winTextScaleFrom;

		winTextRect.DOScale(Vector3.one, 0.5f).SetEase(Ease.InQuad).OnComplete(() => {
			winText.color = winTextOrigColor;
			winText.fontStyle = FontStyle.Normal;
			winText.fontSize = 50;
		});

	}

	private void FadeoutComplete() {
        overlay.gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {	

		overlay.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
