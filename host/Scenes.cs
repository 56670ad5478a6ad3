// The scenes, built in code as the engine's part: scene 0 is the menu, scenes 1-6 the levels (one
// layout). Each object carries the names, tags, components and links that the game's scripts look
// up. Sprites and clips are blank placeholders (a name, nothing more).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene numbers are list indices: the menu is 0 and the level builder is added six times, as 1
	/// to 6, so seven scenes exist in all.
	/// </summary>
	public const int levels = 6;

	public static void Register()
	{
		// Host.Start calls this each time, so clearing first keeps repeated starts from adding the
		// scenes again.
		Engine.scenes.Clear();
		Engine.scenes.Add(Menu);
		for (int i = 1; i <= levels; i++) Engine.scenes.Add(Level);
	}

	/// <summary>
	/// These sprites and the click clip are single shared instances, reused by every scene build.
	/// </summary>
	static readonly Sprite starFull = new Sprite("starFull"), starEmpty = new Sprite("starEmpty");
	static readonly AudioClip click = new AudioClip("click", 0.3f);

	/// <summary>
	/// The position is set as local after parenting, so x and y are relative to the parent; a root
	/// object sits at world x, y, 0, and the tag is set only when one is given.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// An object deactivated during a build is skipped when the build ends, so its scripts are not
	/// woken until it is activated later.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Label(string name, Transform parent, string text)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// A button's label shows its own name, and its 3D Collider is what lets the host's click
	/// command and the clickable list accept it.
	/// </summary>
	static GameObject Button(string name, Transform parent)
	{
		GameObject go = Label(name, parent, name);
		go.AddComponent<Collider>();
		go.AddComponent<SoundEffectsButton>().audioClipDefault = click;
		return go;
	}

	/// <summary>
	/// An existing UIButton is reused, so repeated calls on one button append to one list that runs
	/// in the order added; the No button of the avoid-death menu, for example, runs AvoidDeath and
	/// then DeathSequence.
	/// </summary>
	static void OnClick(GameObject button, MonoBehaviour target, params string[] methods)
	{
		UIButton b = button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>();
		foreach (string m in methods) b.onClick.Add(new EventDelegate(target, m));
	}

	static InterfaceNavigationButton Navigation(GameObject button, GameObject activate, GameObject deactivate, bool deactivateParent, float timeScale)
	{
		var nav = button.AddComponent<InterfaceNavigationButton>();
		nav.objectToActivate = activate;
		nav.objectToDeactivate = deactivate;
		nav.deactivateParent = deactivateParent;
		nav.timeScale = timeScale;
		return nav;
	}

	static T Toggle<T>(Transform parent, string name) where T : MonoBehaviour, new()
	{
		GameObject go = Button(name, parent);
		go.AddComponent<UIButtonColor>();
		// Only the Record toggle gets a black label; the others keep the label's default white.
		if (typeof(T) == typeof(EnableEveryplay)) go.GetComponent<UILabel>().color = Color.black;
		return go.AddComponent<T>();
	}

	static Transform StarRow(string name, Transform parent)
	{
		GameObject row = Make(name, parent);
		// Every star row has three children, Star1 to Star3, all starting on the full sprite.
		for (int i = 1; i <= 3; i++) Make("Star" + i, row.transform).AddComponent<UI2DSprite>().sprite2D = starFull;
		return row.transform;
	}

	static void AudioManager()
	{
		var manager = Make(StaticValues.audioManager, tag: StaticValues.audioManager).AddComponent<AudioManager>();
		// The pool ends with five sources: the three Pool children, then the ball and bender
		// sources, which are also held in their own fields.
		for (int i = 0; i < 3; i++) manager.aSourcePool.Add(Make("Pool" + i, manager.transform).AddComponent<AudioSource>());
		manager.ballAudioSource = Make("BallSource", manager.transform).AddComponent<AudioSource>();
		manager.benderAudioSource = Make("BenderSource", manager.transform).AddComponent<AudioSource>();
		manager.aSourcePool.Add(manager.ballAudioSource);
		manager.aSourcePool.Add(manager.benderAudioSource);
	}

	/// <summary>
	/// A prefab made here is still a live scene object until the caller passes it to
	/// Engine.MakePrefab.
	/// </summary>
	static GameObject Prefab(string name, string sprite) => Drawn(Make(name), sprite);

	static GameObject Drawn(GameObject go, string sprite)
	{
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		return go;
	}

	static void Menu()
	{
		var instantiator = Make("Instantiator").AddComponent<Instantiator>();
		instantiator.gameObject.AddComponent<TargetFps>();
		GameObject stats = Make(StaticValues.levelStatisticsManager, tag: StaticValues.levelStatisticsManager);
		stats.AddComponent<LevelStatisticsManager>().achievementsManager = stats.AddComponent<AchievementsManager>();
		stats.AddComponent<CloseApplication>();
		GameObject ads = Make(StaticValues.adsManager, tag: StaticValues.adsManager);
		ads.AddComponent<LP_AdsManager>();
		GameObject music = Make(StaticValues.levelMusic, tag: StaticValues.levelMusic);
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip("music", 120f);
		source.loop = true;
		music.AddComponent<MusicManager>();
		// Taking these three out of the scene keeps them from being found, woken or run; the
		// Instantiator keeps them only as templates to copy.
		foreach (GameObject prefab in new[] { stats, ads, music }) Engine.MakePrefab(prefab);
		instantiator.levelStatsManagerPrefab = stats;
		instantiator.adsManagerPrefab = ads;
		instantiator.levelMusic = music;

		AudioManager();
		GameObject camera = Make("Camera", null, 0, 0, StaticValues.mainCamera);
		camera.AddComponent<Camera>();

		GameObject main = Make(StaticValues.mainMenuPanel, tag: StaticValues.mainMenuPanel);
		GameObject levelsPanel = Make(StaticValues.levelsPanel);
		// Play gets the levels panel as the object to activate, nothing to deactivate,
		// deactivateParent set and a time scale of 1.
		Navigation(Button("Play", main.transform), levelsPanel, null, true, 1);
		Toggle<MusicVolume>(main.transform, "Music");
		Toggle<SoundEffectsVolume>(main.transform, "Sound");
		EnableEveryplay everyplay = Toggle<EnableEveryplay>(main.transform, "Record");
		// Community, Watch and Share call their methods on the EnableEveryplay script of the
		// Record toggle.
		OnClick(Button("Community", main.transform), everyplay, "EveryplayCOM");
		OnClick(Button("Watch", main.transform), everyplay, "EveryplayWatch");
		OnClick(Button("Share", main.transform), everyplay, "EveryplayShare");
		// VisitUs runs VisitUs and then AchievVisitUs on the Instantiator.
		OnClick(Button("VisitUs", main.transform), instantiator, "VisitUs", "AchievVisitUs");
		Button("DeleteData", main.transform).AddComponent<DeleteDataButton>();
		Button("Exit", main.transform).AddComponent<Exit_Button>();

		LevelPanels panels = levelsPanel.AddComponent<LevelPanels>();
		panels.starFull = starFull;
		panels.starEmpty = starEmpty;
		// Two panels of three level buttons: p = 0 gives Level_1 to Level_3 and p = 1 gives
		// Level_4 to Level_6, one button for each level scene.
		for (int p = 0; p < 2; p++)
		{
			GameObject panel = Make("Panel" + (p + 1), levelsPanel.transform);
			panels.panels.Add(panel);
			for (int level = 3 * p + 1; level <= 3 * p + 3; level++)
				Button("Level_" + level, panel.transform).AddComponent<LevelLoadingButton>();
		}
		// Three star rows and three death labels, one for each button slot on a panel.
		for (int slot = 1; slot <= 3; slot++)
		{
			panels.starGrid.Add(StarRow("Stars" + slot, levelsPanel.transform));
			panels.deathGrid.Add(Label("Deaths" + slot, levelsPanel.transform, "").GetComponent<UILabel>());
		}
		OnClick(Button("Next", levelsPanel.transform), panels, "NextPanel");
		OnClick(Button("Previous", levelsPanel.transform), panels, "PreviousPanel");
		Navigation(Button("Back", levelsPanel.transform), main, null, true, 1);

		Label("LoadingScreen", null, "Loading").AddComponent<LoadingScreen>();
		// The title starts at (0, 3) with an ending position of (0, 6), upward and at speed 2.
		TVEffect title = Drawn(Make("Title", null, 0, 3), "title").AddComponent<TVEffect>();
		title.endingPos = new Vector2(0, 6);
		title.orientation = Vector2.up;
		title.direction = 1;
		title.speed = 2;
		TranslatingInterfaceObjects banner = Drawn(Make("Banner", null, 0, -3), "banner").AddComponent<TranslatingInterfaceObjects>();
		// The banner is given the menu camera along with its ending position and speed.
		banner.camera = camera.GetComponent<Camera>();
		banner.endingPos = new Vector2(320, 200);
		banner.speed = 60;
	}

	/// <summary>
	/// The bender script is added last, after the Animator, the sounds and the colliders it sits
	/// beside.
	/// </summary>
	static T Bender<T>(string name, float x, float y, Transform parent = null) where T : BaseBender, new()
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<Animator>();
		var sounds = go.AddComponent<SoundEffectsBender>();
		sounds.audioClipDefault = new AudioClip(name + "Default", 0.5f);
		sounds.audioClipAlternative = new AudioClip(name + "Alternative", 0.5f);
		sounds.audioClipSeverConnection = new AudioClip(name + "Sever", 0.5f);
		// Only a SwingBender gets a SpringJoint2D.
		if (typeof(T) == typeof(SwingBender)) go.AddComponent<SpringJoint2D>();
		// Every bender except a DirectionalBender gets hidden ray and glow children and a Range
		// child whose trigger collider carries the ProximityDetector; a DirectionalBender takes
		// the trigger collider on itself.
		if (typeof(T) != typeof(DirectionalBender))
		{
			Drawn(Hidden(Make(StaticValues.ray, go.transform)), "ray").AddComponent<BenderRay>();
			Drawn(Hidden(Make(StaticValues.activationGlow, go.transform)), "glow").AddComponent<ActivationGlow>();
			GameObject range = Make("Range", go.transform);
			range.AddComponent<Collider2D>().isTrigger = true;
			range.AddComponent<ProximityDetector>();
		}
		else go.AddComponent<Collider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}

	static void Level()
	{
		AudioManager();
		// The start point is at the origin, the upper limit at y = 10 and the bottom limit at y =
		// -100, below every other object in the level.
		Make(StaticValues.startingPoint, null, 0, 0, StaticValues.startingPoint);
		Make(StaticValues.upperLimit, null, 0, 10, StaticValues.upperLimit);
		Make(StaticValues.bottomLimit, null, 0, -100, StaticValues.bottomLimit);
		GameObject camera = Make("Camera", null, 0, 0, StaticValues.mainCamera);
		// The camera sits at z = -10, behind the scene.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMovement>();
		// Both walls carry the wall tag, which Host.Hit uses to name the wall in a contact.
		Make("WallLeft", null, -20, -30, StaticValues.wall).AddComponent<Collider2D>();
		Make("WallRight", null, 20, -60, StaticValues.wall).AddComponent<Collider2D>();
		GameObject splash = Drawn(Make(StaticValues.splash), "splash");
		splash.AddComponent<Animator>();
		splash.AddComponent<HitSplash>();

		GameObject bar = Make(StaticValues.statsBar, tag: StaticValues.statsBar);
		StatsBar statsBar = bar.AddComponent<StatsBar>();
		statsBar.starFull = starFull;
		statsBar.starEmpty = starEmpty;
		statsBar.levelDisplay = Label("Level", bar.transform, "").GetComponent<UILabel>();
		statsBar.deathDisplay = Label("Deaths", bar.transform, "").GetComponent<UILabel>();
		statsBar.statsStarGrid = StarRow("Stars", bar.transform);
		Make(StaticValues.gemManager, tag: StaticValues.gemManager).AddComponent<LP_Gems>();

		GameObject levelManager = Make(StaticValues.levelManager, tag: StaticValues.levelManager);
		GameObject options = Make(StaticValues.optionsMenu, tag: StaticValues.optionsMenu);
		Button("Back", options.transform).AddComponent<BackButton>();
		Button("Retry", options.transform).AddComponent<RetryButton>();
		Button("MainMenu", options.transform).AddComponent<MainMenuButton>();
		GameObject theme = Button("Theme", options.transform);
		Toggle<MusicVolume>(options.transform, "Music");
		Toggle<SoundEffectsVolume>(options.transform, "Sound");
		EnableEveryplay everyplay = Toggle<EnableEveryplay>(options.transform, "Record");

		GameObject end = Make(StaticValues.endLevelMenu, tag: StaticValues.endLevelMenu);
		EndLevelMenu endMenu = end.AddComponent<EndLevelMenu>();
		endMenu.starFull = starFull;
		endMenu.starEmpty = starEmpty;
		endMenu.starGrid = StarRow("Stars", end.transform);
		GameObject next = Button(StaticValues.nextLevelButton, end.transform);
		// The next-level button starts with its collider disabled, so the host's click rejects it
		// and Screen leaves it out of the clickable list until it is enabled again.
		next.collider.enabled = false;
		NextLevelButton nextLevel = next.AddComponent<NextLevelButton>();
		Button("Retry", end.transform).AddComponent<RetryButton>();
		Button("MainMenu", end.transform).AddComponent<MainMenuButton>();
		OnClick(Button(StaticValues.everyPlayButtonEndLevelPanel, end.transform), everyplay, "EveryplayShare");

		GameObject avoid = Make(StaticValues.avoidDeathMenu, tag: StaticValues.avoidDeathMenu);
		Button(StaticValues.reviveButton, avoid.transform).AddComponent<BuyButton>();
		GameObject avoidNo = Button("No", avoid.transform);
		GameObject interfaceAd = Make(StaticValues.interfaceAd, tag: StaticValues.interfaceAd);
		GameObject interfaceAdNo = Button("No", interfaceAd.transform);
		// The Yes button is wired to the LP_AdsManager found by tag while the level is being
		// built; this builder does not create that object, so it must already be present and
		// active.
		OnClick(Button("Yes", interfaceAd.transform), GameObject.FindGameObjectWithTag(StaticValues.adsManager).GetComponent<LP_AdsManager>(), "WatchIncentive");
		GameObject interfaceAdDoneYes = Button("Yes", Make(StaticValues.interfaceAdDone, tag: StaticValues.interfaceAdDone).transform);

		GameObject tutorialPanel = Make(StaticValues.tutorialPanel, tag: StaticValues.tutorialPanel);
		TutorialPanel tutorials = tutorialPanel.AddComponent<TutorialPanel>();
		GameObject continueButton = Button(StaticValues.continueButton, tutorialPanel.transform);
		// Continue gets nothing to activate or deactivate, deactivateParent cleared and a time
		// scale of 0, and its click also runs NextPage.
		tutorials.continueButton = Navigation(continueButton, null, null, false, 0);
		OnClick(continueButton, tutorials, "NextPage");
		// Tutorials exist only for levels 1, 2, 4 and 6, each a hidden child named by its level
		// number that holds a skip button and three hidden pages.
		foreach (int level in new[] { 1, 2, 4, 6 })
		{
			GameObject tutorial = Hidden(Make(level.ToString(), tutorialPanel.transform));
			tutorials.tutorials.Add(tutorial);
			// Skip deactivates the whole tutorial panel and sets the time scale back to 1.
			Navigation(Button(StaticValues.skipButton, tutorial.transform), null, tutorialPanel, true, 1);
			for (int page = 1; page <= 3; page++)
				Hidden(Label("Page" + page, tutorial.transform, "Tutorial " + level + " page " + page));
		}

		GameObject graphics = Make(StaticValues.levelGraphics, tag: StaticValues.levelGraphics);
		BackgroundGenerator background = graphics.AddComponent<BackgroundGenerator>();
		background.backgroundTree = Prefab("Tree", "tree");
		background.backgroundTreeFaded = Prefab("TreeFaded", "treeFaded");
		background.backgroundTreeFaded.AddComponent<ThemeSpriteChanger>().theme2Sprite = new Sprite("treeFaded2");
		background.columns.Add(Prefab("Column", "column"));
		GameObject cloud = Prefab("Cloud", "cloud");
		cloud.AddComponent<MovingClouds>();
		background.clouds.Add(cloud);
		// All four background templates leave the scene, so only the copies made from them appear
		// in it.
		foreach (GameObject prefab in new[] { background.backgroundTree, background.backgroundTreeFaded, background.columns[0], cloud })
			Engine.MakePrefab(prefab);

		GameObject ball = Make(StaticValues.ball, tag: StaticValues.ball);
		// The ball starts kinematic, so the engine's gravity step leaves it in place until
		// something clears the flag.
		ball.AddComponent<Rigidbody2D>().isKinematic = true;
		ball.AddComponent<Collider2D>();
		ball.AddComponent<Animator>();
		BallLife ballLife = ball.AddComponent<BallLife>();
		ball.AddComponent<ConnectionReceiver>();
		ball.AddComponent<BenderControls>();
		var ballSounds = ball.AddComponent<SoundEffectsBall>();
		ballSounds.audioClipDefault = new AudioClip("ballHit", 0.5f);
		ballSounds.audioClipAlternative = new AudioClip("ballDeath", 0.5f);
		ballSounds.audioClipSeverConnection = new AudioClip("ballSever", 0.5f);
		BallCustomSettings settings = ball.AddComponent<BallCustomSettings>();
		settings.clampedVelocity = true;
		// Velocity clamping is on, with a cap of 20.
		settings.maxVelocityMagnitude = 20;

		Bender<MomentumBender>("MomentumBender", 5, -20);
		Bender<Push_PullBender>("Push_PullBender", 10, -40);
		Bender<SwingBender>("SwingBender", -10, -50).coolDown = 1;
		GameObject directionalParent = Make("DirectionalParent", null, 5, -10);
		DirectionalBender directional = Bender<DirectionalBender>("DirectionalBender", 0, 0, directionalParent.transform);
		// The parent is rotated after the child is made, so the DirectionalBender at its centre
		// ends up at a world angle of 90 degrees.
		directionalParent.transform.eulerAngles = new Vector3(0, 0, 90);
		directional.force = 500;
		// The bubble is a child of the DirectionalBender, so it moves and turns with it.
		AntiGravBubble bubble = Drawn(Make("AntiGravBubble", directional.transform), "bubble").AddComponent<AntiGravBubble>();
		bubble.XscaleTarget = 1.5f;
		bubble.stepPulse = 1;

		// The plank is given a start of (-5, -70) and an ending position of (5, -70), with an
		// orientation to the right and a speed of 4.
		TranslatingPlanks plank = Drawn(Make("Plank", null, -5, -70), "plank").AddComponent<TranslatingPlanks>();
		plank.endingPos = new Vector2(5, -70);
		plank.orientation = Vector2.right;
		plank.direction = 1;
		plank.speed = 4;
		GameObject objective = Drawn(Make("Objective", null, 0, -90), "objective");
		// The objective is a trigger at y = -90, between the lowest bender and the bottom limit.
		objective.AddComponent<Collider2D>().isTrigger = true;
		objective.AddComponent<EndObjective>();

		MenuActivation menuActivation = levelManager.AddComponent<MenuActivation>();
		ThemeManager themeManager = levelManager.AddComponent<ThemeManager>();
		levelManager.AddComponent<TutorialManager>();
		OnClick(theme, themeManager, "ChangeTheme");
		// The No buttons and the done popup's Yes each run several handlers in the order added: a
		// menu change first, then the next level or the death sequence.
		OnClick(avoidNo, menuActivation, "AvoidDeath");
		OnClick(avoidNo, ballLife, "DeathSequence");
		OnClick(interfaceAdNo, menuActivation, "ToggleIncentiveMenu");
		OnClick(interfaceAdNo, nextLevel, "NextLevel");
		OnClick(interfaceAdNo, ballLife, "DeathSequence");
		OnClick(interfaceAdDoneYes, menuActivation, "DeactivateIncentiveDone");
		OnClick(interfaceAdDoneYes, nextLevel, "NextLevel");
		OnClick(interfaceAdDoneYes, ballLife, "DeathSequence");
		Label("LoadingScreen", null, "Loading").AddComponent<LoadingScreen>();
	}
}
