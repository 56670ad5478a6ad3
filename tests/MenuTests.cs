/*
 * Checks the main menu scene and the persistent objects it creates: start-up settings, the prefs
 * file's level records, the level picker's panels, the audio, recording and delete-data buttons,
 * and the timing of navigation clicks. Level records hold four space-separated fields: level
 * number, unlocked flag, best stars and deaths. Many tests read the prefs file directly to see
 * what reached disk, then call Start to restart the host on that same file, so state has to
 * survive the round trip.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Counts live objects carrying the tag, which shows whether returning to the menu created
	/// duplicates.
	/// </summary>
	static int Tagged(string tag) => Engine.Objects.Count(g => g.tag == tag);

	[Fact]
	public void StartMakesThePersistentManagersOnce()
	{
		// Start-up sets 60 frames per second and starts the music at volume 0.2; the loading
		// screen is gone by 0.6 s.
		Assert.Equal(60, Application.targetFrameRate);
		AudioSource music = Find("LevelMusic(Clone)").audio;
		Assert.True(music.isPlaying);
		Assert.Equal(0.2f, music.volume);
		Assert.NotNull(Get<AchievementsManager>("LevelStatisticsManager(Clone)"));
		Assert.NotNull(Get<CloseApplication>("LevelStatisticsManager(Clone)"));
		Host.Run(0.6f);
		Assert.Null(Find("LoadingScreen"));

		// After a full round trip to level 1 and back, exactly one of each persistent manager must
		// exist.
		Do("click Play", "click Level_1", "click Skip", "key escape", "click OptionsMenu/MainMenu");
		Assert.Equal(0, Application.loadedLevel);
		foreach (string tag in new[] { "LevelStatisticsManager", "AdsManager", "LevelMusic" }) Assert.Equal(1, Tagged(tag));
	}

	[Fact]
	public void ProgressIsSavedAndReadBackAtTheNextStart()
	{
		// A fresh file already holds all six records, with only level 1 unlocked.
		string[] saved = File.ReadAllLines(prefs);
		Assert.Contains("level_1\tstring\t1 1 0 0 ", saved);
		Assert.Contains("level_6\tstring\t6 0 0 0 ", saved);

		Level(1);
		// quit followed by Start reloads from disk, so the level 2 unlock and its zero deaths must
		// have been saved.
		Do("enter Objective", "click EndLevelMenu/NextLevel", "quit");
		Start();
		Do("click Play");
		Assert.True(Clickable("Level_2"));
		Assert.Equal("Deaths : 0", Get<UILabel>("LevelsPanel/Deaths2").text);
	}

	[Fact]
	public void AFileWithFewerLevelsGetsTheMissingOnesAppended()
	{
		// With only four levels on disk, start-up returns level 5 unlocked and level 6 locked.
		File.WriteAllLines(prefs, Enumerable.Range(1, 4).Select(i => "level_" + i + "\tstring\t" + i + " 1 2 0 "));
		Start();
		Assert.Equal("5 1 0 0 ", PlayerPrefs.GetString("level_5"));
		Assert.Equal("6 0 0 0 ", PlayerPrefs.GetString("level_6"));
	}

	[Fact]
	public void PickerShowsUnlockedLevelsWithStarsAndDeathsAndPagesBetweenPanels()
	{
		// With four levels open, the picker opens on the panel holding level 4. There, slot 1 is
		// level 4 (two stars, 12 deaths) and slot 2 is absent.
		PlayerPrefs.SetString("level_1", "1 1 3 2 ");
		PlayerPrefs.SetString("level_2", "2 1 1 0 ");
		PlayerPrefs.SetString("level_3", "3 1 0 0 ");
		PlayerPrefs.SetString("level_4", "4 1 2 12 ");
		PlayerPrefs.Save();
		Start();

		string panel2 = Do("click Play");
		Assert.True(Clickable("Level_4"));
		Assert.False(Clickable("Level_5"));
		Assert.Contains("label LevelsPanel/Deaths1: \"Deaths : 12\"", panel2);
		Assert.Contains("sprite LevelsPanel/Stars1/Star2: starFull", panel2);
		Assert.Contains("sprite LevelsPanel/Stars1/Star3: starEmpty", panel2);
		Assert.DoesNotContain("LevelsPanel/Stars2", panel2);
		// Next on the last panel stays put.
		Assert.Contains("\"Deaths : 12\"", Do("click Next"));

		// The first panel's slots are levels 1 to 3, and Previous on it stays put as well.
		string panel1 = Do("click Previous");
		Assert.True(Clickable("Level_1"));
		Assert.Contains("label LevelsPanel/Deaths1: \"Deaths : 2\"", panel1);
		Assert.Contains("sprite LevelsPanel/Stars2/Star1: starFull", panel1);
		Assert.Contains("sprite LevelsPanel/Stars2/Star2: starEmpty", panel1);
		Assert.Contains("label LevelsPanel/Deaths3: \"Deaths : 0\"", panel1);
		Assert.Contains("\"Deaths : 2\"", Do("click Previous"));

		Do("click Back");
		Assert.Null(Find("LevelsPanel"));
		Assert.NotNull(Find("MainMenuPanel"));
	}

	[Fact]
	public void AnUnlockedLevelButtonLoadsItsSceneAndALockedOneDoesNothing()
	{
		Do("click Play");
		// Level_2 is locked on a fresh start, so the click is refused and scene 0 stays loaded.
		Assert.StartsWith("cannot click Level_2: not clickable", Host.Command("click Level_2"));
		Assert.Equal(0, Application.loadedLevel);
		Do("click Level_1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void DeleteDataResetsProgressAchievementsAndTutorial()
	{
		// VisitUs unlocks Achievement_1. DeleteData then locks level 3 again with no stars or
		// deaths, clears that achievement and tutorialSeen, and leaves only level 1 open.
		Level(3, tutorialSeen: 4);
		Do("key escape", "click OptionsMenu/MainMenu", "click VisitUs");
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_1"));

		Do("click DeleteData");
		Assert.Equal("3 0 0 0 ", PlayerPrefs.GetString("level_3"));
		Assert.Equal(0, PlayerPrefs.GetInt("Achievement_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("tutorialSeen"));
		Do("click Play");
		Assert.True(Clickable("Level_1"));
		Assert.False(Clickable("Level_2"));
	}

	[Fact]
	public void MusicAndSoundStartOnAndButtonsFlipColourAndVolumeAndTheStateIsKept()
	{
		Assert.Equal(Color.white, Get<UILabel>("Music").color);
		Assert.Equal(Color.white, Get<UILabel>("Sound").color);

		// Clicking turns both labels black and mutes the music and every pooled effect source.
		Do("click Music", "click Sound");
		Assert.Equal(Color.black, Get<UILabel>("Music").color);
		Assert.Equal(Color.black, Get<UIButtonColor>("Sound").defaultColor);
		Assert.Equal(0f, Find("LevelMusic(Clone)").audio.volume);
		Assert.All(Get<AudioManager>("AudioManager").aSourcePool, s => Assert.Equal(0f, s.volume));

		// After a restart the colours are kept, and turning music back on restores volume 0.2.
		Do("quit");
		Start();
		Assert.Equal(Color.black, Get<UILabel>("Music").color);
		Assert.Equal(Color.black, Get<UILabel>("Sound").color);
		Do("click Music");
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("VolumeMusic"));
		Assert.Equal(Color.white, Get<UILabel>("Music").color);
	}

	[Fact]
	public void RecordStartsPausesAndResumesAndTheOtherButtonsCallEveryplay()
	{
		Assert.Equal(Color.black, Get<UILabel>("Record").color);
		// Clicking starts recording, turns the label white and disables the collider. The test
		// re-enables the collider to reach the pause and resume clicks.
		Do("click Record");
		Assert.True(Everyplay.IsRecording());
		Assert.Equal(Color.white, Get<UILabel>("Record").color);
		Assert.False(Clickable("Record"));

		Find("Record").collider.enabled = true;
		Do("click Record");
		Assert.True(Everyplay.IsPaused());
		Find("Record").collider.enabled = true;
		Do("click Record");
		Assert.False(Everyplay.IsPaused());
		Assert.True(Everyplay.IsRecording());

		// Each of the other three buttons reports its call in the screen text.
		Assert.Contains("shown: everyplay community shown", Do("click Community"));
		Assert.Contains("shown: everyplay last recording played", Do("click Watch"));
		Assert.Contains("shown: everyplay sharing shown", Do("click Share"));
	}

	[Fact]
	public void VisitUsOpensTheDeveloperPageAndUnlocksTheFirstAchievement()
	{
		// The unlock is written to the prefs file at once.
		Assert.Contains("shown: url https://", Do("click VisitUs"));
		Assert.Contains("Achievement_1\tint\t1", File.ReadAllLines(prefs));
	}

	[Fact]
	public void ExitAndEscapeOnTheMainMenuQuitButEscapeInALevelPauses()
	{
		// Exit quits after saving prefs. Escape on the main menu quits too, but inside a level it
		// pauses instead.
		Do("click Exit");
		Assert.True(Engine.quit);
		Assert.Contains("VolumeMusic\tfloat\t0.2", File.ReadAllLines(prefs));

		Start();
		Do("key escape");
		Assert.True(Engine.quit);

		Level(1);
		Do("key escape");
		Assert.False(Engine.quit);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void NavigationButtonsActAfterTheirRealTimeDelayAndSetTimeInLevels()
	{
		// OnClick is sent directly so the delay can be timed: the panels swap between 0.15 s and
		// 0.25 s.
		Engine.SendMessage(Find("Play"), "OnClick");
		Host.Run(0.15f);
		Assert.Null(Find("LevelsPanel"));
		Host.Run(0.1f);
		Assert.NotNull(Find("LevelsPanel"));
		Assert.Null(Find("MainMenuPanel"));

		Do("click Level_1");
		Assert.Equal(0f, Time.timeScale);
		// Skip waits the same way and then sets timeScale to 1.
		Engine.SendMessage(Find("Skip"), "OnClick");
		Host.Run(0.15f);
		Assert.NotNull(Find("TutorialPanel"));
		Host.Run(0.1f);
		Assert.Null(Find("TutorialPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MenuDecorationMovesToItsEndAndBack()
	{
		// Over 4 s, the title must rise above 5.4 and later fall below 3.6, and the banner must
		// peak above -2.1 and then drop below -2.7.
		var title = Track(() => Find("Title").transform.localPosition.y, 4);
		Assert.True(title.top > 5.4f && title.lowAfterTop < 3.6f, title.ToString());
		var banner = Track(() => Find("Banner").transform.position.y, 4);
		Assert.True(banner.top > -2.1f && banner.lowAfterTop < -2.7f, banner.ToString());
	}

	[Fact]
	public void StatisticsRecordsReadAndWriteValuesOfAnyLengthInTheLastField()
	{
		// A two-digit death count reads as 12. Writing 100 keeps the record's shape, and
		// ReadStatisticField with 4 and 1 returns 100.
		Level(1, record: "1 1 2 12 ");
		Assert.Equal(12, Ball.numberOfDeaths);
		Assert.Equal(2, Ball.numberOfStarsPrevious);
		Ball.numberOfDeaths = 100;
		Do("key escape", "click OptionsMenu/MainMenu");
		Assert.Equal("1 1 2 100 ", PlayerPrefs.GetString("level_1"));
		Assert.Equal(100, Get<LevelStatisticsManager>("LevelStatisticsManager(Clone)").ReadStatisticField(4, 1));
	}

	[Fact]
	public void AudioStartUpWritesDefaultsForAMissingKeyAndCapsTheMusic()
	{
		// With music stored at 0 and no effects key, start-up writes music 0.2 and full effect
		// volume. A stored 0.7 is capped back to 0.2, while effects stored at 0 stay muted.
		File.WriteAllLines(prefs, new[] { "VolumeMusic\tfloat\t0" });
		Start();
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("VolumeMusic"));
		Assert.Equal(1f, Get<AudioManager>("AudioManager").aSourcePool[2].volume);

		PlayerPrefs.SetFloat("VolumeMusic", 0.7f);
		PlayerPrefs.SetFloat("VolumeSoundEffects", 0f);
		PlayerPrefs.Save();
		Start();
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("VolumeMusic"));
		Assert.Equal(0.2f, Find("LevelMusic(Clone)").audio.volume);
		Assert.Equal(0f, Get<AudioManager>("AudioManager").aSourcePool[0].volume);
	}
}
