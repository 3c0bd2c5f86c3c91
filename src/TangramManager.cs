/*
 * Runs one round of the timed tangram puzzle. It walks through quizCycle building each puzzle and
 * counts down a timer that correct solves refill and wrong taps drain. The round ends with score
 * saving, leaderboard submission and a scene change. Tile buttons call Correct or Wrong; filling
 * every required slot in baseTangram triggers Win, whose animation leads to NewGame. When timer
 * reaches zero it either offers extra time once or plays the time-out animation, which ends in
 * GameOver. gameState, changed through ChangeState, gates input and, in multiplayer, shows or
 * hides the NextPeerManager ranking.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

using DG.Tweening;

public class TangramManager : MonoBehaviour {

	public QuizData currentQuiz;
	public Transform baseTangram;
	public Transform buttons;
	public QuizBuilder quizBuilder;
	
	/// <summary>
	/// Round length in seconds: totalGameTime, plus extraGameTime when the one-shot bonus flag was
	/// set, e.g. 60 + 15 = 75 with the defaults.
	/// </summary>
	private float gameTimeUsed;
	public float totalGameTime = 60;
	public float extraGameTime = 15;
	/// <summary>
	/// Remaining seconds; Update counts it down only while gameTimer reports started, and rewards,
	/// penalties and extra time change it directly.
	/// </summary>
	public float timer = 0;
	public float punishmentTime = 1;
	public float rewardTime = 5;

	public GameObject pauseDialog;
	public GameTimer gameTimer;
	public GameScore gameScore;
	public StarSystem gameReward;

	public ExtraTimeOffer extraTimeOffer;
	public GameStartAnimator startAnimator;
	public TimeOutAnimator timeOutAnimator;
	public TileAnimator tileAnimator;
	public WrongAnimator wrongAnimator;
	public WinAnimator winAnimator;
	public BonusTimeAnimator bonusTimeAnimator;
	public TimeRunOutAnimator timeRunOutAnimator;

	public GameState gameState;
	/// <summary>
	/// State before the last ChangeState; StartExtraTime uses it to decide whether to resume play
	/// or begin the next puzzle.
	/// </summary>
	GameState prevState;
	
	public bool playWithExtraTime;

	/// <summary>
	/// Read once when the component object is constructed, before Awake, so it holds whatever
	/// AchievementManager.Instance was at that moment.
	/// </summary>
	private AchievementManager achManager = AchievementManager.Instance;

	/// <summary>
	/// Puzzle identifiers played in order; quizIndex points into it and cycleCount counts completed
	/// passes, which raise rewards.
	/// </summary>
	public int[] quizCycle;
	int quizIndex;
	int cycleCount;
	/// <summary>
	/// Current streak of correct taps; Wrong resets it to zero.
	/// </summary>
	int correctCount;
	int currentHighestCount;
	

	int puzzleCompleted;
	int highestPuzzleCompleted;

	ScoreHash score;

	/// <summary>
	/// Reading the extra-time flag in Awake sets gameTimeUsed before any Start method of other
	/// scene objects can read GameTimeUsed.
	/// </summary>
	void Awake () {
		CheckUseExtraTime();
	}

	void Start () {
		score = new ScoreHash();

		cycleCount = 0;
		quizIndex = 0;
		correctCount = 0;

		puzzleCompleted = 0;
		// Stored bests from earlier games, so the per-game records are only written when beaten or
		// equalled.
		highestPuzzleCompleted = achManager.getAchievementValue("puzzle_per_game");
		currentHighestCount = achManager.getAchievementValue("correct_count");

		timeOutAnimator.gameObject.SetActive(false);
		// The start animation calls StartQuiz when it finishes; until then the state is
		// WAIT_NEW_QUIZ, so tile taps are ignored.
		startAnimator.StartAnimator(StartQuiz);
		ChangeState(GameState.WAIT_NEW_QUIZ);
	}

	/// <summary>
	/// Acts only in multiplayer: the ranking is shown while waiting for a new quiz or at game over,
	/// and hidden in every other handled state.
	/// </summary>
	void StateChanged(){
		switch(gameState){
			case GameState.WAIT_NEW_QUIZ: 
                    if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
                    {
                        NextPeerManager.Instance.ShowRanking();
                    }
	                break;
			case GameState.PAUSE : 
                    if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
                    {
                        NextPeerManager.Instance.HideRanking();
                    }
	                break;
			case GameState.GAME_OVER : 
                    if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
                    {
                        NextPeerManager.Instance.ShowRanking();
                    }
	                break;
            case GameState.RUNNING :
                    if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
                    {
                        NextPeerManager.Instance.HideRanking();
                    }
	                break;
	        case GameState.OFFER_EXTRA_TIME: 
                    if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
                    {
                        NextPeerManager.Instance.HideRanking();
                    }
	                break;
	        case GameState.MULTIPLAYER_ENDED:
	        		if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
	        		{
	            		NextPeerManager.Instance.HideRanking();
	            	}
	                break;
		}
	}

	void ChangeState(GameState newState){
		// prevState is recorded before switching so StartExtraTime can tell what the extra-time
		// offer interrupted.
		prevState = gameState;
		gameState = newState;
		StateChanged();
	}

	void CheckUseExtraTime () {
		playWithExtraTime = EncryptedPlayerPrefs.GetInt (SaveDataKeys.PLAY_WITH_EXTRA, 0) == 1;
		
		if (playWithExtraTime) {
			gameTimeUsed = totalGameTime + extraGameTime;
		}
		else {
			gameTimeUsed = totalGameTime;
		}
		
		// The flag is cleared at once, so the extra time applies to this game only.
		EncryptedPlayerPrefs.SetInt (SaveDataKeys.PLAY_WITH_EXTRA, 0);
	}

	public void StartQuiz () {
		quizBuilder.NewQuiz(quizCycle[quizIndex]);

		tileAnimator.AnimateNewQuizButton(GameReady);

		// Stars shown equal the puzzle's reward plus completed cycles, the same amount Win adds to
		// the score.
		gameReward.SetStar(currentQuiz.reward + cycleCount);
	}

	void GameReady () {
		gameTimer.StartTimer();
		ChangeState(GameState.RUNNING);
	}
	
	public void PauseGame () {
		gameTimer.StopTimer();
		ChangeState(GameState.PAUSE);
	}
	
	public void ResumeGame () {
		gameTimer.StartTimer();
		ChangeState(GameState.RUNNING);
	}

	public void ExitGame () {
        if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
        {
            NextPeerManager.Instance.PlayerExitGame();
        }
        GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>().SwitchScene("start");
	}
	
	public void RetryGame () {
		GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>().SwitchScene("game");
	}

	/// <summary>
	/// When the app goes to the background during play, the game pauses and the pause dialog opens;
	/// after a multiplayer game has ended, a return to the menu is scheduled two seconds later.
	/// </summary>
	void OnApplicationPause () {
		if (gameState == GameState.RUNNING) {
			PauseGame();
			pauseDialog.SetActive(true);
		}
        else if(gameState == GameState.MULTIPLAYER_ENDED){
        	Invoke("BackToMainMenu", 2.0f);
        }
	}

    void BackToMainMenu()
    {
        // Leaves only if NextPeerManager reports the session is no longer on.
        if (!NextPeerManager.Instance.isGameOn)
        {
            GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>().SwitchScene("start");
        }
    }

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (gameState == GameState.RUNNING) {
				PauseGame();
				pauseDialog.SetActive(true);
			} 
            else if(gameState == GameState.MULTIPLAYER_ENDED){
           		GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>().SwitchScene("start");
            } 
		}

		// The countdown runs only while gameTimer is started, so paused, waiting and game-over
		// phases freeze it.
		if (gameTimer.TimerStarted) {
			timer -= Time.deltaTime;

			// Clamped to zero; if the wrong-tap animation is still playing, the expiry check
			// simply repeats next frame.
			if (timer <= 0) {
				timer = 0;
				if (wrongAnimator.isFinishedAnimation) {
					gameTimer.StopTimer();
					// Extra time is offered at most once per game and only when available;
					// otherwise the round ends.
					if (extraTimeOffer.offerShownTimes < 1 && extraTimeOffer.IsExtraTimeAvailable) {
						ChangeState(GameState.OFFER_EXTRA_TIME);
						extraTimeOffer.Show();
					}
					else {
						StartTimeoutAnimation();
					}
				}
			}
			
			// Guarded by isAnimationStarted so the warning animation starts once, when five or
			// fewer seconds remain.
			if(timer <= 5 && !timeRunOutAnimator.isAnimationStarted){
				timeRunOutAnimator.StartAnimation();
			}

			gameTimer.SetTimer();
		}
	}
	
	/// <summary>
	/// Called when the extra-time offer is accepted: if the offer interrupted a win (prevState
	/// WAIT_NEW_QUIZ) the next puzzle starts, and if it interrupted play the timer resumes.
	/// </summary>
	public void StartExtraTime () {
		timer += extraGameTime;
		gameTimer.SetTimer();
		if(prevState == GameState.WAIT_NEW_QUIZ){
			NewGame();
		}
		else if(prevState == GameState.RUNNING){
			gameTimer.StartTimer();
			ChangeState(GameState.RUNNING);
		}
	}

	/// <summary>
	/// Hides the board and buttons and lets the time-out animation call GameOver when done; in
	/// multiplayer NextPeerManager is also told via InformReadyEnd.
	/// </summary>
	public void StartTimeoutAnimation () {
		ChangeState(GameState.GAME_OVER);
		baseTangram.gameObject.SetActive(false);
		buttons.gameObject.SetActive(false);
		timeOutAnimator.gameObject.SetActive(true);
		timeOutAnimator.StartAnimation(GameOver);

        if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
        {
            NextPeerManager.Instance.InformReadyEnd();
        }

	}

	/// <summary>
	/// Children named "unused" or "outline" are skipped; every other slot must be active for the
	/// puzzle to count as solved.
	/// </summary>
	bool CheckAllActive () {
		foreach (Transform child in baseTangram) {
			if (!child.name.Equals("unused") && !child.name.Equals("outline") && !child.gameObject.activeSelf) {
				return false;
			}
		}

		return true;
	}

	void NewCycle () {
		quizIndex = 0;
		cycleCount++;
	}

	/// <summary>
	/// Advances to the next entry and wraps into a new cycle, e.g. with three entries and quizIndex
	/// 2 it becomes 3, so NewCycle resets it to 0 and cycleCount becomes 1.
	/// </summary>
	void NewGame () {
		quizIndex++;
		if (quizIndex >= quizCycle.Length) {
			NewCycle();
		}

		// The previous puzzle is cleared before the next one is built.
		quizBuilder.ClearQuiz();

		quizBuilder.NewQuiz(quizCycle[quizIndex]);
		
		tileAnimator.AnimateNewQuizButton (GameReady);

		gameReward.SetStar(currentQuiz.reward + cycleCount);
	}

	void NoNewGame(){

	}

	/// <summary>
	/// The gain is the puzzle reward plus cycleCount, so each full pass through quizCycle is worth
	/// one more point per puzzle.
	/// </summary>
	void Win () {
		score.AddValue(currentQuiz.reward + cycleCount);

        if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
        {
            NextPeerManager.Instance.ReportScore((uint) score.Score);
        }
        
        // If time already ran out or the offer is showing, no time is added and the animation ends
        // without starting a new puzzle.
        if (gameState != GameState.GAME_OVER && gameState != GameState.OFFER_EXTRA_TIME) {
			AddTimeReward();
			gameTimer.StopTimer();
			gameTimer.SetTimer();
			ChangeState(GameState.WAIT_NEW_QUIZ);
			winAnimator.StartAnimation(baseTangram, NewGame);
		}
		else {
			if(gameState == GameState.OFFER_EXTRA_TIME){
				// Marking WAIT_NEW_QUIZ makes an accepted offer start the next puzzle through
				// StartExtraTime.
				prevState = GameState.WAIT_NEW_QUIZ;
			}
			winAnimator.StartAnimation(baseTangram, NoNewGame);
		}
		puzzleCompleted++;
	}

	void AddTimeReward () {
		// The reward drops by one second every two cycles (integer division), with a floor of one:
		// with rewardTime 5 it is 5 at cycles 0–1, 4 at cycles 2–3, and 1 from cycle 8 on.
		float reward = (rewardTime - (cycleCount/2)) > 1 ? rewardTime - (cycleCount/2) : 1;
		timer += reward;

		Debug.Log ("quiz cycle:" + cycleCount + ", reward time:" + reward);
		bonusTimeAnimator.DoWinTextAnimation(reward);
	}

	void AddTimePunishment () {
		// This can push timer below zero; Update clamps it on its next countdown frame.
		timer -= punishmentTime;
		bonusTimeAnimator.DoPunishTextAnimation(punishmentTime);
	}

	public void Wrong () {
		AddTimePunishment ();
		wrongAnimator.DoWrongAnimation ();
		correctCount = 0;
		Debug.Log ("wrong! correctCount:" + correctCount);
	}

	/// <summary>
	/// Turns on the matching slot in baseTangram and hides the button; Win runs before the streak
	/// is raised.
	/// </summary>
	public void Correct (TileButton tileButton) {
		Transform tile = baseTangram.FindChild (tileButton.tileName);

		tile.gameObject.SetActive (true);

		tileButton.gameObject.SetActive (false);
		
		if (CheckAllActive ()) {
			Win ();
		}
		correctCount++;
		
		CheckCorrectCount ();
	}

	void GameOver () {
		int highScore = EncryptedPlayerPrefs.GetInt (SaveDataKeys.HIGHSCORE, 0);
		// isNew and the stored high score come from the same comparison, so an equal score does
		// not count as new.
		int isNew = score.Score > highScore ? 1 : 0;
		highScore = score.Score > highScore ? score.Score : highScore;
		EncryptedPlayerPrefs.SetInt (SaveDataKeys.SCORE, score.Score);
		EncryptedPlayerPrefs.SetInt (SaveDataKeys.HIGHSCORE, highScore);
		EncryptedPlayerPrefs.SetInt (SaveDataKeys.IS_HIGHSCORE, isNew);
		achManager.SetAchievementValue("score", highScore);

		CheckPuzzleCompleted();
		quizBuilder.EndGame();
		SubmitScore(score.Score);

        if (GameSetting.Instance.gameMode == MODE.MULTIPLAYER)
        {
            int gameCount = PlayerPrefs.GetInt("gameAdsCount", 0);
            // Checked before incrementing, so an ad shows on the first multiplayer game and then
            // every gamePerAds games, e.g. with 3 on games 1, 4 and 7.
            bool runAds = gameCount % GameSetting.Instance.gamePerAds == 0;
            gameCount++;
            PlayerPrefs.SetInt("gameAdsCount", gameCount);
            if (runAds)
            {
                // Each handler removes both subscriptions, so whichever of dismissal or failure
                // fires first ends the game and leaves neither attached.
                AdsorbEvents.adsorbOnInterstitialAdDismissed += this.adsorbOnInterstitialAdDismissed;
                AdsorbEvents.adsorbOnInterstitialAdFailed += adsorbOnInterstitialAdFailed;
                AdsorbAdsManager.Instance.ShowInterstitialAd();
            }
            else
            {
                EndNextPeerGame();
            }
        }
        else
        {
            GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>().SwitchScene("result");
        }
        
	}

    //Invoked when interstitial ad is dismissed
    public void adsorbOnInterstitialAdDismissed()
    {
        Debug.Log("Adsorb Example - adsorbOnInterstitialAdDismissed");
        EndNextPeerGame();
        //Cleanup
        AdsorbEvents.adsorbOnInterstitialAdDismissed -= this.adsorbOnInterstitialAdDismissed;
        AdsorbEvents.adsorbOnInterstitialAdFailed -= this.adsorbOnInterstitialAdFailed;
    }

    //Invoked when interstitial ad failed to load
    public void adsorbOnInterstitialAdFailed()
    {
        Debug.Log("Adsorb Example - adsorbOnInterstitialAdFailed");
        EndNextPeerGame();
        //Cleanup
        AdsorbEvents.adsorbOnInterstitialAdDismissed -= this.adsorbOnInterstitialAdDismissed;
        AdsorbEvents.adsorbOnInterstitialAdFailed -= this.adsorbOnInterstitialAdFailed;
    }

	void SubmitScore (int score) {
		PlayGameServiceHelper.Instance.AddToLeaderboard(score);
	}

    void OnMultiplayerAdsClosed()
    {
        EndNextPeerGame();
    }

    /// <summary>
    /// MULTIPLAYER_ENDED is the state in which Escape or an app pause returns to the start scene;
    /// the final score is reported here.
    /// </summary>
    void EndNextPeerGame()
    {
        ChangeState(GameState.MULTIPLAYER_ENDED);
        NextPeerManager.Instance.EndGameAndReportScore((uint)score.Score);
    }

	public Transform SelectTile (TileButton tileButton) {
		return baseTangram.FindChild(tileButton.tileName);
	}

	/// <summary>
	/// Only the pausing transition is handled; resuming does nothing here.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (pause) OnApplicationPause();
	}
	void OnApplicationQuit () {
		quizBuilder.TemporarySaveData();
	}

	void CheckPuzzleCompleted () {
		// Uses >=, so an equal count rewrites the same stored best.
		if (puzzleCompleted >= highestPuzzleCompleted) {
			highestPuzzleCompleted = puzzleCompleted;
			achManager.SetAchievementValue("puzzle_per_game", highestPuzzleCompleted);
		}
		Debug.Log ("puzzle completed " + puzzleCompleted + ", current highest:" + highestPuzzleCompleted);
	}
	
	void CheckCorrectCount () {
		if (correctCount >= currentHighestCount) {
			currentHighestCount = correctCount;
			achManager.SetAchievementValue("correct_count", currentHighestCount);
		}
		Debug.Log ("correctCount " + correctCount + ", current highest:" + currentHighestCount);
	}

	public float GameTimeUsed{
		get{ 
			return gameTimeUsed; 
		}
	}

    public int Score {
        get {
            return score.Score;
        }
    }

    public GameState CurrentGameState {
        get {
            return gameState;
        }
    }
}

/// <summary>
/// Holds the score as two ints that AddValue fills alternately; Score is their sum. E.g.
/// AddValue(3) then AddValue(4) leaves secondPart 3 and firstPart 4, so Score is 7.
/// </summary>
public class ScoreHash {

	int firstPart = 0;
	int secondPart = 0;

	bool next;

	/// <summary>
	/// The initial value goes to firstPart and next starts true, so the first addition lands in
	/// secondPart.
	/// </summary>
	public ScoreHash (int value = 0) {
		firstPart = value;
		next = true;
	}

	public int Score {
		get {
			return firstPart + secondPart;
		}
	}

	public void AddValue (int v) {
		if (next) {
			secondPart += v;
		}
		else {
			firstPart += v;
		}
		next = !next;
	}


}
