/*
 * Fades the overlay image in from clear to its own alpha while the result object slides back from
 * tweenPos to where it started, then runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ResultAnimator : MonoBehaviour {

    public GameObject overlay;

    public GameObject result;
    public GameObject tweenPos;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }

    public void StartAnimation(TweenCallback onComplete)
    {
        Image overlayImage = overlay.GetComponent<Image>();
        Color overlayColor = overlayImage.color;
        overlayImage.color = Color.clear;

        Vector3 pos = result.transform.position;
        result.transform.position = tweenPos.transform.position;

        overlayImage.DOFade(overlayColor.a, 0.5f);
        // The move starts 0.2 s after the fade and lasts 0.5 s, so onComplete fires about 0.7 s
        // after the call.
        result.transform.DOMove(pos, 0.5f).SetDelay(0.2f).SetEase(Ease.OutBack).OnComplete(onComplete);
    }
}
