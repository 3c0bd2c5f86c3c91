// The host's part: builds each scene as the editor would have saved it, with only the objects that
// the scene's components use, their fields and button listeners wired, and every tapped or clicked
// object named. Also the quiz prefabs named in Quizzes.xml.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Tangram
{
	public static class Scenes
	{
		/// <summary>
		/// Player sets this before Register, and Splash copies it into
		/// VersionChecker.xmlDestinationFolder.
		/// </summary>
		public static string versionUrl;
		/// <summary>
		/// One shared 1×1 sprite backs every Img and is also TimeRunOutAnimator's normal sprite.
		/// </summary>
		static readonly Sprite blank = new Sprite("blank", 1, 1);

		/// <summary>
		/// Each builder runs when Engine.BuildScene is called with its name. The quiz prefabs are
		/// built once here rather than with any scene, so Quizzes.xml is read during registration.
		/// </summary>
		public static void Register()
		{
			Engine.scenes["splash"] = Splash;
			Engine.scenes["start"] = Title;
			Engine.scenes["game"] = Game;
			Engine.scenes["result"] = Result;
			Engine.scenes["credit"] = Credit;
			RegisterQuizPrefabs();
		}

		// ---- building blocks ----
		static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool rect = false)
		{
			// The rect flag goes to the GameObject constructor. Label and Img pass true, and the
			// RectTransform casts in Game and Credit rely on that. The position is set after
			// parenting.
			GameObject go = new GameObject(name, rect);
			if (parent != null) go.transform.SetParent(parent);
			go.transform.position = new Vector3(x, y);
			return go;
		}

		/// <summary>
		/// The sprite takes the object's name and the given size, 1×1 by default.
		/// </summary>
		static SpriteRenderer Sprite(string name, Transform parent, float x, float y, float w = 1, float h = 1)
		{
			SpriteRenderer r = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
			r.sprite = new Sprite(name, w, h);
			return r;
		}

		static Text Label(string name, Transform parent, string text)
		{
			Text t = Obj(name, parent, 0, 0, true).AddComponent<Text>();
			t.text = text;
			return t;
		}

		static Image Img(string name, Transform parent)
		{
			Image i = Obj(name, parent, 0, 0, true).AddComponent<Image>();
			i.sprite = blank;
			return i;
		}

		/// <summary>A Button with its own image and a child "image".</summary>
		static Button Btn(string name, Transform parent, UnityAction onClick)
		{
			// The button's own object carries an Image, and the child "image" is what the title
			// intro animator looks up with FindChild. A null onClick leaves the listener list
			// empty, which lets Credit add its listener after attaching AchievementItem.
			Image image = Img(name, parent);
			Button b = image.gameObject.AddComponent<Button>();
			Img("image", b.transform);
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}

		/// <summary>
		/// Each scene gets its own object named "SceneSwitcher".
		/// </summary>
		static SceneSwitcher Switcher() { return Obj("SceneSwitcher").AddComponent<SceneSwitcher>(); }

		static void Music(GameObject go, BGMState state) { go.AddComponent<BGMPlayer>().bgmState = state; }

		/// <summary>
		/// Title passes no level for its QUIT response, while Result and Credit pass "start".
		/// </summary>
		static void Back(GameObject go, BackResponses response, string level = null)
		{
			BackResponder back = go.AddComponent<BackResponder>();
			back.backResponse = response;
			back.levelName = level;
		}

		// ---- splash: also the objects kept across scenes ----
		static void Splash()
		{
			// Only this builder creates these managers. Title reads NextPeerManager.Instance while
			// it is being built, so the instance created here must exist by then.
			Obj("PlayerPrefInit").AddComponent<PlayerPrefInit>();
			Obj("GameSetting").AddComponent<GameSetting>().version = "1";
			Obj("PlayGameServiceHelper").AddComponent<PlayGameServiceHelper>().leaderboardID = "leaderboard_best_score";
			Obj("VersionChecker").AddComponent<VersionChecker>().xmlDestinationFolder = versionUrl;
			NotifManager notif = Obj("NotifManager").AddComponent<NotifManager>();
			notif.title = "Tangram";
			notif.messageList = new[] { "New puzzles are waiting for you!", "Can you beat your best score?", "Your daily puzzle break is here!" };
			notif.notifData = new[] { new NotificationData { day = 1 }, new NotificationData { day = 3 }, new NotificationData { week = 1 }, new NotificationData { week = 2 } };
			Obj("TotalTimeCounter").AddComponent<TotalTimeCounter>();
			Obj("NextPeerManager").AddComponent<NextPeerManager>();
			// AnalyticManager and ClickLogger find this object by the name "GAv3", so it must keep
			// that name.
			Obj("GAv3").AddComponent<GoogleAnalyticsV3>();
			Obj("AnalyticManager").AddComponent<AnalyticManager>();

			// The splash script gets its own switcher and moves on to "start".
			// SplashAnimationEvents, on the same object, gets a reference back to the script so
			// its timed calls reach it.
			SplashScript splash = Obj("Splash").AddComponent<SplashScript>();
			splash.sceneSwitcher = Switcher();
			splash.nextSceneName = "start";
			splash.gameObject.AddComponent<SplashAnimationEvents>().splash = splash;
		}

		// ---- title ----
		static void Title()
		{
			// A single "Title" object carries the screen script, the three animators, the sound
			// toggle, a back key that quits, and music.
			SceneSwitcher switcher = Switcher();
			GameObject title = Obj("Title");
			TitleScreenScript script = title.AddComponent<TitleScreenScript>();
			TitleScreenAnimator intro = title.AddComponent<TitleScreenAnimator>();
			TitleToCreditAnimator toCredit = title.AddComponent<TitleToCreditAnimator>();
			SoundButton sound = title.AddComponent<SoundButton>();
			Back(title, BackResponses.QUIT);
			Music(title, BGMState.PLAY);

			script.titleAnimator = intro;
			script.highScoreText = Label("HighScoreText", null, "0");

			Transform logo = Sprite("Logo", null, 0, 3, 4, 2).transform;
			SpriteRenderer piece = Sprite("PieceOnLogo", null, 0, 3);
			// The piece, outline and overlay start inactive and are handed to PlayButtonAnimator
			// further down.
			piece.gameObject.SetActive(false);
			SpriteRenderer outline = Sprite("Outline", null, 0, 3);
			outline.gameObject.SetActive(false);
			Image overlay = Img("Overlay", null);
			overlay.gameObject.SetActive(false);

			// One overlay, inactive and shown for 1 s, is shared by both play buttons.
			StartGameOverlay startOverlay = Obj("StartGameOverlay").AddComponent<StartGameOverlay>();
			startOverlay.showDuration = 1f;
			startOverlay.gameObject.SetActive(false);
			ClickLogger logger = Obj("ClickLogger").AddComponent<ClickLogger>();

			PlayButtonAnimator playAnimator = title.AddComponent<PlayButtonAnimator>();
			// The two play buttons share one animator, logger and overlay, and differ only in x
			// (-1.5 for single, 1.5 for multi) and the multiplayer flag.
			PlayButton play = PlayButton("PlayButton", -1.5f, false, playAnimator, logger, startOverlay);
			PlayButton multi = PlayButton("MultiButton", 1.5f, true, playAnimator, logger, startOverlay);
			Transform singleText = Sprite("SingleText", null, -1.5f, -1.5f).transform;
			Transform multiText = Sprite("MultiText", null, 1.5f, -1.5f).transform;

			Button leaderboard = Btn("LeaderboardButton", null, script.ShowLeaderboard);
			Button achievement = Btn("AchievementButton", null, script.ShowAchievement);
			Button soundButton = Btn("SoundButton", null, sound.Mute);
			Button credit = Btn("CreditButton", null, toCredit.GoToCredit);
			// The credit button holds a Badge with a NotifChecker and a TextMesh child named
			// "number".
			GameObject badge = Obj("Badge", credit.transform);
			badge.AddComponent<NotifChecker>();
			Obj("number", badge.transform).AddComponent<TextMesh>();
			Image timerBar = Img("TimerBar", null);

			sound.soundButton = soundButton;
			sound.soundOnSprite = new Sprite("sound_on", 1, 1);
			sound.soundOnSpritePressed = new Sprite("sound_on_pressed", 1, 1);
			sound.soundOffSprite = new Sprite("sound_off", 1, 1);
			sound.soundOffSpritePressed = new Sprite("sound_off_pressed", 1, 1);

			intro.logo = logo;
			intro.playButton = play.transform;
			intro.multiButton = multi.transform;
			// The intro animator gets each button's child "image" made by Btn, not the button
			// itself.
			intro.creditButton = credit.transform.FindChild("image");
			intro.soundButton = soundButton.transform.FindChild("image");
			intro.highScoreButton = leaderboard.transform.FindChild("image");
			intro.achievementButton = achievement.transform.FindChild("image");
			intro.singleText = singleText;
			intro.multiText = multiText;
			intro.timerBar = timerBar.transform;
			// The intro starts the logo from (0,8) and the two buttons from (-6,0) and (6,0).
			intro.logoFrom = Obj("LogoFrom", null, 0, 8).transform;
			intro.buttonFrom = Obj("ButtonFrom", null, -6, 0).transform;
			intro.buttonMultiFrom = Obj("ButtonMultiFrom", null, 6, 0).transform;

			toCredit.playButton = play.transform;
			toCredit.multiButton = multi.transform;
			toCredit.logo = logo;
			toCredit.playTapHere = singleText;
			toCredit.multiTapHere = multiText;
			toCredit.timerBar = timerBar;
			toCredit.leaderboardButton = leaderboard;
			toCredit.soundButton = soundButton;
			toCredit.creditButton = credit;
			toCredit.achievementButton = achievement;
			// The credit transition's targets use the same points as the intro's start points, so
			// leaving reverses the entrance.
			toCredit.logoTarget = Obj("LogoTarget", null, 0, 8).transform;
			toCredit.playButtonTarget = Obj("PlayButtonTarget", null, -6, 0).transform;
			toCredit.multiButtonTarget = Obj("MultiButtonTarget", null, 6, 0).transform;
			toCredit.sceneSwitcher = switcher;

			playAnimator.playButton = play.transform;
			playAnimator.multiButton = multi.transform;
			playAnimator.logo = logo;
			playAnimator.pieceOnLogo = piece.transform;
			playAnimator.outline = outline.transform;
			playAnimator.overlay = overlay.transform;
			playAnimator.tapHere = singleText;
			playAnimator.objectsToHide = new[] { singleText, multiText, leaderboard.transform, achievement.transform, soundButton.transform, credit.transform };
			playAnimator.sceneSwitcher = switcher;
			// This reads the instance created by the splash scene's NextPeerManager, not a new
			// one.
			playAnimator.nextPeerManager = NextPeerManager.Instance;
			playAnimator.singlePlayLogoSprite = new Sprite("logo_single", 1, 1);
			playAnimator.multiPlayLogoSprite = new Sprite("logo_multi", 1, 1);
		}

		static PlayButton PlayButton(string name, float x, bool multi, PlayButtonAnimator animator, ClickLogger logger, StartGameOverlay overlay)
		{
			// The 2×2 BoxCollider2D matches the 2×2 sprite, so a "tap" raycast at the button's
			// position hits it and its OnMouseDown runs.
			PlayButton button = Sprite(name, null, x, 0, 2, 2).gameObject.AddComponent<PlayButton>();
			button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			button.isMultiplayerButton = multi;
			button.playButtonAnimator = animator;
			button.clickLogger = logger;
			button.startGameOverlay = overlay;
			return button;
		}

		// ---- game ----
		static void Game()
		{
			SceneSwitcher switcher = Switcher();
			GameObject game = Obj("TangramManager");
			TangramManager tm = game.AddComponent<TangramManager>();
			tm.quizCycle = new[] { 1, 1, 2, 2, 3 };
			Music(game, BGMState.STOP);

			// TweenPos sits below the play area at y -8 and is shared by QuizBuilder and
			// TileAnimator.
			Transform tweenPos = Obj("TweenPos", null, 0, -8).transform;
			GameObject buttons = Obj("Buttons", null, -3, -5);
			DynamicButtonTiles tiles = buttons.AddComponent<DynamicButtonTiles>();
			// Tiles are placed between (-3,-5) and (3,-1).
			tiles.leftLimit = Obj("LeftLimit", null, -3, -5).transform;
			tiles.rightLimit = Obj("RightLimit", null, 3, -1).transform;
			// prefabMode is on only while the reference tile is made, as in RegisterQuizPrefabs,
			// and is turned off at once so later objects are ordinary scene objects.
			Engine.prefabMode = true;
			tiles.referenceTile = Sprite("Tile", null, 0, 0).gameObject;
			Engine.prefabMode = false;
			tm.buttons = buttons.transform;

			QuizBuilder builder = Obj("QuizBuilder").AddComponent<QuizBuilder>();
			builder.quizPosition = Obj("QuizPosition", null, 0, 3).transform;
			builder.buttons = buttons.transform;
			builder.tangramManager = tm;
			builder.tweenPos = tweenPos;
			tm.quizBuilder = builder;

			// The Hud groups the timer bar, the timer text starting at "60", the score, the puzzle
			// name and the bonus text. GameStartAnimator hides it as a unit.
			GameObject hud = Obj("Hud");
			Image timerBar = Img("TimerBar", hud.transform);
			Text timerText = Label("TimerText", hud.transform, "60");
			GameTimer timer = hud.AddComponent<GameTimer>();
			timer.timerBar = timerBar;
			timer.timerText = timerText;
			timer.tangramManager = tm;
			tm.gameTimer = timer;

			Text scoreText = Label("ScoreText", hud.transform, "0");
			GameScore score = hud.AddComponent<GameScore>();
			score.tangramManager = tm;
			score.text = scoreText;
			tm.gameScore = score;
			Label("PuzzleName", hud.transform, "").gameObject.AddComponent<PuzzleNameText>().gameManager = tm;

			GameObject star = Obj("Star");
			GameObject starList = Obj("StarList", star.transform);
			for (int i = 1; i <= 3; i++) Img("Star" + i, starList.transform);
			GameObject starText = Obj("StarText", star.transform);
			StarSystem stars = star.AddComponent<StarSystem>();
			stars.StarList = starList;
			stars.StarText = starText;
			stars.starTextChild = Label("StarCount", starText.transform, "");
			tm.gameReward = stars;

			GameObject pauseDialog = Obj("PauseDialog");
			// The pause button both pauses the manager and shows the dialog, and resume undoes
			// both. Because the dialog starts inactive, FindTarget cannot reach ResumeButton,
			// ExitButton or RetryButton until PauseButton has been clicked.
			Button pause = Btn("PauseButton", null, () => { tm.PauseGame(); pauseDialog.SetActive(true); });
			Btn("ResumeButton", pauseDialog.transform, () => { tm.ResumeGame(); pauseDialog.SetActive(false); });
			Btn("ExitButton", pauseDialog.transform, tm.ExitGame);
			Btn("RetryButton", pauseDialog.transform, tm.RetryGame);
			pauseDialog.SetActive(false);
			tm.pauseDialog = pauseDialog;

			ExtraTimeOffer offer = Obj("ExtraTimeOffer").AddComponent<ExtraTimeOffer>();
			offer.timerBar = Img("OfferTimerBar", offer.transform);
			offer.offerText = Label("OfferText", offer.transform, "Watch a video for 15 more seconds?");
			offer.backgroundOver = Obj("BackgroundOver", offer.transform);
			Btn("WatchButton", offer.transform, offer.Watch);
			Btn("NoButton", offer.transform, offer.No);
			offer.sceneSwitcher = switcher;
			offer.tangramManager = tm;
			tm.extraTimeOffer = offer;

			GameStartAnimator start = Obj("GameStartAnimator").AddComponent<GameStartAnimator>();
			start.objectsToHide = new[] { hud };
			start.ready = Label("Ready", start.transform, "Ready").gameObject;
			start.start = Sprite("Start", start.transform, 0, 0).gameObject;
			tm.startAnimator = start;

			TimeOutAnimator timeOut = Obj("TimeOutAnimator").AddComponent<TimeOutAnimator>();
			// When time runs out, the pause button and the star panel are hidden.
			timeOut.objectsToHide = new[] { pause.gameObject, star };
			timeOut.timeOut = Label("TimeOut", timeOut.transform, "Time Out!").gameObject;
			tm.timeOutAnimator = timeOut;

			TileAnimator tileAnimator = game.AddComponent<TileAnimator>();
			tileAnimator.buttons = buttons.transform;
			tileAnimator.tweenPos = tweenPos;
			tileAnimator.pauseButton = pause.transform;
			tileAnimator.star = star.transform;
			tm.tileAnimator = tileAnimator;

			WrongAnimator wrong = game.AddComponent<WrongAnimator>();
			wrong.root = game.transform;
			wrong.wrongEffect = Sprite("WrongEffect", null, 0, 0).transform;
			tm.wrongAnimator = wrong;

			WinAnimator win = game.AddComponent<WinAnimator>();
			win.overlay = Img("WinOverlay", null);
			// The score label doubles as the win text. The cast works because Label creates a rect
			// object.
			win.winTextRect = (RectTransform)scoreText.transform;
			win.winTextScaleFrom = new Vector3(1.5f, 1.5f, 1);
			win.winTextColor = new Color(1, 0.8f, 0);
			win.winTextOrigColor = Color.white;
			tm.winAnimator = win;

			BonusTimeAnimator bonus = game.AddComponent<BonusTimeAnimator>();
			bonus.bonusText = Label("BonusText", hud.transform, "");
			tm.bonusTimeAnimator = bonus;

			TimeRunOutAnimator runOut = game.AddComponent<TimeRunOutAnimator>();
			runOut.scaleFrom = new Vector3(1.3f, 1.3f, 1);
			runOut.normalColor = Color.white;
			runOut.timerColor = new Color(1, 0, 0);
			runOut.normalSprite = blank;
			// The timer sprite switches between the shared blank and "timer_red", and the cast on
			// the next line works because of how Label is built.
			runOut.timerSprite = new Sprite("timer_red", 1, 1);
			runOut.timerText = (RectTransform)timerText.transform;
			runOut.tangramManager = tm;
			runOut.timerBar = timerBar;
			tm.timeRunOutAnimator = runOut;
		}

		// ---- result ----
		static void Result()
		{
			// In the result scene, the back key returns to "start".
			SceneSwitcher switcher = Switcher();
			GameObject root = Obj("ResultManager");
			ResultManager manager = root.AddComponent<ResultManager>();
			ResultAnimator intro = root.AddComponent<ResultAnimator>();
			HighScoreAnimator highScore = root.AddComponent<HighScoreAnimator>();
			ExitResultAnimator exit = root.AddComponent<ExitResultAnimator>();
			ShowVideoAnimator videoAnimator = root.AddComponent<ShowVideoAnimator>();
			ShowVideoOffer videoOffer = root.AddComponent<ShowVideoOffer>();
			Screenshot screenshot = root.AddComponent<Screenshot>();
			Back(root, BackResponses.GOTO_LEVEL, "start");
			Music(root, BGMState.PLAY);

			Image overlay = Img("Overlay", null);
			// The overlay is black at 80% opacity.
			overlay.color = new Color(0, 0, 0, 0.8f);
			GameObject result = Obj("Result", null, 0, 0);
			manager.scoreText = Label("ScoreText", result.transform, "");
			manager.bestText = Label("BestText", result.transform, "");
			// The button order here is the order ExitResultAnimator receives in buttonList.
			Button[] buttons = {
				Btn("ReplayButton", result.transform, manager.ReplayClicked),
				Btn("HomeButton", result.transform, manager.HomeClicked),
				Btn("ShareButton", result.transform, screenshot.takeScreenshot),
				Btn("LeaderboardButton", result.transform, manager.ShowLeaderboard),
				Btn("AchievementButton", result.transform, manager.ShowAchievement),
				Btn("VideoButton", result.transform, videoOffer.Show)
			};

			GameObject watchVideo = Obj("WatchVideo", null, 0, 0);
			Label("WatchText", watchVideo.transform, "Watch a video to start the next game with 15 more seconds");
			Btn("WatchButton", watchVideo.transform, videoOffer.Watch);
			// The watch-video panel starts inactive, and ShowVideoAnimator moves it in when the
			// video button is used.
			watchVideo.SetActive(false);

			GameObject moreFree = Obj("MoreFreeGames", null, 0, 0);
			GameDatabase database = moreFree.AddComponent<GameDatabase>();
			database.gameName = "Tangram";
			database.games.Add(new GameDatabase.GameData { title = "Space Run", packageName = "com.example.spacerun" });
			database.games.Add(new GameDatabase.GameData { title = "Color Match", packageName = "com.example.colormatch" });
			for (int i = 0; i < database.games.Count; i++)
			{
				// The loop variable is copied for each game. If the lambdas captured i, every
				// button would see its final value, 2 with two games, and games[2] is out of
				// range.
				int index = i;
				// Each game button gets a "Title" label with the game's title, next to Btn's
				// "image" child.
				Label("Title", Btn("Game" + i, moreFree.transform, () => database.OpenGame(index)).transform, database.games[i].title);
			}
			Btn("CloseButton", moreFree.transform, manager.MoreFreeCloseClicked);

			manager.resultAnimator = intro;
			manager.highScoreAnimator = highScore;
			manager.exitResultAnimator = exit;
			manager.moreFreeGames = moreFree;
			manager.showVideoOffer = videoOffer;

			intro.overlay = overlay.gameObject;
			intro.result = result;
			intro.tweenPos = Obj("TweenPos", null, 0, 10);

			highScore.highscoreEffect = Sprite("HighScoreEffect", null, 0, 2).transform;

			exit.watchVideo = watchVideo;
			exit.result = result;
			exit.moreFreeGames = moreFree;
			exit.overlay = overlay;
			// The exit target is (0,-10), and the more-games panel returns to (0,10).
			exit.target = Obj("Target", null, 0, -10);
			exit.origMoreFree = Obj("OrigMoreFree", null, 0, 10);
			exit.sceneSwitcher = switcher;
			exit.buttonList = buttons;

			videoAnimator.result = result.transform;
			videoAnimator.showVideo = watchVideo.transform;
			// The result panel slides to (-10,0) while the video panel comes in from (10,0).
			videoAnimator.targetResult = Obj("TargetResult", null, -10, 0).transform;
			videoAnimator.origVideo = Obj("OrigVideo", null, 10, 0).transform;
			videoOffer.showVideoAnimator = videoAnimator;
			// The offer needs the exit animator so that a finished video leads into the "game"
			// scene.
			videoOffer.exitResultAnimator = exit;
		}

		// ---- credit: the achievement list ----
		static void Credit()
		{
			// In the credit scene, the back key returns to "start".
			GameObject credit = Obj("Credit");
			Back(credit, BackResponses.GOTO_LEVEL, "start");
			Music(credit, BGMState.PLAY);

			AchievementChecker checker = Obj("AchievementChecker").AddComponent<AchievementChecker>();
			checker.textGelar = Obj("EquipedTitle").gameObject;
			checker.textGelar.AddComponent<TextMesh>();
			checker.enableAnalytic = true;
			Btn("ClaimAllButton", null, checker.ClaimAllUnclaimed);

			// The Mask is 400×600, and the Content is 400 wide with height 0 until the list
			// manager fills it. Both casts depend on rect being true.
			GameObject mask = Obj("Mask", null, 0, 0, true);
			((RectTransform)mask.transform).sizeDelta = new Vector2(400, 600);
			GameObject content = Obj("Content", mask.transform, 0, 0, true);
			((RectTransform)content.transform).sizeDelta = new Vector2(400, 0);

			// The item is a template handed to AchievementListManager. Its listener is added only
			// after AchievementItem is attached, because Clicked belongs to that component.
			Button item = Btn("AchievementItem", mask.transform, null);
			AchievementItem template = item.gameObject.AddComponent<AchievementItem>();
			item.onClick.AddListener(template.Clicked);
			foreach (string child in new[] { "Title", "Deskripsi", "Progress" }) Label(child, item.transform, "");
			Label("ClaimText", item.transform, "Claim!");
			Img("Image", item.transform);
			template.lockedLogo = new Sprite("locked", 1, 1);
			template.unclaimedLogo = new Sprite("unclaimed", 1, 1);
			template.unlockedLogo = new Sprite("unlocked", 1, 1);
			template.equipedLogo = new Sprite("equiped", 1, 1);

			AchievementListManager list = credit.AddComponent<AchievementListManager>();
			list.contentRoot = content;
			list.mask = mask;
			list.acChecker = checker;
			list.itemListReference = item.gameObject;
		}

		// ---- quiz prefabs: pieces, an outline and, from difficulty 2, decoys ----
		static readonly string[] pieces = { "big_triangle_a", "big_triangle_b", "medium_triangle", "small_triangle_a", "small_triangle_b", "square", "parallelogram" };
		/// <summary>
		/// Widths line up by index with the seven piece names.
		/// </summary>
		static readonly float[] widths = { 2, 2, 1.4f, 1, 1, 0.7f, 1.5f };

		/// <summary>
		/// Each quiz gets a root named after its prefab, holding the seven pieces on a 3-column
		/// grid at (i%3-1, i/3-1), each half as tall as it is wide. For example, the square at
		/// index 5 sits at (1,0) and is 0.7×0.35. A 3×3 outline sits at the origin.
		/// </summary>
		static void RegisterQuizPrefabs()
		{
			Engine.prefabMode = true;
			foreach (QuizData quiz in XmlIO.LoadXml<DeserializedQuizzes>("Quizzes").quizzes)
			{
				GameObject root = Obj(quiz.prefab);
				for (int i = 0; i < pieces.Length; i++) Sprite(pieces[i], root.transform, i % 3 - 1, i / 3 - 1, widths[i], widths[i] / 2);
				Sprite("outline", root.transform, 0, 0, 3, 3);
				// A quiz with difficulty N gets N-1 "unused" sprites at (1,2), (2,2) and so on.
				// Difficulty 3 gives two, and difficulty 1 or less gives none.
				for (int i = 1; i < quiz.difficulty; i++) Sprite("unused", root.transform, i, 2, 1, 1);
				// Roots are stored under "Prefabs/" plus the prefab name. A repeated name replaces
				// the earlier root.
				Resources.prefabs["Prefabs/" + quiz.prefab] = root;
			}
			Engine.prefabMode = false;
		}
	}

	/// <summary>Stands in for the splash animation's events: sign-in, then the wait for an update.</summary>
	public class SplashAnimationEvents : MonoBehaviour
	{
		public SplashScript splash;
		/// <summary>
		/// Both delays count from Start, so sign-in happens at 0.5 s and the update wait follows 1
		/// s later.
		/// </summary>
		void Start() { Invoke("Login", 0.5f); Invoke("Wait", 1.5f); }
		void Login() { splash.LoginPlayGames(); }
		void Wait() { splash.WaitForUpdate(); }
	}
}
