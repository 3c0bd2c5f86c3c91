/*
 * Tracks progress counters and derives achievement unlock and claim states from them, persisting
 * both through EncryptedPlayerPrefs. Each counter is stored under "achievable" plus its key, and
 * each achievement names one such key as its requirement. Writing a counter saves every counter,
 * then re-tests every locked achievement against the stored values and raises
 * onAchievementUnlocked for each one that passes. Claiming marks an unlocked achievement and
 * appends its id to a semicolon-separated stored string, which is read back at start-up to restore
 * claimed flags. Unlocked flags are not stored; they are recomputed from the stored counters each
 * time the instance is built.
 */
using UnityEngine;
using System.Collections;

public class AchievementDatabase
{
	/// <summary>
	/// Lazily created shared instance; the constructor is private, so Instance is the only way to
	/// obtain one.
	/// </summary>
	private static AchievementDatabase _instance;
	/// <summary>
	/// Achievable counters keyed by name. Lookups scan linearly and stop at the first matching key,
	/// so a duplicate key would shadow any later entry with the same name.
	/// </summary>
	private ArrayList achievableList;
	/// <summary>
	/// AchievementData entries in the order they were added. That order, not the id text, decides
	/// the order in which unlock, recheck and claim callbacks fire.
	/// </summary>
	private ArrayList achievementList;

	/// <summary>
	/// Raised once for each entry that Claim moves from unclaimed to claimed; restoring claimed
	/// flags in CheckClaimed does not raise it.
	/// </summary>
	public OnAchievementClaimed onAchievementClaimed;
	/// <summary>
	/// Raised when CheckAchievement finds that a previously locked entry now passes. During
	/// construction no subscriber can exist yet, so entries that unlock from stored values at
	/// start-up raise nothing; RecheckAllAchievements reports them later.
	/// </summary>
	public OnAchievementUnlocked onAchievementUnlocked;
	/// <summary>
	/// Shares the unlock delegate type and is raised only by RecheckAllAchievements, once for each
	/// entry that is currently unlocked.
	/// </summary>
	public OnAchievementUnlocked onAchievementRecheckUnlock;

	/// <summary>
	/// Building the instance loads all counters, builds the achievement table, evaluates unlocks
	/// and restores claimed flags, so the first Instance access performs several storage reads.
	/// </summary>
	private AchievementDatabase()
	{
		initList();
	}

	/// <summary>
	/// Creates the instance on first access and returns the same object afterwards.
	/// </summary>
	public static AchievementDatabase Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new AchievementDatabase();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers see and can change the same
	/// AchievementData objects this class evaluates.
	/// </summary>
	public ArrayList AchievementList
	{
		get
		{
			return this.achievementList;
		}
	}

