/*
 * Plays the game from start to finish through the Player's text commands, one xUnit fact per
 * feature. Each fact checks what its commands printed, the loaded scene, the TangramManager's
 * state, and the saved preferences and achievement counters. Each fact builds its own Game, which
 * is a Player on a fresh temporary data folder, and disposing the Game deletes that folder.
 * Game.Run returns only the text printed since the previous Run and fails if that text holds
 * EXCEPTION. Objects are looked up by name after the commands run, so a reference taken before a
 * scene change keeps the old instance, as the retry fact shows. The engine and the singletons are
 * static, so the assembly turns off parallel test runs.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using Prime31;
using UnityEngine;
using Xunit;

namespace Tangram.Tests
{
	/// <summary>One test for each thing the game does, played from the player's start.</summary>
	public class PlayTests
	{
		/// <summary>
		/// Counters live in the AchievementManager singleton. Game's constructor sets to null every
		/// static field whose type is its own declaring class, so a singleton held that way starts
		/// over in each fact and counts here cover only that fact's play.
		/// </summary>
		static int Value(string key) { return AchievementManager.Instance.getAchievementValue(key); }

		/// <summary>Ends a single game by time-out, without the extra-time offer.</summary>
		static string ToResult(Game game)
		{
			game.StartGame();
			// With ads off, the run passes the time limit without the extra-time offer, and 64 is
			// long enough to reach the result scene, as the game-over fact checks. Ads go back on
			// so the result's video offer works in the facts that continue from here.
			return game.Run("ads off", "wait 64", "ads on");
		}

		/// <summary>
		/// The copied version.xml differs only in the android entry's number, raised from 1 to 2,
		/// so the version read from the given file URI is newer than the bundled one and the update
		/// dialog opens.
		/// </summary>
		[Fact]
		public void Splash_signs_in_reads_both_versions_and_offers_a_newer_android_update()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "version.xml")).Replace("number=\"1\" platform=\"android\"", "number=\"2\" platform=\"android\""));
			using (Game game = new Game(new System.Uri(file).AbsoluteUri))
			{
				string splash = game.Run("wait 3");
				Assert.Contains("play games: activated", splash);
				Assert.Contains("play games: signed in", splash);
				Assert.Contains("dialog: New Update Available! | Please kindly check store to update", splash);
				// The splash scene stays loaded while the dialog waits. Answering yes opens the
				// store page and moves on to the start scene instead of quitting.
				Assert.Equal("splash", Application.loadedLevelName);
				string answer = game.Run("answer yes", "wait 1");
				Assert.Contains("open url: market://details?id=com.example.", answer);
				Assert.DoesNotContain("application quit", answer);
				Assert.Equal("start", Application.loadedLevelName);
			}
		}

		[Fact]
		public void Title_counts_the_visit_shows_the_best_and_the_badge_then_activates_play()
		{
			using (Game game = new Game())
			{
				game.Run("wait 2.5");
				Assert.Equal("start", Application.loadedLevelName);
				// After 2.5 the start scene is up but the play button's collider is still off, so
				// taps on it do nothing until it is switched on within the next 2.
				Assert.False(game.Find<BoxCollider2D>("PlayButton").enabled);
				string shown = game.Run("wait 2", "show");
				Assert.True(game.Find<BoxCollider2D>("PlayButton").enabled);
				// On fresh saved data the best score shows 0, and this first visit puts each visit
				// counter at 1.
				Assert.Contains("HighScoreText \"0\"", shown);
				Assert.Contains("number \"1\"", shown);
				Assert.Equal(1, Value("play_time"));
				Assert.Equal(1, Value("first_timer"));
				Assert.Equal(1, Value("days_in_a_row"));
			}
		}

		[Fact]
		public void Play_button_starts_a_single_game()
		{
			using (Game game = new Game())
			{
				game.Title();
				string tap = game.Run("tap PlayButton", "wait 2");
				// The analytics line joins its four parts with " / ": here the mode and a count of
				// 1.
				Assert.Contains("analytics: play game / game mode / single / 1", tap);
				Assert.Equal("game", Application.loadedLevelName);
				Assert.Equal(MODE.SINGLE, GameSetting.Instance.gameMode);
			}
		}

		[Fact]
		public void Solving_a_quiz_scores_adds_time_and_loads_the_next()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				Assert.Equal(GameState.RUNNING, tm.gameState);
				Assert.Equal(1, tm.currentQuiz.difficulty);
				QuizData first = tm.currentQuiz;
				float before = tm.timer;
				game.Run("tap square(Clone)", "wait 0.5");
				// A tapped piece becomes visible in the base tangram.
				Assert.True(tm.baseTangram.FindChild("square").gameObject.activeSelf);
				foreach (string piece in Game.Pieces.Where(p => p != "square")) game.Run("tap " + piece + "(Clone)", "wait 0.4");
				string win = game.Run("show");
				Assert.Contains("BonusText \"+5\"", win);
				Assert.Equal(1, tm.Score);
				// Worked number: the waits add up to 0.5 + 6 × 0.4 = 2.9, so with a +5 bonus the
				// timer should sit near before + 2.1. Passing before + 2 therefore shows that the
				// bonus was added.
				Assert.True(tm.timer > before + 2);
				game.Run("wait 2");
				// After the short wait the solved quiz is replaced and play goes on.
				Assert.NotSame(first, tm.currentQuiz);
				Assert.Equal(GameState.RUNNING, tm.gameState);
			}
		}

		[Fact]
		public void Pause_by_button_back_key_and_background_then_resume_exit_and_retry()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				game.Run("click PauseButton");
				Assert.Equal(GameState.PAUSE, tm.gameState);
				float paused = tm.timer;
				game.Run("wait 1");
				// While paused the timer does not move at all, so exact equality holds.
				Assert.Equal(paused, tm.timer);
				game.Run("click ResumeButton", "wait 1");
				Assert.True(tm.timer < paused);
				// The back key opens the pause dialog, and the pause command puts the game in
				// PAUSE as well.
				game.Run("key escape");
				Assert.True(GameObject.Find("PauseDialog") != null);
				game.Run("click ResumeButton", "pause");
				Assert.Equal(GameState.PAUSE, tm.gameState);
				game.Run("resume", "click RetryButton", "wait 1");
				Assert.Equal("game", Application.loadedLevelName);
				// Retry loads a new game scene with a new TangramManager, so the earlier reference
				// is stale. The waits of 1 and 4 add up to StartGame's 5 before the new game's
				// pause button is clicked.
				Assert.NotSame(tm, game.Find<TangramManager>("TangramManager"));
				game.Run("wait 4", "click PauseButton", "click ExitButton", "wait 1");
				Assert.Equal("start", Application.loadedLevelName);
			}
		}

		[Fact]
		public void Time_out_offers_extra_time_once_for_a_rewarded_video()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				game.Run("wait 61");
				// With ads on, running out of time offers extra time instead of ending the game.
				Assert.Equal(GameState.OFFER_EXTRA_TIME, tm.gameState);
				string watched = game.Run("click WatchButton", "wait 1");
				Assert.Contains("adsorb: rewarded video shown", watched);
				Assert.Equal(GameState.RUNNING, tm.gameState);
				Assert.InRange(tm.timer, 14, 15);
				// When the extra time runs out too, the game ends with no second offer.
				string end = game.Run("wait 15");
				Assert.Contains("sound: timeout", end);
				Assert.Equal(GameState.GAME_OVER, tm.gameState);
			}
		}

		[Fact]
		public void Game_over_saves_scores_achievements_and_played_quizzes_then_shows_the_result()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				game.Solve();
				string end = game.Run("ads off", "wait 64");
				// Only the one solved quiz scores, so on fresh data the score, the best score and
				// the new-high-score flag are all 1.
				Assert.Contains("play games: score 1 to leaderboard_best_score", end);
				Assert.Equal("result", Application.loadedLevelName);
				Assert.Equal(1, EncryptedPlayerPrefs.GetInt(SaveDataKeys.SCORE, 0));
				Assert.Equal(1, EncryptedPlayerPrefs.GetInt(SaveDataKeys.HIGHSCORE, 0));
				Assert.Equal(1, EncryptedPlayerPrefs.GetInt(SaveDataKeys.IS_HIGHSCORE, 0));
				Assert.Equal(1, Value("score"));
				Assert.Equal(1, Value("puzzle_per_game"));
				// Seven correct placements, one for each entry of Game.Pieces.
				Assert.Equal(7, Value("correct_count"));
				// Two quiz ids are saved: the solved quiz and the one loaded after it. Empty
				// entries from the ";" split are dropped before counting, so "a;b;" counts 2.
				Assert.Equal(2, EncryptedPlayerPrefs.GetString(SaveDataKeys.USED_QUIZ_DATA, "").Split(';').Count(id => id != ""));
			}
		}

		[Fact]
		public void Result_shows_the_scores_and_the_high_score_effect_then_replays()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				game.Solve();
				string shown = game.Run("ads off", "wait 64", "show");
				Assert.Contains("ScoreText \"1\"", shown);
				Assert.Contains("BestText \"1\"", shown);
				Assert.Contains("HighScoreEffect", shown);
				// The game count is read from plain PlayerPrefs, while the scores above come from
				// EncryptedPlayerPrefs.
				Assert.Equal(1, PlayerPrefs.GetInt("gameCount", 0));
				game.Run("click ReplayButton", "wait 1");
				Assert.Equal("game", Application.loadedLevelName);
			}
		}

		[Fact]
		public void A_finished_video_on_the_result_starts_the_next_game_with_75_seconds()
		{
			using (Game game = new Game())
			{
				ToResult(game);
				// The video button first opens an offer, seen by its WatchText. The WatchButton
				// then plays the video, and the new game gets 75 as its game time.
				string offer = game.Run("click VideoButton", "wait 2", "show");
				Assert.Contains("WatchText", offer);
				game.Run("click WatchButton", "wait 5");
				Assert.Equal("game", Application.loadedLevelName);
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				Assert.Equal(75, tm.GameTimeUsed);
				Assert.InRange(tm.timer, 73, 75);
			}
		}

		[Fact]
		public void Leaderboard_and_achievements_open_after_sign_in()
		{
			using (Game game = new Game())
			{
				game.Title();
				// While signed in, the leaderboard button prints the board, with a best of 0 on
				// fresh data, and counts the opening.
				Assert.Contains("play games leaderboard leaderboard_best_score: best 0", game.Run("click LeaderboardButton"));
				Assert.Equal(1, Value("open_leaderboard"));
				Assert.Contains("CgkI166MitMTEAIQNg 100%", game.Run("click AchievementButton"));
				// After signing out, the same button signs in again instead of opening the board,
				// yet the opening is still counted and the counter reaches 2.
				string signedOut = game.Run("signout", "click LeaderboardButton");
				Assert.Contains("play games: signed in", signedOut);
				Assert.DoesNotContain("play games leaderboard", signedOut);
				Assert.Equal(2, Value("open_leaderboard"));
			}
		}

		[Fact]
		public void Share_saves_a_png_and_sends_the_share_intent()
		{
			using (Game game = new Game())
			{
				ToResult(game);
				string shared = game.Run("click ShareButton", "wait 1.5");
				// Exactly one png must be written into the data folder, and it must start with the
				// first four bytes of the PNG file signature.
				string png = Directory.GetFiles(game.data, "Ixdeza*.png").Single();
				Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
				Assert.Contains("startActivity: android.content.Intent setAction(ACTION_SEND) putExtra(EXTRA_STREAM, android.net.Uri new(file://" + png + "))", shared);
				Assert.Equal(1, Value("share"));
			}
		}

		[Fact]
		public void Achievement_list_claims_equips_and_claims_all()
		{
			using (Game game = new Game())
			{
				game.Title();
				game.Run("click CreditButton", "wait 2");
				Assert.Equal("credit", Application.loadedLevelName);
				// The first click on this item claims its achievement, and the second click equips
				// its title, which is saved under equiped_title.
				string claim = game.Run("click AchievementItem(Clone) 55");
				Assert.Contains("analytics: achievement / claimed / Welcome! / 1", claim);
				string equip = game.Run("click AchievementItem(Clone) 55", "show");
				Assert.Contains("analytics: achievement / equiped / Welcome! / 1", equip);
				Assert.Contains("EquipedTitle \"Welcome!\"", equip);
				Assert.Equal("Welcome!", PlayerPrefs.GetString("equiped_title", ""));
				Assert.Equal(1, Value("achievement_count"));
				// Raising the share counter to 3 completes one more achievement, so the completed
				// count goes to 2 without any UI.
				AchievementManager.Instance.SetAchievementValue("share", 3);
				Assert.Equal(2, Value("achievement_count"));
				// Back to the title and into the credit scene again: claim all adds the second
				// achievement after the first in the claimed list and leaves the equipped title as
				// it was.
				game.Run("key escape", "wait 3", "click CreditButton", "wait 2", "click ClaimAllButton");
				Assert.Equal("#055;#039;", EncryptedPlayerPrefs.GetString("claimed_achievement", ""));
				Assert.Contains("EquipedTitle \"Welcome!\"", game.Run("show"));
			}
		}

		[Fact]
		public void Sound_button_mutes_and_music_follows_the_scene()
		{
			using (Game game = new Game())
			{
				Assert.Contains("music: play", game.Title());
				// Muting stops the music, swaps the button's sprite and counts the mute. While
				// muted no click sound plays, and going back to the title does not restart the
				// music. Unmuting plays it again.
				string mute = game.Run("click SoundButton");
				Assert.Contains("music: stop", mute);
				Assert.Equal("sound_off", game.Find<UnityEngine.UI.Button>("SoundButton").image.sprite.name);
				Assert.Equal(1, Value("mute"));
				Assert.DoesNotContain("sound: click", game.Run("tap PlayButton", "wait 2"));
				Assert.DoesNotContain("music: play", game.Run("click PauseButton", "click ExitButton", "wait 4"));
				Assert.Contains("music: play", game.Run("click SoundButton"));
			}
		}

		[Fact]
		public void Each_whole_hour_of_play_is_reported()
		{
			using (Game game = new Game())
			{
				game.Title();
				// Progress is set one short of 3600, a whole hour, so the 2-unit wait crosses it:
				// 3599 + 2 = 3601 gives one reported hour.
				EncryptedPlayerPrefs.SetFloat(TotalTimeCounter.TIMER_PROGRESS, 3599);
				game.Run("resume", "wait 2");
				Assert.Equal(1, Value("total_game_time"));
			}
		}

		[Fact]
		public void Notifications_are_scheduled_at_launch_and_again_on_resume()
		{
			using (Game game = new Game())
			{
				game.Run("wait 1");
				var scheduled = AndroidNotificationManager.instance.scheduled;
				// The delays are 1, 3, 7 and 14 days in seconds. For example, 86400 = 24 × 3600
				// and 1209600 = 14 × 86400.
				Assert.Equal(new long[] { 86400, 259200, 604800, 1209600 }, scheduled.Select(n => n.delaySeconds));
				Assert.Equal(3, scheduled.Take(3).Select(n => n.message).Distinct().Count());
				// Pause and resume cancel the notifications and schedule them again. The list
				// captured before the pause still holds four, so no second set piles up in it.
				string resumed = game.Run("pause", "resume");
				Assert.Contains("notifications cancelled", resumed);
				Assert.Equal(4, scheduled.Count);
			}
		}

		[Fact]
		public void Back_key_quits_on_the_title_and_goes_back_elsewhere()
		{
			using (Game game = new Game())
			{
				game.Title();
				// From the credit scene the back key returns to the start scene. On the start
				// scene it quits the application, which the player records in Quit.
				game.Run("click CreditButton", "wait 2", "key escape", "wait 1");
				Assert.Equal("start", Application.loadedLevelName);
				Assert.Contains("application quit", game.Run("key escape"));
				Assert.True(game.player.Quit);
			}
		}

		[Fact]
		public void Credit_button_leaves_the_title_and_counts_it()
		{
			using (Game game = new Game())
			{
				game.Title();
				// The credit scene loads between one and two units after the click: the start
				// scene is still loaded after 1 and the credit scene after 2.
				game.Run("click CreditButton", "wait 1");
				Assert.Equal("start", Application.loadedLevelName);
				game.Run("wait 1");
				Assert.Equal("credit", Application.loadedLevelName);
				Assert.Equal(1, Value("open_credit"));
			}
		}

		[Fact]
		public void Multiplayer_runs_a_tournament_and_reports_it()
		{
			using (Game game = new Game())
			{
				game.Title();
				// The button starts a tournament and a game scene in multiplayer mode. A ranking
				// is shown at the start and hidden after 3 more units.
				string start = game.Run("tap MultiButton", "wait 2");
				Assert.Contains("nextpeer: tournament started", start);
				Assert.Contains("analytics: play game / game mode / multiplayer / 1", start);
				Assert.Equal("game", Application.loadedLevelName);
				Assert.Equal(MODE.MULTIPLAYER, GameSetting.Instance.gameMode);
				Assert.Contains("nextpeer: ranking shown", start);
				Assert.Contains("nextpeer: ranking hidden", game.Run("wait 3"));
				// Each solved quiz reports the score to the tournament.
				Assert.Contains("nextpeer: score 1", game.Solve());
				string end = game.Run("ads off", "wait 64");
				// Game over reports the final score and ends the tournament, and the mode goes
				// back to single. The back key on the result then returns to the start scene.
				Assert.Contains("nextpeer: over with score 1", end);
				Assert.Contains("nextpeer: tournament ended", end);
				Assert.False(NextPeerManager.Instance.isGameOn);
				Assert.Equal(MODE.SINGLE, GameSetting.Instance.gameMode);
				game.Run("key escape", "wait 1");
				Assert.Equal("start", Application.loadedLevelName);
			}
		}

		[Fact]
		public void More_free_games_launch_an_installed_game_or_open_its_store_page()
		{
			using (Game game = new Game())
			{
				ToResult(game);
				game.Run("click HomeButton", "wait 2");
				// Game0 is not installed, so clicking it opens its store page with a referrer.
				// After install marks a package, Game1 launches that app instead.
				string store = game.Run("click Game0");
				Assert.Contains("open url: market://details?id=com.example.spacerun&referrer=utm_source%3DMoreFreeGames%26utm_medium%3DTangram%26utm_content%3DSpace-Run-Download%26utm_campaign%3DMoreFreeGamesCampaign", store);
				Assert.Contains("launch app: com.example.colormatch", game.Run("install com.example.colormatch", "click Game1"));
				game.Run("click CloseButton", "wait 1");
				Assert.Equal("start", Application.loadedLevelName);
			}
		}
	}
}
