using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows the time a solved quiz adds ("+N") or a wrong piece takes ("-N").
/// </summary>
public class BonusTimeAnimator : MonoBehaviour {

	public Text bonusText;

	public void DoWinTextAnimation (float reward) {
		Animate("+" + reward);
	}

	public void DoPunishTextAnimation (float time) {
		Animate("-" + time);
	}

	private void Animate (string text) {
		bonusText.gameObject.SetActive(true);
		bonusText.text = text;
		bonusText.transform.localScale = Vector3.one;
		bonusText.transform.DOScale(1.3f, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
			bonusText.gameObject.SetActive(false);
		});
	}

	void Start () {
		bonusText.gameObject.SetActive(false);
	}
}
