/*
 * Drives the game through a Game harness that runs scripted steps such as taps, clicks, waits and
 * dialog answers, then checks the rules for scoring, quiz order, decoy penalties, the button grid,
 * saved quizzes, achievements, day streaks, best scores, extra time, ads, rating prompts and
 * update dialogs. Most tests start play through Loaded or StartGame. They read results from
 * TangramManager fields, from achievement counters via Value, from the text that Run returns and
 * from saved player prefs. Passing game.data to a new Game carries saved state into a second
 * session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tangram.Tests
{
	/// <summary>The rules that play rests on.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Reads a named counter from the AchievementManager singleton, such as correct_count,
		/// achievement_count, days_in_a_row or rate.
		/// </summary>
		static int Value(string key) { return AchievementManager.Instance.getAchievementValue(key); }

		/// <summary>The game scene loaded, before its first quiz is built.</summary>
		static TangramManager Loaded(Game game, params int[] quizCycle)
		{
			game.Title();
			game.Run("tap PlayButton", "wait 1.5");
			TangramManager tm = game.Find<TangramManager>("TangramManager");
			// The cycle is set between the two waits, after the scene exists and before its first
			// quiz is built, so the first quiz takes the first difficulty in the cycle.
			tm.quizCycle = quizCycle;
			game.Run("wait 3.5");
			return tm;
		}

		/// <summary>Lets the time run out, declines the extra time and waits for the result.</summary>
		static string Finish(Game game) { return game.Run("wait 61", "click NoButton", "wait 4"); }

		[Fact]
		public void Score_alternates_between_its_two_parts()
		{
			// The calls go to the two parts in turn: 3 and 5 land in secondPart (8) and 4 lands in
			// firstPart, so Score is their sum, 12.
			ScoreHash score = new ScoreHash();
			score.AddValue(3);
			score.AddValue(4);
			score.AddValue(5);
			Assert.Equal(12, score.Score);
			Assert.Equal(4, Game.Field<int>(score, "firstPart"));
			Assert.Equal(8, Game.Field<int>(score, "secondPart"));
		}

		[Fact]
		public void Quiz_cycle_wraps_and_grows_the_reward_while_the_time_reward_shrinks()
		{
			using (Game game = new Game())
			{
				// With the cycle 1, 2 the first quiz has difficulty 1, the next has 2, and the one
				// after wraps back to 1; in the first pass each reward equals its difficulty.
				TangramManager tm = Loaded(game, 1, 2);
				game.Solve();
				Assert.Equal(2, tm.currentQuiz.difficulty);
				string stars = game.Run("show");
				// The difficulty-2 quiz shows stars up to Star2 and no Star3.
				Assert.Contains("  Star2\n", stars);
				Assert.DoesNotContain("  Star3\n", stars);
				game.Solve();
				Assert.Equal(1, tm.currentQuiz.difficulty);
				Assert.Equal(1 + 2, tm.Score);
				// The third solve finishes a quiz in the second pass, so its reward is difficulty
				// 1 plus 1 and the score rises from 3 to 5.
				Assert.Contains("BonusText \"+5\"", game.Solve());
				Assert.Equal(1 + 2 + (1 + 1), tm.Score);

				// Setting cycleCount skips ahead: the difficulty-2 quiz is now worth 2 + 3, taking
				// the score from 5 to 10, while the time bonus falls from +5 to +4.
				Game.SetField(tm, "cycleCount", 3);
				Assert.Contains("BonusText \"+4\"", game.Solve());
				Assert.Equal(5 + (2 + 3), tm.Score);
				Game.SetField(tm, "cycleCount", 12);
				Assert.Contains("BonusText \"+1\"", game.Solve());
				// At cycle 12 the bonus is down to +1, and the star count of the new current quiz
				// is its reward plus 12.
				Assert.Contains("StarCount \"x" + (tm.currentQuiz.reward + 12) + "\"", game.Run("show"));
			}
		}

		[Fact]
		public void A_decoy_costs_a_second_once_and_resets_the_streak()
		{
			using (Game game = new Game())
			{
				TangramManager tm = Loaded(game, 2);
				// One correct piece raises the streak counter correct_count to 1.
				game.Run("tap big_triangle_a(Clone)", "wait 0.4");
				Assert.Equal(1, Value("correct_count"));
				float before = tm.timer;
				string wrong = game.Run("tap unused(Clone)", "wait 0.2", "show");
				Assert.Contains("BonusText \"-1\"", wrong);
				// The timer drops by about 1.2 over a 0.2 second wait, which is one second of
				// penalty on top of the time that passed.
				Assert.InRange(before - tm.timer, 1.2f, 1.3f);
				game.Run("wait 0.5");
				// After the penalty the decoy is greyed out.
				Assert.Equal(Color.gray, game.Find<SpriteRenderer>("unused(Clone)").color);
				before = tm.timer;
				game.Run("tap unused(Clone)", "wait 0.2");
				// A second tap on the greyed decoy costs nothing beyond the 0.2 seconds that pass.
				Assert.InRange(before - tm.timer, 0.2f, 0.3f);
				game.Run("tap big_triangle_b(Clone)", "wait 0.4", "tap medium_triangle(Clone)", "wait 0.4");
				// Three correct pieces were tapped in all, but the decoy reset the streak, so only
				// the two after it count.
				Assert.Equal(2, Value("correct_count"));
			}
		}

		[Fact]
		public void Button_grid_is_near_square_within_its_caps_and_centred()
		{
			using (Game game = new Game())
			{
				TangramManager tm = Loaded(game, 1);
				DynamicButtonTiles tiles = tm.buttons.GetComponent<DynamicButtonTiles>();
				// Each pair is a requested piece count and the button count it should produce,
				// e.g. 7 pieces fill a 9-button grid and 16 fill 18.
				foreach (int[] c in new[] { new[] { 4, 4 }, new[] { 7, 9 }, new[] { 10, 12 }, new[] { 16, 18 } })
				{
					tiles.GenerateTile(c[0]);
					// The short wait lets the rebuilt grid settle before its children are counted.
					game.Run("wait 0.1");
					Assert.Equal(c[1], tm.buttons.childCount);
					// The grid stays centred at x = -3, to three decimal places, whatever its
					// size.
					Assert.Equal(-3f, tm.buttons.position.x, 3);
				}
			}
		}

		[Fact]
		public void Played_quizzes_are_saved_skipped_on_load_and_offered_again_when_a_level_runs_out()
		{
			using (Game game = new Game())
			{
				game.Run("wait 1");
				QuizManager first = new QuizManager();
				first.LoadData();
				// Two draws from level 1 return two different quizzes, and SaveData stores their
				// ids joined by ";".
				int a = first.GetRandomQuiz(1).quizID, b = first.GetRandomQuiz(1).quizID;
				Assert.NotEqual(a, b);
				first.SaveData();
				Assert.Equal(a + ";" + b, EncryptedPlayerPrefs.GetString(SaveDataKeys.USED_QUIZ_DATA, ""));

				QuizManager next = new QuizManager();
				next.LoadData();
				int c = next.GetRandomQuiz(1).quizID;
				// A fresh manager loads the saved ids and skips them, so its draw is the one quiz
				// left; level 1 holds ids 1, 2 and 3 here.
				Assert.Equal(new[] { 1, 2, 3 }, new[] { a, b, c }.OrderBy(id => id));
				next.SaveData();
				// Once the level has run out the saved list is cleared to an empty string; the
				// default "x" tells an empty value apart from a missing key.
				Assert.Equal("", EncryptedPlayerPrefs.GetString(SaveDataKeys.USED_QUIZ_DATA, "x"));
				Assert.InRange(next.GetRandomQuiz(1).quizID, 1, 3);
				DeserializedQuizLoader loader = new DeserializedQuizLoader();
				loader.LoadAllQuizzes();
				// An unknown quiz id gives null rather than a quiz.
				Assert.Null(loader.GenerateQuiz(99));
			}
		}

		[Fact]
		public void Achievements_compare_unlock_once_and_keep_claims_and_a_distinct_count()
		{
			using (Game game = new Game())
			{
				game.Run("wait 1");
				AchievementDatabase db = AchievementDatabase.Instance;
				AchievementManager manager = AchievementManager.Instance;
				// Adds one test achievement per Comparator value, each watching the "mute" counter
				// with a target of 2.
				foreach (Comparator c in Enum.GetValues(typeof(Comparator)))
					db.AchievementList.Add(new AchievementData(c.ToString(), "g" + c, "", c.ToString(), "mute", 2, c));
				List<string> unlocked = new List<string>();
				db.onAchievementUnlocked += ad => unlocked.Add(ad.id);

				manager.SetAchievementValue("mute", 2);
				// At 2 the equal and both or-equal comparators pass.
				Assert.Equal(new[] { "EQUAL", "LESS_OR_EQUAL", "MORE_OR_EQUAL" }, unlocked.OrderBy(id => id));
				manager.SetAchievementValue("mute", 3);
				manager.SetAchievementValue("mute", 1);
				// Raising to 3 then lowering to 1 adds MORE and LESS along with #030, and no
				// earlier id is reported a second time.
				Assert.Equal(new[] { "#030", "EQUAL", "LESS", "LESS_OR_EQUAL", "MORE", "MORE_OR_EQUAL" }, unlocked.OrderBy(id => id));

				manager.SetAchievementValue("first_timer", 1);
				manager.SetAchievementValue("first_timer", 1);
				// Setting first_timer twice counts one unlock, taking the distinct count from 6 to
				// 7.
				Assert.Equal(7, Value("achievement_count"));
				AchievementData welcome = db.AchievementList.Cast<AchievementData>().Single(ad => ad.id == "#055");
				db.Claim(welcome);
				db.Claim(db.AchievementList.Cast<AchievementData>().Single(ad => ad.id == "#001"));
				// Only #055 ends up in the saved claim list, each id followed by ";".
				Assert.Equal("#055;", EncryptedPlayerPrefs.GetString("claimed_achievement", ""));

				using (Game again = new Game(null, game.data))
				{
					again.Run("wait 1");
					AchievementData restored = AchievementDatabase.Instance.AchievementList.Cast<AchievementData>().Single(ad => ad.id == "#055");
					// The second session restores #055 as both unlocked and claimed.
					Assert.True(restored.unlocked && restored.claimed);
					AchievementManager.Instance.SetAchievementValue("share", 3);
					// The count resumes from the saved 7, so one more unlock makes it 8.
					Assert.Equal(8, Value("achievement_count"));
				}
			}
		}

		[Fact]
		public void Days_in_a_row_grow_on_the_next_day_stay_on_the_same_day_and_restart_after_a_gap()
		{
			using (Game game = new Game())
			{
				game.Run("wait 1");
				// The last open day is stored as yyyy-MM-dd; yesterday's date turns a streak of 2
				// into 3.
				PlayerPrefs.SetString("last_open_day", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
				AchievementManager.Instance.SetAchievementValue("days_in_a_row", 2);
				TimeChecker.Instance.CheckTime();
				Assert.Equal(3, Value("days_in_a_row"));
				// A second check on the same day leaves the streak at 3, and a gap of two days
				// restarts it at 1.
				TimeChecker.Instance.CheckTime();
				Assert.Equal(3, Value("days_in_a_row"));
				PlayerPrefs.SetString("last_open_day", DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
				TimeChecker.Instance.CheckTime();
				Assert.Equal(1, Value("days_in_a_row"));
			}
		}

		[Fact]
		public void Equalling_the_best_score_is_no_new_best()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				game.Solve();
				EncryptedPlayerPrefs.SetInt(SaveDataKeys.HIGHSCORE, 1);
				// With ads off the game ends without the extra-time offer; a score equal to the
				// stored best of 1 leaves the flag at 0, the best unchanged and no effect shown.
				string result = game.Run("ads off", "wait 64", "show");
				Assert.Equal(0, EncryptedPlayerPrefs.GetInt(SaveDataKeys.IS_HIGHSCORE, 1));
				Assert.Equal(1, EncryptedPlayerPrefs.GetInt(SaveDataKeys.HIGHSCORE, 0));
				Assert.DoesNotContain("HighScoreEffect", result);
			}
		}

		[Fact]
		public void Extra_time_is_declined_skipped_without_ads_or_watched_on_the_ad_network_offer()
		{
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				game.Run("wait 56");
				// Four seconds before the end the run-out animation has started and the timer bar
				// is red.
				Assert.True(game.Find<TimeRunOutAnimator>("TangramManager").isAnimationStarted);
				Assert.Equal("timer_red", game.Find<UnityEngine.UI.Image>("TimerBar").sprite.name);
				game.Run("wait 5", "click NoButton");
				Assert.Equal(GameState.GAME_OVER, tm.gameState);
			}
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				game.Run("ads off", "wait 61");
				Assert.Equal(GameState.GAME_OVER, tm.gameState);
				// Without ads the game ends at once and the offer is never shown.
				Assert.Equal(0, tm.extraTimeOffer.offerShownTimes);
			}
			using (Game game = new Game())
			{
				game.StartGame();
				TangramManager tm = game.Find<TangramManager>("TangramManager");
				Assert.Contains("adsorb: offer screen video shown", game.Run("adgui on", "wait 61"));
				game.Run("wait 1");
				Assert.Equal(GameState.RUNNING, tm.gameState);
				// Watching the offered video puts the game back to running with roughly 11 to 15
				// seconds on the timer.
				Assert.InRange(tm.timer, 11, 15);
			}
		}

		[Fact]
		public void Result_shows_an_interstitial_every_third_game_and_asks_for_a_rating_every_fifth()
		{
			using (Game game = new Game())
			{
				// gameCount counts finished games, so a stored 2 makes this the third game.
				PlayerPrefs.SetInt("gameCount", 2);
				game.StartGame();
				string third = Finish(game);
				Assert.Contains("adsorb: interstitial shown", third);
				Assert.DoesNotContain("rate dialog", third);

				PlayerPrefs.SetInt("gameCount", 4);
				game.Run("click ReplayButton", "wait 5");
				string fifth = Finish(game);
				Assert.DoesNotContain("interstitial", fifth);
				Assert.Contains("rate dialog: Rate Us", fifth);
				game.Run("answer remind");
				// Answering remind at the fifth game schedules the next prompt for game 10.
				Assert.Equal(10, PlayerPrefs.GetInt("nextRateShow", 0));

				PlayerPrefs.SetInt("gameCount", 9);
				game.Run("click ReplayButton", "wait 5");
				Assert.Contains("rate dialog", Finish(game));
				string rated = game.Run("answer rated");
				Assert.Contains("open url: market://details?id=com.example.", rated);
				Assert.Contains("message: Thank You!", rated);
				// A rating opens the store page, thanks the player and sets the rate counter to 1;
				// after that, game 20 shows no prompt.
				Assert.Equal(1, Value("rate"));

				PlayerPrefs.SetInt("gameCount", 19);
				game.Run("answer closed", "click ReplayButton", "wait 5");
				Assert.DoesNotContain("rate dialog", Finish(game));
			}
			using (Game game = new Game())
			{
				PlayerPrefs.SetInt("gameCount", 4);
				game.StartGame();
				Finish(game);
				game.Run("answer declined");
				Assert.Equal(1, PlayerPrefs.GetInt("userRated", 0));
				// Declining marks the player as rated, pushes the next prompt to game 25 and
				// leaves the rate counter at 0.
				Assert.Equal(25, PlayerPrefs.GetInt("nextRateShow", 0));
				Assert.Equal(0, Value("rate"));
			}
		}

		[Fact]
		public void Update_dialog_only_for_a_newer_android_number_and_an_important_one_quits()
		{
			string original = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "version.xml"));
			string iosOnly = Path.GetTempFileName(), important = Path.GetTempFileName();
			// Copies of the bundled version file are written to temp files with one entry raised,
			// and each is handed to Game as a file URI.
			File.WriteAllText(iosOnly, original.Replace("number=\"1\" platform=\"ios\"", "number=\"5\" platform=\"ios\""));
			File.WriteAllText(important, original.Replace("number=\"1\" platform=\"android\" important=\"false\"", "number=\"2\" platform=\"android\" important=\"true\""));
			using (Game game = new Game(new Uri(iosOnly).AbsoluteUri))
			{
				// A newer iOS number alone brings no dialog and the start scene stays loaded.
				Assert.DoesNotContain("dialog", game.Run("wait 3"));
				Assert.Equal("start", Application.loadedLevelName);
			}
			using (Game game = new Game(new Uri(important).AbsoluteUri))
			{
				Assert.Contains("You need to update this game to continue playing", game.Run("wait 3"));
				string answer = game.Run("answer no");
				Assert.DoesNotContain("open url", answer);
				// For an important Android update, answering no opens no link and quits the
				// application.
				Assert.Contains("application quit", answer);
			}
		}
	}
}
