/*
 * Gathers the game's shared constants in one class: string names and keys, limits such as life,
 * star count and horizontal boundaries, sprite sizes and an animation duration. It also has one
 * static helper that turns two 2D points into an angle in degrees. None of these members hold
 * state, so they can be read without any instance of the class.
 */
using UnityEngine;

public class StaticValues : MonoBehaviour {

	public const string ball = "Ball";public const string wall = "Wall";public const string startingPoint = "StartingPoint";
	public const string mainCamera = "MainCamera";public const string easyTouch = "EasyTouch";public const string lifeGrid = "LifeGrid";
	public const string levelManager = "LevelManager";
	public const string optionsMenu = "OptionsMenu";public const string endLevelMenu = "EndLevelMenu";public const string interfaceBackground = "InterfaceBackground";
	public const string levelStatisticsManager = "LevelStatisticsManager";public const string fpsDisplay = "FpsDisplay";public const string upperLimit = "UpperLimit";
	public const string bottomLimit = "BottomLimit";public const string levelGraphics = "LevelGraphics";public const string audioManager = "AudioManager";
	public const string statsBar = "StatsBar";public const string mainMenuPanel = "MainMenuPanel";
	public const string avoidDeathMenu = "AvoidDeathMenu";
	public const string gemLabel = "GemLabel";public const string gemManager = "GemManager";
	public const string interfaceAd = "InterfaceAd";public const string interfaceAdDone="InterfaceAdDone";public const string adsManager = "AdsManager";
	public const string achievementGrid = "AchievementGrid";public const string achievementPanel = "AchievementPanel";public const string creditsButton ="CreditsButton";
	public const string musicButton = "MusicButton";public const string soundButton = "SoundButton";public const string levelMusic = "LevelMusic";
	public const string tutorialPanel = "TutorialPanel";public const string ray = "Ray";public const string splash = "HitSplash";
	public const string levelsPanel = "LevelsPanel";public const string nextLevelButton = "NextLevel";public const string outLine = "Outline";
	public const string activationGlow = "ActivationGlow";
	public const string continueButton = "Continue";public const string skipButton = "Skip";
	public const string everyPlayButtonEndLevelPanel = "EveryplayButton";public const string reviveButton = "Revive_Button";
	
	public const int maxLife = 4;
	/// <summary>
	/// The two boundaries are symmetric around zero, so the span between them is 49 units.
	/// </summary>
	public const float leftBoundary = -24.5f; public const float rightBoundary = 24.5f;
	public const int maxStars = 3;
	
	public const int fieldPositionLevelUnlocked = 2; public const int fieldPositionStars = 3; public const int fieldPositionDeaths = 4;
	
	public const float treeSpriteXsize = 20f; public const float treeSpriteYsize = 70f;
	
	public const float treeFadedSpriteXsize = 25f; public const float treeFadedSpriteYsize = 80f;
	
	public const float columnSpriteXsize = 10f; public const float columnSpriteYsize = 30f;
	
	public const float columnFitDistance = 26.2f;
	
	public const float hitSplashAnimationDuration = 0.4f;
	
	public const string achievement = "Achievement_";
	public const string ballHP = "HP";
	public const string dyingTrigger = "Dying";
	public const string splashHit = "Hit";
	public const string splashReset = "Reset";
	public const string benderAttached = "Attached";
	public const string benderNotAttached = "notAttached";
	public const string volumeSoundEffects = "VolumeSoundEffects";
	public const string volumeMusic = "VolumeMusic";
	public const string deathAdsCounter = "deathAdsCounter";
	/// <summary>
	/// Header text with four fields separated by double bars.
	/// </summary>
	public const string line0 = "Level || lock status || Number of stars || Number of Deaths";
	public const string level = "level_";
	public const string tutorialSeen = "tutorialSeen";
	/// <summary>
	/// Gives the direction from origin to point as an angle in degrees, measured counterclockwise
	/// from the positive x axis. It works from the offset between the two points, so only their
	/// relative position matters. For example, point (3,5) and origin (2,4) give the offset (1,1),
	/// which yields 45.
	/// </summary>
	public static float Point_Origin_XaxisAngle(Vector2 point,Vector2 origin){
		float x = point.x-origin.x;float y = point.y-origin.y;
		// Atan2 takes y before x and covers all four quadrants, returning a signed angle.
		// Multiplying by Rad2Deg changes it from radians to degrees in the range -180 to 180.
		float returnvalue = Mathf.Atan2(y,x)*Mathf.Rad2Deg;
		// Adding 360 to negative angles keeps the result non-negative. For example, point (0,-1)
		// with origin (0,0) gives -90 from Atan2, which becomes 270 here.
		if(returnvalue<0f){returnvalue+=360f;}
		return returnvalue;
	}
}
