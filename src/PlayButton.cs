/*
 * The play button for single-player or multiplayer. Its collider stays off until ActivateButton
 * turns it on and starts a pulsing scale tween. A click sets the game mode, plays a sound, logs
 * the click and mode to analytics, and starts the play animation. The static isClickable flag is
 * shared with StartGameOverlay, which clears it while the overlay is shown.
 */
using UnityEngine;
using DG.Tweening;

public class PlayButton : MonoBehaviour
{

    public bool isMultiplayerButton;
    public PlayButtonAnimator playButtonAnimator;
    public ClickLogger clickLogger;
    public Ease easing;

    public StartGameOverlay startGameOverlay;

    public float scaleDuration = 0.5f;

    /// <summary>
    /// Static, so it is shared by every play button and survives scene loads; Start sets it back to
    /// true.
    /// </summary>
    public static bool isClickable = true;

    public void ActivateButton(float delay)
    {
        GetComponent<BoxCollider2D>().enabled = true;
        // SetLoops(-1, Yoyo) repeats forever, scaling to 1.2 and back, starting after the given
        // delay.
        transform.DOScale(1.2f, scaleDuration).SetLoops(-1, LoopType.Yoyo).SetDelay(delay).SetEase(easing);
    }

    void Start()
    {
        GetComponent<BoxCollider2D>().enabled = false;

        isClickable = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (!isClickable)
            return;

        // In multiplayer, the overlay blocks further clicks while the dashboard launches, and the
        // rest of the click handling runs only in the dashboard callback.
        if (isMultiplayerButton)
        {
            startGameOverlay.Show();
            GameSetting.Instance.gameMode = MODE.MULTIPLAYER;
            NextPeerManager.Instance.testDebug();
            NextPeerManager.Instance.LaunchDashboard(() =>
            {
                GetComponent<BoxCollider2D>().enabled = false;
                SoundHelper.Instance.PlaySfx("click");
                clickLogger.LogClick("multi play button");
                LogGameMode();
                playButtonAnimator.StartAnimation(isMultiplayerButton);
            });

        }
        else
        {
            GameSetting.Instance.gameMode = MODE.SINGLE;
            // The collider is turned off before the animation so a second tap cannot start it
            // again.
            GetComponent<BoxCollider2D>().enabled = false;
            SoundHelper.Instance.PlaySfx("click");
            clickLogger.LogClick("single play button");
            LogGameMode();
            playButtonAnimator.StartAnimation(isMultiplayerButton);
        }
    }

    private void LogGameMode()
    {
        // Finds the analytics component by the object name "GAv3" on every call.
        GoogleAnalyticsV3 googleAna = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
     
        if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
        {
            googleAna.LogEvent("play game", "game mode", "multiplayer", 1);
        }
        else
        {
            googleAna.LogEvent("play game", "game mode", "single", 1);
        }

    }
}
