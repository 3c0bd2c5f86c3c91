/*
 * The result screen. Start shows the last score and best score from EncryptedPlayerPrefs and plays
 * the result animation. When that animation finishes, a persistent game counter decides whether to
 * show an interstitial ad and whether to ask for a rating. The high-score animation then plays if
 * the last game set a new best. The public methods are button handlers for the leaderboard,
 * achievements, home, closing the more-free-games panel and replay.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour
{

    public Text scoreText;
    public Text bestText;

    public ResultAnimator resultAnimator;
    public HighScoreAnimator highScoreAnimator;
    public ExitResultAnimator exitResultAnimator;

    public GameObject moreFreeGames;

    public ShowVideoOffer showVideoOffer;

    private bool isHighScore;

    public bool isDebug;

    /// <summary>
    /// Number of games between rating prompts until the player picks remind or decline.
    /// </summary>
    private int defaultRateTime = 5;

    private string rateText = "If you enjoy playing Shape It Up!, please take a moment to rate it. Thanks for your support!";
    private string rateUrl = "market://details?id=com.example.shapeitup";

    // Use this for initialization
    void Start()
    {

        int score = EncryptedPlayerPrefs.GetInt(SaveDataKeys.SCORE, 0);
        int best = EncryptedPlayerPrefs.GetInt(SaveDataKeys.HIGHSCORE, 0);
        // Any non-zero stored flag counts as a new high score.
        isHighScore = EncryptedPlayerPrefs.GetInt(SaveDataKeys.IS_HIGHSCORE, 0) == 0 ? false : true;


        scoreText.text = score.ToString();
        bestText.text = best.ToString();

        moreFreeGames.SetActive(false);

        resultAnimator.StartAnimation(OnResultAnimationComplete);


    }

    private void ShowAds()
    {
        AdsorbAdsManager.Instance.ShowInterstitialAd();
    }

    private void OnResultAnimationComplete()
    {
        // gameCount is kept in plain PlayerPrefs and counts finished games across sessions. It is
        // incremented here and saved further down, after the checks have used the new value.
        int currentGameCount = PlayerPrefs.GetInt("gameCount", 0);
        currentGameCount++;
        int currentGameAdsCount = PlayerPrefs.GetInt("gameAdsCount", 0);

        // Example: with gamePerAds 3, the ad shows after games 3, 6, 9 and so on.
        if (currentGameCount % GameSetting.Instance.gamePerAds == 0)
        {
            ShowAds();
        }
        currentGameAdsCount++;

        // check if user already rate
        int nextRateShow = PlayerPrefs.GetInt("nextRateShow", defaultRateTime);
        bool userRated = PlayerPrefs.GetInt("userRated", 0) == 0 ? false : true;

        // The prompt shows when the game count is a multiple of nextRateShow (default 5, so games
        // 5, 10, 15) and only while userRated is 0.
        if (currentGameCount % nextRateShow == 0 && !userRated)
        {
            AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
            rateUs.OnComplete += onRatePopUpClose;
        }

        PlayerPrefs.SetInt("gameCount", currentGameCount);
        if (isHighScore)
        {
            highScoreAnimator.StartAnimation();
        }
    }

    private void onRatePopUpClose(AndroidDialogResult result)
    {
        // RATED records the rating and reports a "rate" value of 1. REMIND moves the interval to
        // 10 games. DECLINED sets userRated, which stops further prompts. Other results change
        // nothing.
        switch (result)    //чекаем результат диалога
        {
            case AndroidDialogResult.RATED:         //если пользователь нажал Да
                PlayerPrefs.SetInt("userRated", 1);
                // Reads back the value just saved, so this passes 1.
                AchievementManager.Instance.SetAchievementValue("rate", PlayerPrefs.GetInt("userRated", 0));

                AndroidMessage.Create("Thank You!", "We appreciate your support. Please Continue playing!");
                break;
            case AndroidDialogResult.REMIND:
                PlayerPrefs.SetInt("userRated", 0);
                PlayerPrefs.SetInt("nextRateShow", defaultRateTime + 5);
                break;
            case AndroidDialogResult.DECLINED:              //если пользователь нажал нет
                PlayerPrefs.SetInt("userRated", 1);
                PlayerPrefs.SetInt("nextRateShow", defaultRateTime + 20);
                break;
        }
    }

    /// <summary>
    /// Opening the leaderboard adds one to the "open_leaderboard" counter.
    /// </summary>
    public void ShowLeaderboard()
    {
        PlayGameServiceHelper.Instance.OpenLeaderboard();
        int storedValue = AchievementManager.Instance.getAchievementValue("open_leaderboard");
        storedValue++;
        AchievementManager.Instance.SetAchievementValue("open_leaderboard", storedValue);
    }

    public void ShowAchievement()
    {
        PlayGameServiceHelper.Instance.OpenAchievement();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HomeClicked() {
        exitResultAnimator.StartAnimateToMoreFree();
    }

    public void MoreFreeCloseClicked() {
        exitResultAnimator.StartAnimateToTitle("start");
    }

    public void ReplayClicked()
    {
        // Replay always starts a single-player game, whatever the previous mode was.
        GameSetting.Instance.gameMode = MODE.SINGLE;
        exitResultAnimator.StartAnimateFromResult("game");
    }
}
