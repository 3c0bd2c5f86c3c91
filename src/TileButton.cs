/*
 * Makes one selectable piece that, when touched during play, either flies into its matching slot
 * on the board or, if marked unused, spins, costs time and greys out. Each button scans all
 * touches itself and acts only when a touch begins over its own collider. DOTween drives the
 * motion, and TangramManager receives the outcome through Correct or Wrong.
 */
using System;
using UnityEngine;

using DG.Tweening;

public class TileButton : MonoBehaviour {

	public TangramManager tangramManager;
	public String tileName;
	public bool isUnused;

	bool isTouchable = false;

	void Start () {
		isTouchable = true;
	}

	void Update () {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				Vector3 t = Camera.main.ScreenToWorldPoint(touch.position);
				// A zero-direction raycast finds the 2D collider lying under the touch point.
				RaycastHit2D hit = Physics2D.Raycast(t, Vector2.zero);
				if (hit.collider != null && hit.collider == GetComponent<Collider2D>()) {
					ProcessInput();
				}	
			}
		}

	}

	public void DoCorrectMove (Transform target) {
		// The collider switches off when the move starts so the piece can't be tapped twice;
		// TangramManager.Correct runs only after the 0.3 s tween lands.
		transform.DOMove(target.position, 0.3f).SetEase(Ease.InBack).OnStart(DisableCollider).OnComplete(onAnimationComplete);
		transform.DOScale(target.localScale, 0.3f).SetEase(Ease.InBack);
	}

	private void DisableCollider(){
		 transform.GetComponent<BoxCollider2D> ().enabled = false;
    }

	public void DoWrongMove () {
		// Spins three full turns; the penalty applies as the spin starts, and the button stays
		// untouchable afterwards.
		transform.DORotate(new Vector3 (0, 0, 360 * 3), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutBack).OnStart(() => {tangramManager.Wrong(); DisableCollider();}).OnComplete(() => {transform.GetComponent<SpriteRenderer>().color = Color.gray; isTouchable = false; });
	}
	
	void onAnimationComplete () {
		tangramManager.Correct(this);
		SoundHelper.Instance.PlaySfx("correct", 1.0f);
	}

	void ProcessInput () {
		if (tangramManager.gameState != GameState.RUNNING || !isTouchable) {
			return;
		}
		
		SoundHelper.Instance.PlaySfx("click", 1.0f);
		if (isUnused) {
			DoWrongMove();
		}
		else {
			Transform tile = tangramManager.SelectTile(this);
			// Nothing happens when the board has no child named tileName.
			if (tile != null) {
				DoCorrectMove(tile);
			}
		}
	}
	void OnMouseUpAsButton () {
	}
}
