/*
 * Shows a wrong-answer effect that pops from 1.2 back to its size, plays a sound, fades out and
 * hides itself, with isFinishedAnimation false for the whole 0.5 s run.
 */
using UnityEngine;
using DG.Tweening;

public class WrongAnimator : MonoBehaviour {

	public Transform root;
	public Transform wrongEffect;
	public bool isFinishedAnimation = true;

	public void DoWrongAnimation() {

		isFinishedAnimation = false;
		
		wrongEffect.gameObject.SetActive(true);

		wrongEffect.GetComponent<SpriteRenderer>().color = Color.white;

		// Read before the 1.2 override so the bounce returns to the resting scale.
		Vector3 origScale = wrongEffect.localScale;
		wrongEffect.localScale = new Vector3(1.2f, 1.2f, 1f);

		Sequence mySequence = DOTween.Sequence();

		mySequence.Append(wrongEffect.DOScale(origScale, 0.3f).SetEase(Ease.OutBounce).OnComplete(() => {
			SoundHelper.Instance.PlaySfx("wrong", 1f);
		})).Append(wrongEffect.GetComponent<SpriteRenderer>().DOFade(0f, 0.2f)).AppendCallback(OnComplete);

	}

	private void OnComplete() {
        wrongEffect.gameObject.SetActive(false);
		isFinishedAnimation = true;
    }

	// Use this for initialization
	void Start () {	
		
		wrongEffect.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
