/*
 * Sets a RectTransform's height through sizeDelta, keeping its width.
 */
using UnityEngine;

public static class RectTransformExtensions {

	public static void SetHeight (this RectTransform rectTransform, float height) {
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
	}
}
