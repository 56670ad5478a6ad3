/*
 * Drives whole levels through the host's command interface and checks how the game responds: the
 * stats bar, ball lives and deaths, the avoid-death and ad popups, end-of-level saving and
 * unlocking, and pausing. Each test sets up prefs and opens a level through the base class's Level
 * helper. It then mixes typed commands (Do, HitWall) with direct Host.Hit and Host.Run calls, and
 * reads back scene objects, PlayerPrefs and the screen text each command returns. Several tests
 * call Level or LastLife more than once; each call restarts the host on the saved prefs, so later
 * steps start from a freshly loaded scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Counts the children of the named row whose sprite is named starFull, so a row of two full
	/// stars and one empty star gives 2.
	/// </summary>
	static int FullStars(string row) => FullStars(Find(row).transform);
	/// <summary>
	/// Every child must carry a UI2DSprite with a sprite assigned, or the lookup throws.
	/// </summary>
	static int FullStars(Transform row) => row.Cast<Transform>().Count(s => s.GetComponent<UI2DSprite>().sprite2D.name == "starFull");
	/// <summary>
	/// Looked up on each use, so it always belongs to the level scene currently loaded.
	/// </summary>
	static MenuActivation Menus => Get<MenuActivation>("LevelManager");

	/// <summary>Opens the level (1 unless given) with the given ad counter, gems and record, and takes
	/// its four lives.</summary>
	string LastLife(int deathAdsCounter, int gems = 0, string record = null, int level = 1)
	{
		Level(level, deathAdsCounter, gems, record: record);
		// Three hits leave one life, and the fourth reaches the last-life branch; its screen text
		// is returned so callers can check which outcome was shown.
		for (int i = 0; i < 3; i++) HitWall();
		return HitWall();
	}

	[Fact]
	public void LevelStartShowsTheStatsAndHoldsTheBallThreeSecondsOfGameTime()
	{
		// The record's last field, 5, is shown as the death count. tutorialSeen 0 keeps the
		// tutorial up, so the ball is still held at the origin.
		Level(1, tutorialSeen: 0, record: "1 1 0 5 ");
		Assert.Equal("Level 1", Get<UILabel>("StatsBar/Level").text);
		Assert.Equal("5", Get<UILabel>("StatsBar/Deaths").text);
		Assert.Equal(3, FullStars("StatsBar/Stars"));
		Assert.Equal(Vector2.zero, BallAt);

		// After Skip, the ball stays at the origin for two seconds and falls below y = -5 only
		// after the third second.
		Do("click Skip", "wait 2");
		Assert.Equal(Vector2.zero, BallAt);
		Do("wait 1");
		Assert.True(BallAt.y < -5);
		// The camera sits 5 units above the ball, checked to three decimals.
		Assert.Equal(BallAt.y + 5, Find("Camera").transform.position.y, 3);
	}

	[Fact]
	public void AWallHitTakesOneLifeAStarPlacesTheSplashAndBounces()
	{
		Level(1);
		// Two hits land at the same point directly above the ball, yet only one life is lost (4 to
		// 3), so the second hit takes no life.
		Vector2 above = BallAt + new Vector2(0, 1);
		Host.Hit(Find("Ball"), above);
		Host.Hit(Find("Ball"), above);
		Assert.Equal(3, Ball.currentLife);
		Transform splash = Find("HitSplash").transform;
		Assert.Equal(above, (Vector2)splash.position);
		// A hit from above turns the splash 180 degrees about z.
		Assert.Equal(180f, splash.localEulerAngles.z, 3);
		// By 0.45 s the splash is back at the origin, and the ball has no sideways speed because
		// the hit came from straight above.
		Host.Run(0.45f);
		Assert.Equal(Vector2.zero, (Vector2)splash.position);
		Assert.Equal(0f, Body.velocity.x);
		Assert.Equal(3, FullStars("StatsBar/Stars"));

		// A hit from the right pushes the ball left. Stars follow lives once lives drop to three:
		// 3, 2 and 1 lives show 3, 2 and 1 full stars.
		Assert.Contains("shown: sound ballHit on BallSource", HitWall());
		Assert.True(Body.velocity.x < 0);
		Assert.Equal(2, FullStars("StatsBar/Stars"));
		HitWall();
		Assert.Equal(1, Ball.currentLife);
		Assert.Equal(1, FullStars("StatsBar/Stars"));
	}

	[Fact]
	public void TheFourthHitOrLeavingTheFieldKillsAndResetsTheBall()
	{
		Level(1);
		// Recording is started here so the test can see the death stop it and start it again.
		Everyplay.StartRecording();
		for (int i = 0; i < 3; i++) HitWall();
		// The fourth hit, taken on the last life.
		Host.Hit(Find("Ball"), BallAt + new Vector2(1, 0));
		// At 0.25 s after the fatal hit the ball is kinematic but not yet counted dead. By 0.55 s
		// it is back at the origin with four lives and one death.
		Host.Run(0.25f);
		Assert.True(Body.isKinematic);
		Assert.Equal(0, Ball.numberOfDeaths);
		Host.Run(0.3f);
		Assert.Equal(Vector2.zero, BallAt);
		Assert.Equal(4, Ball.currentLife);
		Assert.Equal("1", Get<UILabel>("StatsBar/Deaths").text);
		// Each death raises deathAdsCounter, here from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("deathAdsCounter"));
		Assert.Contains("everyplay recording stopped", Engine.shown);
		Assert.True(Everyplay.IsRecording());
		// The ball is dynamic again by 1.65 s after the hit.
		Host.Run(1.1f);
		Assert.False(Body.isKinematic);

		// With no hits during these six seconds, the death count still reaches 2.
		Do("wait 6");
		Assert.Equal(2, Ball.numberOfDeaths);
		Do("wait 1");
		// At x = 25 the ball is outside the field, and it dies within half a second.
		Find("Ball").transform.position = new Vector3(25, -5, 0);
		Assert.Contains("shown: sound ballDeath", Do("wait 0.5"));
		Assert.Equal(3, Ball.numberOfDeaths);
	}

	[Fact]
	public void OnTheLastLifeTheAdCounterAndGemsPickTheOutcome()
	{
		// With counter 30, the last life opens AvoidDeathMenu, sets timeScale to 0, shows a plain
		// ad with no incentive offer, and resets the counter to 0.
		string thirty = LastLife(30);
		Assert.NotNull(Find("AvoidDeathMenu"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("shown: ad shown", thirty);
		Assert.DoesNotContain("incentive", thirty);
		Assert.Equal(0, PlayerPrefs.GetInt("deathAdsCounter"));

		// With counter 10, the incentive ad is offered instead. Declining it plays the death,
		// restores time and raises the counter to 11.
		Assert.Contains("shown: incentive ad offered", LastLife(10));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("shown: sound ballDeath", Do("click InterfaceAd/No"));
		Assert.Equal(1, Ball.numberOfDeaths);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(11, PlayerPrefs.GetInt("deathAdsCounter"));

		// With counter 1, gems decide: one gem brings up AvoidDeathMenu, while no gems let the
		// ball die at once, taking the record's 3 deaths to 4.
		LastLife(1, gems: 1, record: "1 1 0 3 ");
		Assert.NotNull(Find("AvoidDeathMenu"));

		LastLife(1, gems: 0, record: "1 1 0 3 ");
		Assert.Null(Find("AvoidDeathMenu"));
		Assert.Equal(4, Ball.numberOfDeaths);
	}

	[Fact]
	public void ReviveSpendsAGemForThreeLivesAndNoLetsTheBallDie()
	{
		// Revive spends the one gem, gives three lives, closes the menu and resumes time.
		LastLife(30, gems: 1);
		Do("click Revive_Button");
		Assert.Equal(3, Ball.currentLife);
		Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
		Assert.Null(Find("AvoidDeathMenu"));
		Assert.Equal(1f, Time.timeScale);

		// With no gems, Revive cannot be clicked, and No lets the ball die.
		LastLife(30);
		Assert.False(Clickable("Revive_Button"));
		Do("click AvoidDeathMenu/No");
		Assert.Null(Find("AvoidDeathMenu"));
		Assert.Equal(1, Ball.numberOfDeaths);
	}

	[Fact]
	public void TheObjectiveEndsTheLevelKeepingTheBestStars()
	{
		Level(1, record: "1 1 3 0 ");
		// Recording is started from the options menu before the run, so the end screen can offer
		// its share button.
		Do("key escape", "click OptionsMenu/Record", "key escape", "enter MomentumBender/Range");
		Assert.True(Everyplay.IsRecording());
		// Two hits leave two stars. The end menu shows 2, while numberOfStarsPrevious keeps the
		// saved best of 3.
		HitWall();
		HitWall();
		string end = Do("enter Objective");
		Assert.Equal(2, FullStars("EndLevelMenu/Stars"));
		Assert.Equal(3, Ball.numberOfStarsPrevious);
		Assert.True(Body.isKinematic);
		Assert.Null(Get<ConnectionReceiver>("Ball").baseBender);
		Assert.False(Everyplay.IsRecording());
		Assert.True(Clickable("EveryplayButton"));
		// The metadata carries this run's stars, not the saved best.
		Assert.Contains("shown: everyplay metadata levelstars = 2", end);
		// The objective keeps rotating after the level ends: its z angle changes within one engine
		// step.
		float angle = Find("Objective").transform.eulerAngles.z;
		Host.Run(Engine.step);
		Assert.NotEqual(angle, Find("Objective").transform.eulerAngles.z);
	}

	[Fact]
	public void NextLevelSavesUnlocksAndLoadsTheNextScene()
	{
		Level(1);
		Do("enter Objective");
		// A clean run saves level 1 as "1 1 3 0 " (three stars, no deaths), unlocks level 2 and
		// shows a plain ad before scene 2 loads.
		Assert.Contains("shown: ad shown", Do("click NextLevel"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("1 1 3 0 ", PlayerPrefs.GetString("level_1"));
		Assert.Equal("2 1 0 0 ", PlayerPrefs.GetString("level_2"));

		// From level 3 the incentive offer comes up instead. The end menu closes at once, and
		// declining the offer loads scene 4.
		Level(3);
		Do("enter Objective");
		Assert.Contains("shown: incentive ad offered", Do("click NextLevel"));
		Assert.Null(Find("EndLevelMenu"));
		Do("click InterfaceAd/No");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("4 1 0 0 ", PlayerPrefs.GetString("level_4"));

		Level(3);
		Do("enter Objective");
		LP_AdsManager ads = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<LP_AdsManager>();
		// A failed ad does not block the load, and the flag is cleared afterwards.
		ads.adFailed = true;
		Do("click NextLevel");
		Assert.Equal(4, Application.loadedLevel);
		Assert.False(ads.adFailed);

		// Level 6 has no next level. Its button is disabled, and calling NextLevel directly saves
		// level 6 and returns to scene 0.
		Level(6);
		Do("enter Objective");
		Assert.False(Clickable("NextLevel"));
		Get<NextLevelButton>("NextLevel").NextLevel();
		Host.Run(Engine.step);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("6 1 3 0 ", PlayerPrefs.GetString("level_6"));
	}

	[Fact]
	public void AchievementsUnlockWhenEveryLevelHasAStarThenAllThree()
	{
		// Levels 2 to 6 already have three stars. Level 1 ends with two stars, which unlocks only
		// Achievement_2; a three-star replay then unlocks Achievement_3.
		for (int i = 2; i <= 6; i++) PlayerPrefs.SetString("level_" + i, i + " 1 3 0 ");
		Level(1);
		HitWall();
		HitWall();
		Do("enter Objective", "click NextLevel");
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("Achievement_3"));

		Level(1);
		Do("enter Objective", "click NextLevel");
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_3"));
	}

	[Fact]
	public void RetryFromTheEndMenuAndFromTheOptionsMenuResetsTheBall()
	{
		Level(1);
		HitWall();
		HitWall();
		// Retry resets the ball, deaths and stars, but still raises deathAdsCounter from 0 to 1.
		Do("enter Objective", "click EndLevelMenu/Retry");
		Assert.Equal(Vector2.zero, BallAt);
		Assert.Equal(0, Ball.numberOfDeaths);
		Assert.Null(Find("EndLevelMenu"));
		Assert.Equal(3, FullStars("StatsBar/Stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("deathAdsCounter"));
		// The end menu can no longer be found by name, so it is reached through MenuActivation;
		// its stars are back at 3.
		Assert.Equal(3, FullStars(Menus.endLevelMenu.transform.Find("Stars")));

		// Retry from the options menu also resets the ball, but it counts a death and unpauses.
		Do("wait 2", "key escape", "click OptionsMenu/Retry");
		Assert.Equal(Vector2.zero, BallAt);
		Assert.Equal(1, Ball.numberOfDeaths);
		Assert.Null(Find("OptionsMenu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MainMenuSavesTheLevelStatsThatThePickerThenShows()
	{
		Level(1);
		// Four hits give one death. Leaving through the main menu saves it as the record's last
		// field, and the picker then shows it.
		for (int i = 0; i < 4; i++) HitWall();
		Do("key escape", "click OptionsMenu/MainMenu");
		Assert.Equal("1 1 0 1 ", PlayerPrefs.GetString("level_1"));
		Assert.Contains("label LevelsPanel/Deaths1: \"Deaths : 1\"", Do("click Play"));
	}

	[Fact]
	public void EscapePausesAndResumesUnlessAnotherMenuIsUp()
	{
		Level(1);
		// Escape toggles the options menu and switches timeScale between 0 and 1; Back closes the
		// menu as well.
		Do("key escape");
		Assert.NotNull(Find("OptionsMenu"));
		Assert.Equal(0f, Time.timeScale);
		Do("key escape");
		Assert.Null(Find("OptionsMenu"));
		Assert.Equal(1f, Time.timeScale);
		Do("key escape", "click OptionsMenu/Back");
		Assert.Null(Find("OptionsMenu"));
		Assert.Equal(1f, Time.timeScale);

		// While the end menu is up, escape opens nothing and time keeps running.
		Do("enter Objective", "key escape");
		Assert.Null(Find("OptionsMenu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void IncentivePopupsRunNextLevelOrTheDeathWhileSwitched()
	{
		// On level 3 with counter 10, accepting the incentive and then confirming the done popup
		// plays the death.
		LastLife(10, level: 3);
		Do("click InterfaceAd/Yes");
		Assert.Contains("shown: sound ballDeath", Do("click InterfaceAdDone/Yes"));
		Assert.Null(Find("InterfaceAdDone"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Ball.numberOfDeaths);

		// The reset puts the popups back on NextLevel a second after the ball returns.
		Do("wait 2", "enter Objective", "click NextLevel");
		// After the reset the same popups lead to the next level. While the incentive ad runs,
		// InterfaceAd is closed and time is paused until the done popup is confirmed.
		Assert.Contains("shown: incentive ad shown", Do("click InterfaceAd/Yes"));
		Assert.Null(Find("InterfaceAd"));
		Assert.Equal(0f, Time.timeScale);
		Do("click InterfaceAdDone/Yes");
		Assert.Equal(4, Application.loadedLevel);
	}
}
