/*
 * Tests for level features other than the benders: the tutorial pages and their pausing of time,
 * the randomly generated background with clouds that turn at the edges, the theme toggle, the
 * sound volumes and audio sources, the moving plank and bubble with the capped ball speed, and the
 * LineRendering trail. Host.Command("look") returns a text listing of the drawn sprites, which the
 * theme test searches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelExtrasTests : Play
{
	/// <summary>
	/// An object counts as shown when Find can reach it by its path.
	/// </summary>
	static bool Shows(string name) => Find(name) != null;

	[Fact]
	public void TutorialsPageThroughSkipAndAreNotShownAgainAfterLevelSix()
	{
		// tutorialSeen: 0 makes the tutorial appear, and time stays frozen at timeScale 0 for as
		// long as the panel is open.
		Level(1, tutorialSeen: 0);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows("TutorialPanel/1/Skip"));
		for (int page = 1; page <= 3; page++)
		{
			Do("click Continue");
			Assert.True(Shows("TutorialPanel/1/Page" + page));
			Assert.Equal(0f, Time.timeScale);
		}
		// The fourth Continue, which comes after page 3, closes the panel and sets timeScale back
		// to 1.
		Do("click Continue");
		Assert.False(Shows("TutorialPanel"));
		Assert.Equal(1f, Time.timeScale);

		Level(2, tutorialSeen: 0);
		Do("click Skip");
		Assert.False(Shows("TutorialPanel"));
		Assert.Equal(1f, Time.timeScale);

		// Level 3 opens without a tutorial even though tutorialSeen is 0.
		Level(3, tutorialSeen: 0);
		Assert.False(Shows("TutorialPanel"));

		Level(6, tutorialSeen: 0);
		Assert.True(Shows("TutorialPanel/6/Skip"));
		// Once the level 6 tutorial has been skipped, reaching level 6 again through the menus
		// does not show it a second time.
		Do("click Skip", "key escape", "click OptionsMenu/MainMenu", "click Play", "click Level_6");
		Assert.False(Shows("TutorialPanel"));
	}

	[Fact]
	public void BackgroundIsGeneratedBetweenTheLimitsAndCloudsTurnAtTheEdges()
	{
		Level(1);
		Transform[] graphics = Find("LevelGraphics").transform.Cast<Transform>().ToArray();
		// Generated pieces are found as children whose names end in "(Clone)".
		int Count(string name) => graphics.Count(t => t.name == name + "(Clone)");
		Assert.Equal(2, Count("Tree"));
		Assert.Equal(1, Count("TreeFaded"));
		// Columns and clouds come in random numbers, so only a range is checked.
		Assert.InRange(Count("Column"), 6, 12);
		Assert.InRange(Count("Cloud"), 5, 9);
		Assert.All(graphics.Where(t => t.name == "Cloud(Clone)"), c => Assert.InRange(c.position.y, -100f, 10f));

		MovingClouds cloud = graphics.First(t => t.name == "Cloud(Clone)").GetComponent<MovingClouds>();
		float direction = cloud.direction;
		cloud.transform.position = new Vector3(0, cloud.transform.position.y, 0);
		float x = 0;
		Host.Run(0.1f);
		Assert.Equal(direction > 0, cloud.transform.position.x > x);
		// A cloud placed 24.3 units out along its own direction turns around within one step.
		cloud.transform.position = new Vector3(direction * 24.3f, cloud.transform.position.y, 0);
		Host.Run(Engine.step);
		Assert.Equal(-direction, cloud.direction);
	}

	[Fact]
	public void ThemeButtonSwitchesThemedSpritesAndBack()
	{
		Level(1);
		const string faded = "world LevelGraphics/TreeFaded(Clone): treeFaded at ";
		float time = Time.realtimeSinceStartup;
		Assert.Contains(faded, Host.Command("look"));
		// A "look" does not advance realtimeSinceStartup.
		Assert.Equal(time, Time.realtimeSinceStartup);
		Do("key escape", "click OptionsMenu/Theme");
		Assert.Contains(faded.Replace("treeFaded", "treeFaded2"), Host.Command("look"));
		Do("click OptionsMenu/Theme");
		Assert.Contains(faded, Host.Command("look"));
	}

	[Fact]
	public void SoundsPlayOnTheirSourcesAtTheSavedVolumes()
	{
		PlayerPrefs.SetFloat("VolumeSoundEffects", 0);
		Level(1);
		Assert.Contains("shown: sound ballHit on BallSource at volume 0", HitWall());
		Assert.Contains("shown: sound MomentumBenderDefault on BenderSource at volume 0", Do("enter MomentumBender/Range", "touch 0 down"));

		Do("key escape");
		foreach (AudioSource source in Get<AudioManager>("AudioManager").aSourcePool)
		{
			// Every source in the pool is made busy with a 10-second clip, and the click sound
			// still plays on Pool0.
			source.clip = new AudioClip("long", 10);
			source.Play();
		}
		// Clicking Sound plays its own click at the old volume of 0, and the ball hit that follows
		// plays at 1.
		Assert.Contains("shown: sound click on Pool0 at volume 0", Do("click OptionsMenu/Sound"));
		Do("click OptionsMenu/Back");
		Assert.Contains("shown: sound ballHit on BallSource at volume 1", HitWall());
	}

	[Fact]
	public void PlankAndBubbleMoveBackAndForthAndTheBallSpeedIsCapped()
	{
		Level(1);
		// The plank's x must rise above 4.4 and then fall below -4.4, so it travels at least that
		// far on each side.
		var plank = Track(() => Find("Plank").transform.position.x, 6);
		Assert.True(plank.top > 4.4f && plank.lowAfterTop < -4.4f, plank.ToString());
		var bubble = Track(() => Find("AntiGravBubble").transform.localScale.x, 1.5f);
		Assert.True(bubble.top > 1.49f && bubble.lowAfterTop < 1.2f, bubble.ToString());
		// After the tracked time the ball moves at exactly the capped speed of 20.
		Assert.Equal(20f, Body.velocity.magnitude, 3);
	}

	[Fact]
	public void LineIsDrawnToTheBenderUntilStopped()
	{
		Level(1);
		var go = new GameObject("Line");
		LineRenderer renderer = go.AddComponent<LineRenderer>();
		LineRendering line = go.AddComponent<LineRendering>();
		go.transform.position = new Vector3(5, -10, 0);
		line.StartDrawingLine(Find("MomentumBender"), new Color(1, 0, 0));
		Assert.True(renderer.enabled);
		Assert.Equal(new Color(1, 0, 0), renderer.material.color);
		Assert.Equal(100, renderer.positionCount);
		Host.Run(Engine.step);
		Assert.Equal(-9.9f, renderer.GetPosition(99).y, 3);

		go.transform.position = new Vector3(5, -15, 0);
		Host.Run(2 * Engine.step);
		// Moving the line's object to y = -15 drops it to 50 points, and after StopDrawingLine a
		// further move leaves that count unchanged.
		Assert.Equal(50, renderer.positionCount);
		line.StopDrawingLine();
		Assert.False(renderer.enabled);
		go.transform.position = new Vector3(5, -10, 0);
		Host.Run(2 * Engine.step);
		Assert.Equal(50, renderer.positionCount);
	}
}
