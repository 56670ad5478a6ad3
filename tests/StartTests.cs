/*
 * Checks a pure angle helper and the first play-through from a fresh start, where level 1 pauses
 * on its tutorial until Skip lets the ball fall.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void AngleFromTheXAxisInAllFourQuadrants()
	{
		// Each point lies diagonally one unit from the origin. For example, (3, -2) minus (2, -3)
		// is (1, 1), which gives 45; the other quadrants give 135, 225 and 315.
		var origin = new Vector2(2, -3);
		Assert.Equal(45f, StaticValues.Point_Origin_XaxisAngle(new Vector2(3, -2), origin), 3);
		Assert.Equal(135f, StaticValues.Point_Origin_XaxisAngle(new Vector2(1, -2), origin), 3);
		Assert.Equal(225f, StaticValues.Point_Origin_XaxisAngle(new Vector2(1, -4), origin), 3);
		Assert.Equal(315f, StaticValues.Point_Origin_XaxisAngle(new Vector2(3, -4), origin), 3);
	}

	[Fact]
	public void PlayLevelOneSkipItsTutorialAndTheBallFalls()
	{
		Assert.Contains("label LevelsPanel/Panel1/Level_1", Do("click Play"));
		string level = Do("click Level_1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("label TutorialPanel/1/Skip", level);
		Assert.DoesNotContain("InterfaceAd", level);

		string fallen = Do("click Skip", "wait 4");
		Assert.Contains("label StatsBar/Level: \"Level 1\"", fallen);
		Assert.Contains("label StatsBar/Deaths: \"0\"", fallen);
		// Splitting the screen text on starFull gives one more piece than there are full stars, so
		// three full stars give four pieces.
		Assert.Equal(3, fallen.Split("starFull").Length - 1);
		Assert.DoesNotContain("InterfaceAd", fallen);
		Assert.True(Find("Ball").transform.position.y < -5);
	}
}
