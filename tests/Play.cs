using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a fresh prefs file, as `dotnet run --project host FILE` does, and plays
/// commands as a user types them. No test may leave an exception in the game's code.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Play() => Start();

	protected void Start()
	{
		Host.Start(prefs);
		Host.Run(Host.commandSeconds);
	}

	public void Dispose()
	{
		Assert.Empty(Engine.errors);
		File.Delete(prefs);
	}

	/// <summary>Plays the commands; returns the last screen.</summary>
	protected static string Do(params string[] commands) => commands.Select(Host.Command).ToList().Last();

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	protected static BallLife Ball => Get<BallLife>("Ball");
	protected static Rigidbody2D Body => Find("Ball").rigidbody2D;
	protected static Vector2 BallAt => Find("Ball").transform.position;
	protected static bool Clickable(string name) => Find(name)?.collider.enabled == true;

	/// <summary>Saves progress (levels 1..n open, tutorials seen unless asked), restarts and
	/// opens level n; its ball is falling when this returns, unless a tutorial holds it.</summary>
	protected void Level(int n, int deathAdsCounter = 0, int gems = 0, int tutorialSeen = 6, string record = null)
	{
		for (int i = 1; i <= n; i++) PlayerPrefs.SetString("level_" + i, i + " 1 0 0 ");
		if (record != null) PlayerPrefs.SetString("level_" + n, record);
		PlayerPrefs.SetInt("tutorialSeen", tutorialSeen);
		PlayerPrefs.SetInt("deathAdsCounter", deathAdsCounter);
		PlayerPrefs.SetInt("Gems", gems);
		PlayerPrefs.Save();
		Start();
		Do("click Play");
		if (Find("Level_" + n) == null) Do("click Previous");
		Do("click Level_" + n, "wait 3");
		Assert.Equal(n, Application.loadedLevel);
	}

	/// <summary>The ball touches the wall beside it, on its right (a bouncing angle).</summary>
	protected static string HitWall() =>
		Host.Command("hit " + (BallAt.x + 1) + " " + BallAt.y);

	/// <summary>The highest value seen over the frames, and the lowest seen after it.</summary>
	protected static (float top, float lowAfterTop) Track(System.Func<float> value, float seconds)
	{
		float top = float.MinValue, low = float.MaxValue;
		for (int i = 0; i < seconds / Engine.step; i++)
		{
			Host.Run(Engine.step);
			float v = value();
			if (v > top) top = low = v;
			else low = System.Math.Min(low, v);
		}
		return (top, low);
	}
}