	/// <summary>
	/// Order matters here. Counters must be loaded before anything can save them, because
	/// SaveAchievable writes every key. The table must exist before CheckAchievement and
	/// CheckClaimed iterate it.
	/// </summary>
	private void initList()
	{
		//initialize all achievable, normally  value is 0
		achievableList = new ArrayList();
		// Every counter starts at 0 and is replaced with its stored value by CheckAchieveable
		// below. A stored key looks like "achievableplay_time". A counter with no matching
		// achievement is still loaded and saved.
		achievableList.Add(new Achievable("play_time",0));
		achievableList.Add(new Achievable("open_credit",0));
		achievableList.Add(new Achievable("correct_count",0));
		achievableList.Add(new Achievable("score",0));
		achievableList.Add(new Achievable("total_game_time",0));
		achievableList.Add(new Achievable("mute",0));
		achievableList.Add(new Achievable("open_leaderboard",0));
		achievableList.Add(new Achievable("rate",0));
		achievableList.Add(new Achievable("achievement_count",0));
		achievableList.Add(new Achievable("share",0));
		achievableList.Add(new Achievable("puzzle_per_game",0));
		achievableList.Add(new Achievable("days_in_a_row",0));
		achievableList.Add(new Achievable("first_timer",0));

		// Loads stored values into the in-memory counters; a key that has never been written reads
		// as 0.
		CheckAchieveable();
		//Initialize Achievement
		achievementList = new ArrayList();
		// Arguments are id, Google Play Services id, Apple id, title, requirement key, required
		// value, comparator and a flag. For example, if "achievableplay_time" holds 7,
		// CheckAchievement sets currValue to 7 and 7 >= 5 unlocks this entry, while the next entry
		// needing 10 stays locked.
		achievementList.Add(new AchievementData("#001",//id
		                                        "CgkI166MitMTEAIQAQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "You like it yeah?",//title
		                                        "play_time",//requirement on Achieveables
		                                        5,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The play_time ladder needs 5, 10, 25, 50, 75, 100, 150 and 250 in turn. Because every
		// step uses MORE_OR_EQUAL on one counter, a single jump in the stored value can unlock
		// several steps in the same CheckAchievement pass.
		achievementList.Add(new AchievementData("#002",//id
		                                        "CgkI166MitMTEAIQAg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "persistent guy",//title
		                                        "play_time",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#003",//id
		                                        "CgkI166MitMTEAIQAw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Not A Bad Game!",//title
		                                        "play_time",//requirement on Achieveables
		                                        25,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#004",//id
		                                        "CgkI166MitMTEAIQBA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "This Is Getting Interesting",//title
		                                        "play_time",//requirement on Achieveables
		                                        50,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// Entries with ids #033 to #038 sit inside the lower-numbered ladders by required value.
		// Iteration follows list position, so this one is tested and reported after #004 and
		// before #005.
		achievementList.Add(new AchievementData("#033",//id
		                                        "CgkI166MitMTEAIQIQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "I Like It!",//title
		                                        "play_time",//requirement on Achieveables
		                                        75,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#005",//id
		                                        "CgkI166MitMTEAIQBQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "What A Nice Game!",//title
		                                        "play_time",//requirement on Achieveables
		                                        100,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#006",//id
		                                        "CgkI166MitMTEAIQBg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "I Like It!",//title
		                                        "play_time",//requirement on Achieveables
		                                        150,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#007",//id
		                                        "CgkI166MitMTEAIQBw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Awesome Game!",//title
		                                        "play_time",//requirement on Achieveables
		                                        250,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The correct_count ladder runs 10, 25, 50, 75, 100, 125 and 150. A stored value of 60
		// unlocks the first three steps and leaves 75 and above locked.
		achievementList.Add(new AchievementData("#008",//id
		                                        "CgkI166MitMTEAIQCA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Nice Guess!",//title
		                                        "correct_count",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#009",//id
		                                        "CgkI166MitMTEAIQCQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Not A Guess",//title
		                                        "correct_count",//requirement on Achieveables
		                                        25,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#010",//id
		                                        "CgkI166MitMTEAIQCg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Good Skill",//title
		                                        "correct_count",//requirement on Achieveables
		                                        50,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#011",//id
		                                        "CgkI166MitMTEAIQCw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Pure Skill",//title
		                                        "correct_count",//requirement on Achieveables
		                                        75,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#012",//id
		                                        "CgkI166MitMTEAIQDA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Awesome Skill",//title
		                                        "correct_count",//requirement on Achieveables
		                                        100,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#034",//id
		                                        "CgkI166MitMTEAIQIg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Amazing!",//title
		                                        "correct_count",//requirement on Achieveables
		                                        125,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#013",//id
		                                        "CgkI166MitMTEAIQDQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Godlike!",//title
		                                        "correct_count",//requirement on Achieveables
		                                        150,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The score ladder needs 10, 25, 50, 75, 100, 125, 150, 175, 200, 225, 250 and 300. Unlock
		// checks use the stored counter, not any per-session number, so whatever value is written
		// to "score" is what gets compared.
		achievementList.Add(new AchievementData("#014",//id
		                                        "CgkI166MitMTEAIQDg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Beginner's Luck",//title
		                                        "score",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#015",//id
		                                        "CgkI166MitMTEAIQDw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Nice Effort",//title
		                                        "score",//requirement on Achieveables
		                                        25,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#016",//id
		                                        "CgkI166MitMTEAIQEA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Practice Makes Perfect",//title
		                                        "score",//requirement on Achieveables
		                                        50,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#035",//id
		                                        "CgkI166MitMTEAIQIw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Getting Better",//title
		                                        "score",//requirement on Achieveables
		                                        75,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#017",//id
		                                        "CgkI166MitMTEAIQEQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Intelligent Toddler",//title
		                                        "score",//requirement on Achieveables
		                                        100,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#036",//id
		                                        "CgkI166MitMTEAIQJA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Smart Kid",//title
		                                        "score",//requirement on Achieveables
		                                        125,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#018",//id
		                                        "CgkI166MitMTEAIQEg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Cunning Apprentice",//title
		                                        "score",//requirement on Achieveables
		                                        150,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#037",//id
		                                        "CgkI166MitMTEAIQJQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Clever Guy!",//title
		                                        "score",//requirement on Achieveables
		                                        175,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#019",//id
		                                        "CgkI166MitMTEAIQEw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Golden Brain!",//title
		                                        "score",//requirement on Achieveables
		                                        200,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#038",//id
		                                        "CgkI166MitMTEAIQJg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Evil Genius",//title
		                                        "score",//requirement on Achieveables
		                                        225,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#020",//id
		                                        "CgkI166MitMTEAIQFA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Brilliant!",//title
		                                        "score",//requirement on Achieveables
		                                        250,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#021",//id
		                                        "CgkI166MitMTEAIQFQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Are You Einstein?",//title
		                                        "score",//requirement on Achieveables
		                                        300,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The total_game_time steps need 1, 3, 5, 10, 20, 50 and 100 of whatever unit the caller
		// writes to this counter.
		achievementList.Add(new AchievementData("#022",//id
		                                        "CgkI166MitMTEAIQFg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Just An Hour?",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        1,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#023",//id
		                                        "CgkI166MitMTEAIQFw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Need More Exercise",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#024",//id
		                                        "CgkI166MitMTEAIQGA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Getting There",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        5,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#025",//id
		                                        "CgkI166MitMTEAIQGQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Been A While Bud",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#026",//id
		                                        "CgkI166MitMTEAIQGg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Never Enough",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        20,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#027",//id
		                                        "CgkI166MitMTEAIQGw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Puzzle Addict",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        50,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#028",//id
		                                        "CgkI166MitMTEAIQHA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Brainiac",//title
		                                        "total_game_time",//requirement on Achieveables
		                                        100,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The open_credit, mute and open_leaderboard entries each unlock at 3 or more; the rate
		// entry that follows unlocks at 1 or more.
		achievementList.Add(new AchievementData("#029",//id
		                                        "CgkI166MitMTEAIQHQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "So You Care!",//title
		                                        "open_credit",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#030",//id
		                                        "CgkI166MitMTEAIQHg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Don’t Disturb!",//title
		                                        "mute",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#031",//id
		                                        "CgkI166MitMTEAIQHw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "A Formidable Fighter",//title
		                                        "open_leaderboard",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#032",//id
		                                        "CgkI166MitMTEAIQIA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Thanks A Lot Bro!",//title
		                                        "rate",//requirement on Achieveables
		                                        1,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The share ladder runs 3, 5, 10, 15 and 25, all compared with MORE_OR_EQUAL on the single
		// share counter.
		achievementList.Add(new AchievementData("#039",//id
		                                        "CgkI166MitMTEAIQJw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Getting Social",//title
		                                        "share",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#040",//id
		                                        "CgkI166MitMTEAIQKA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Nice to know",//title
		                                        "share",//requirement on Achieveables
		                                        5,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#041",//id
		                                        "CgkI166MitMTEAIQKQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Look at me!",//title
		                                        "share",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#042",//id
		                                        "CgkI166MitMTEAIQKg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "I'm Fabulous",//title
		                                        "share",//requirement on Achieveables
		                                        15,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#043",//id
		                                        "CgkI166MitMTEAIQKw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Brag Queen",//title
		                                        "share",//requirement on Achieveables
		                                        25,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The puzzle_per_game ladder runs 5, 10, 15, 25, 35 and 50. Its counter keeps whatever
		// value was last written, so a later lower value does not re-lock steps already unlocked.
		achievementList.Add(new AchievementData("#044",//id
		                                        "CgkI166MitMTEAIQLA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Not Bad",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        5,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#045",//id
		                                        "CgkI166MitMTEAIQLQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Yes You Can",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#046",//id
		                                        "CgkI166MitMTEAIQLg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "That's What I Mean",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        15,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#047",//id
		                                        "CgkI166MitMTEAIQOA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Challenge Accepted!",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        25,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#048",//id
		                                        "CgkI166MitMTEAIQLw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Nice Finger Skill",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        35,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#049",//id
		                                        "CgkI166MitMTEAIQMA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "God's Finger!",//title
		                                        "puzzle_per_game",//requirement on Achieveables
		                                        50,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// The days_in_a_row steps need 3, 5, 8, 10 and 14. Once unlocked in memory, an entry is
		// skipped by CheckAchievement, so a later drop in the counter does not re-lock it.
		achievementList.Add(new AchievementData("#050",//id
		                                        "CgkI166MitMTEAIQMQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "It's Just The Beginning",//title
		                                        "days_in_a_row",//requirement on Achieveables
		                                        3,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#051",//id
		                                        "CgkI166MitMTEAIQMg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Warming Up",//title
		                                        "days_in_a_row",//requirement on Achieveables
		                                        5,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#052",//id
		                                        "CgkI166MitMTEAIQMw",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "This Is Getting Hot",//title
		                                        "days_in_a_row",//requirement on Achieveables
		                                        8,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#053",//id
		                                        "CgkI166MitMTEAIQNA",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Good Going",//title
		                                        "days_in_a_row",//requirement on Achieveables
		                                        10,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		achievementList.Add(new AchievementData("#054",//id
		                                        "CgkI166MitMTEAIQNQ",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "The Puzzler",//title
		                                        "days_in_a_row",//requirement on Achieveables
		                                        14,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));
		// Unlocks once first_timer holds 1 or more.
		achievementList.Add(new AchievementData("#055",//id
		                                        "CgkI166MitMTEAIQNg",//googlePlayServiceID
		                                        "APPLE_TEST",//appleID
		                                        "Welcome!",//title
		                                        "first_timer",//requirement on Achieveables
		                                        1,//required value of requirement
		                                        Comparator.MORE_OR_EQUAL,
		                                        false));

		// Evaluates unlocks from stored counters. No subscriber can be attached yet, so this pass
		// fires no callbacks.
		CheckAchievement();
		// Restores claimed flags from the stored id string. It runs after the table exists,
		// because it matches ids against list entries.
		CheckClaimed();
	}

	/// <summary>
	/// Replays unlock notifications for every entry that is already unlocked, whether or not it has
	/// been claimed. It is the way a subscriber attached after construction learns about unlocks
	/// computed at start-up.
	/// </summary>
	public void RecheckAllAchievements()
	{
		foreach(AchievementData ad in achievementList)
		{
			// With no subscriber attached, the loop changes nothing and raises nothing.
			if(ad.unlocked && onAchievementRecheckUnlock != null)
			{
				onAchievementRecheckUnlock(ad);
			}
		}
	}

	/// <summary>
	/// Updates one counter in memory, then persists all counters and re-evaluates locked
	/// achievements. An unknown or null key matches nothing, so no counter changes, but the save
	/// and check still run.
	/// </summary>
	public void SetAchievableValue(string key, int value)
	{
		foreach(Achievable a in achievableList)
		{
			// String.Equals is ordinal and case-sensitive, so "Score" does not match "score".
			if(a.key.Equals(key))
			{
				a.value = value;
				// Stops at the first match; keys after it are not examined.
				break;
			}
		}

		// Saving must come before checking, because CheckAchievement reads counter values back
		// from storage rather than from achievableList. With the order reversed, the check would
		// see the previous value.
		SaveAchievable();
		CheckAchievement();
	}

	/// <summary>
	/// Reads the in-memory value, which matches storage after construction and after every
	/// SetAchievableValue call.
	/// </summary>
	public int GetAchievableValue(string key)
	{
		foreach(Achievable a in achievableList)
		{
			if(a.key.Equals(key))
			{
				return a.value;
			}
		}

		// Counters never start below 0, so -1 shows that the key is not one of the tracked
		// counters.
		return -1;
	}

	/// <summary>
	/// Overwrites every in-memory counter with its stored value, defaulting to 0. Any unsaved
	/// in-memory change made before this call is lost.
	/// </summary>
	public void CheckAchieveable()
	{
		foreach(Achievable a in achievableList)
		{
			// The storage key is "achievable" followed by the counter key, for example
			// "achievablemute"; SaveAchievable and CheckAchievement use the same prefix.
			a.value = EncryptedPlayerPrefs.GetInt("achievable"+a.key,0);
		}
	}

	/// <summary>
	/// Writes every counter, not only the one that changed, so each SetAchievableValue call costs
	/// one storage write per tracked key.
	/// </summary>
	public void SaveAchievable()
	{
		foreach(Achievable a in achievableList)
		{
			EncryptedPlayerPrefs.SetInt("achievable"+a.key,a.value);
		}
	}

	/// <summary>
	/// Tests only entries that are still locked, so an entry can unlock at most once per instance
	/// and its unlock callback is raised at most once here. Requirement values come from storage,
	/// which lets a requirement key that is not in achievableList still be read, as 0 when unset.
	/// </summary>
	private void CheckAchievement()
	{
		foreach(AchievementData ad in achievementList)
		{
			// Entries already unlocked are skipped, so they are never re-locked and their
			// currValue is not refreshed.
			if(!ad.unlocked)
			{
				// For example, an entry with requirement "share" reads "achievableshare". If
				// nothing was ever stored, currValue becomes 0.
				ad.currValue = EncryptedPlayerPrefs.GetInt("achievable"+ad.requirement,0);
				CompareAndSetUnlocked(ad);
				// The callback fires in the same pass that first sets unlocked to true.
				if(ad.unlocked && onAchievementUnlocked != null)
				{
					onAchievementUnlocked(ad);
				}
			}
		}
	}

	/// <summary>
	/// Its signature matches OnAchievementUnlocked, so it can be attached as an unlock subscriber
	/// that logs the title.
	/// </summary>
	public void checkUnlockedDelegate(AchievementData ad)
	{
		Debug.Log("unlocked!, ad:"+ad.title);
	}

	/// <summary>
	/// Its signature matches OnAchievementClaimed and logs the claimed title.
	/// </summary>
	public void checkClaimDelegate(AchievementData ad)
	{
		Debug.Log("claimed!, ad:"+ad.title);
	}

	/// <summary>
	/// Sets unlocked purely from the current comparison, so a call can turn it off as well as on.
	/// CheckAchievement calls this only for locked entries, though. For example, with currValue 12
	/// and reqValue 10, MORE and MORE_OR_EQUAL give true, while EQUAL, LESS and LESS_OR_EQUAL give
	/// false.
	/// </summary>
	private void CompareAndSetUnlocked(AchievementData ad)
	{
		switch(ad.comparator)
		{
		case Comparator.EQUAL :
			ad.unlocked = ad.currValue == ad.reqValue;
			break;
		case Comparator.LESS :
			ad.unlocked = ad.currValue < ad.reqValue;
			break;
		case Comparator.LESS_OR_EQUAL :
			ad.unlocked = ad.currValue <= ad.reqValue;
			break;
		case Comparator.MORE :
			ad.unlocked = ad.currValue > ad.reqValue;
			break;
		case Comparator.MORE_OR_EQUAL :
			ad.unlocked = ad.currValue >= ad.reqValue;
			break;
		// Any comparator value not listed falls back to an exact equality test.
		default :
			ad.unlocked = ad.currValue == ad.reqValue;
			break;
		}
	}

	/// <summary>
	/// Passes every entry to Claim, which skips locked and already claimed entries. Each claimed
	/// entry causes one stored-string read and one write, plus one callback.
	/// </summary>
	public void ClaimAllUnclaimed()
	{
		foreach(AchievementData ad in achievementList)
		{
			Claim(ad);
		}
	}

	/// <summary>
	/// Claims only an entry that is unlocked and not yet claimed. The claimed flag is set first, so
	/// a repeated call for the same entry appends nothing and raises no second callback.
	/// </summary>
	public void Claim(AchievementData ad)
	{
		// A locked entry cannot be claimed even if its id was stored earlier.
		if(ad.unlocked && !ad.claimed)
		{
			ad.claimed = true;
			// The stored string grows by id plus ";" for each claim. Starting from empty, claiming
			// #001 then #008 gives "#001;" and then "#001;#008;".
			string previous = EncryptedPlayerPrefs.GetString("claimed_achievement",string.Empty);
			previous = previous+ad.id+";";
			EncryptedPlayerPrefs.SetString("claimed_achievement",previous);
			// Raised after the id has been written, so a subscriber that reads storage already
			// sees the claim.
			if(onAchievementClaimed != null)
			{
				onAchievementClaimed(ad);
			}
		}
	}

	/// <summary>
	/// Sets claimed on every entry whose id appears in the stored string, without looking at
	/// unlocked. It only sets flags and raises no callbacks, and an id with no matching entry is
	/// ignored.
	/// </summary>
	private void CheckClaimed()
	{
		string previous = EncryptedPlayerPrefs.GetString("claimed_achievement",string.Empty);
		// The trailing separator leaves a final empty element, so "#001;#008;" splits into "#001",
		// "#008" and "". An empty stored string gives one empty element. All listed ids start with
		// "#", so an empty element matches none of them.
		string[] claimedId = previous.Split(';');

		foreach(AchievementData ad in achievementList)
		{
			for(int i=0 ; i<claimedId.Length ; i++)
			{
				// Comparison is exact and case-sensitive; a stored id with extra spaces would not
				// match.
				if(ad.id.Equals(claimedId[i]))
				{
					ad.claimed = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Callback type for claims; each subscriber receives the claimed entry.
	/// </summary>
	public delegate void OnAchievementClaimed(AchievementData ad);
	/// <summary>
	/// Callback type shared by onAchievementUnlocked and onAchievementRecheckUnlock; each
	/// subscriber receives the unlocked entry.
	/// </summary>
	public delegate void OnAchievementUnlocked(AchievementData ad);
}
