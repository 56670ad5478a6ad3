using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the statistics of each levels.
/// Is responsible for their retrieval and to apply the modifications.
/// </summary>
public class LevelStatisticsManager : MonoBehaviour 
{
    BallLife ballLife;
    LevelPanels levelPanels;

    public AchievementsManager achievementsManager;
    public List<string> levels = new List<string>();

    /// <summary>
    /// Field numbers of a level record, as ReadStatisticField counts them.
    /// </summary>
    public static class StatisticsMap
    {
        public const int Stars = StaticValues.fieldPositionStars;
        public const int Deaths = StaticValues.fieldPositionDeaths;
    }

    void Awake() 
    {   
        // Persists across scenes, so the level list is built once and scene changes are handled in
        // OnLevelWasLoaded.
        DontDestroyOnLoad(this.gameObject);

        levelPanels = GameObject.Find("LevelsPanel").GetComponent<LevelPanels>();
        // Must run before ActivateLevelButtons, which reads the lock state from the levels list.
        VerifyExistence();
        levelPanels.ActivateLevelButtons();
        levelPanels.Deactivate();
    }

    /// <summary>
    /// Scene 0 is the menu with the level picker; any other scene is a level that must contain an
    /// object named "Ball".
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level != 0) 
            ballLife = GameObject.Find("Ball").GetComponent<BallLife>();

        else if (level == 0)
        {
            // Sets the level panels interface.
            levelPanels = GameObject.Find("LevelsPanel").GetComponent<LevelPanels>();
            levelPanels.ActivateLevelButtons();
            levelPanels.Deactivate();
        }
    }

    /// <summary>
    /// Reads the statistics of the chosen level.
    /// 1 - Level Number
    /// 2 - Lock Status
    /// 3 - Number of Stars
    /// 4 - Number of Deaths
    /// </summary>
    /// <param name="fieldToRead">The field to read.</param>
    /// <param name="level">The scene's number you want to read from.</param>
    public int ReadStatisticField(int fieldToRead, int level)
    {
        int fieldCurrent = 1;
        int index = -1;
        string readingResult = null; // the requested field return

        // While we havent read the field requested, we increment all indexes over.
        while (true)
        {
            if (fieldCurrent == fieldToRead)
            {
                readingResult = levels[level].Substring(index + 1, levels[level].IndexOf(" ", index + 1) - (index + 1));
                break;
            }

            // Moves index to the space that ends the current field; the next field starts at index
            // + 1.
            index = levels[level].IndexOf(" ", index + 1);
            fieldCurrent++;
        }

        return int.Parse(readingResult);
    }

    /// <summary>
    /// Modifies statistics of the chosen level.
    /// 1 - Level Number
    /// 2 - Lock Status
    /// 3 - Number of Stars
    /// 4 - Number of Deaths
    /// </summary>
    /// <param name="fieldToModify">The field to modify.</param>
    /// <param name="level">The scene's number you want to modify statistics from.</param>
    /// <param name="setValue">The value to set.</param>
    void ModifyStatisticsField(int fieldToModify, int level, int setValue)
    {
        int fieldCurrent = 1;
        int index = -1;
        string modifiedString = null;

        // While we havent read the field requested, we increment all indexes over.
        while (true)
        {
            if (fieldCurrent == fieldToModify)
            {
                modifiedString = levels[level].Substring(index + 1, levels[level].IndexOf(" ", index + 1) - (index + 1));
                break;
            }

            index = levels[level].IndexOf(" ", index + 1);
            fieldCurrent++;
        }

        // Replaces the field in place, so "4 1 2 7 " with stars set to 3 becomes "4 1 3 7 ",
        // whatever the value's digit count.
        levels[level] = levels[level].Remove(index + 1, modifiedString.Length);
        levels[level] = levels[level].Insert(index + 1, setValue.ToString());
    }

    /// <summary>
    /// Handles the recording of current level statistics in playerprefs. (via setstring)
    /// </summary>
    public void EndLevelSequence()
    {
        ModifyStatisticsField(StaticValues.fieldPositionStars, Application.loadedLevel, ballLife.numberOfStarsPrevious);
        ModifyStatisticsField(StaticValues.fieldPositionDeaths, Application.loadedLevel, ballLife.numberOfDeaths);

        // Earning at least one star unlocks the next level; the bound check skips unlocking past
        // the last scene.
        if (ballLife.numberOfStarsPrevious > 0 && Application.loadedLevel < Application.levelCount - 1)
        {
            ModifyStatisticsField(StaticValues.fieldPositionLevelUnlocked, Application.loadedLevel, 1);
            ModifyStatisticsField(StaticValues.fieldPositionLevelUnlocked, Application.loadedLevel + 1, 1);

            // The unlocked next level is written too, because the line below saves only the
            // current level.
            PlayerPrefs.SetString("level_" + (Application.loadedLevel + 1), levels[Application.loadedLevel + 1]);
        }

        // Record Current Level data
        PlayerPrefs.SetString("level_" + Application.loadedLevel, levels[Application.loadedLevel]);

        // Save Record to Disk
        PlayerPrefs.Save();

        achievementsManager.AchievementCheck();
		Everyplay.StopRecording ();
    }

    /// <summary>
    /// Determines the existence of the save file.
    /// </summary>
    void VerifyExistence()
    {
        // If there are save files
        if (PlayerPrefs.HasKey("level_1"))
        {
            RetrieveStats();

            // Creates the missing level stats
            if (levels.Count < Application.levelCount) AppendLevelStats();
        }

        else CreateLevelStats();
    }

    void RetrieveStats()
    {
        int levelLength = Application.levelCount;
        // Index 0 is a header placeholder so that list indexes match scene numbers; it is never
        // parsed.
        levels.Add("Level || lock status || Number of stars || Number of Deaths");

        for (int i = 1; i < levelLength; i++)
        {
            // Stops at the first missing key, so later saved levels are not loaded and
            // AppendLevelStats recreates them.
            if (PlayerPrefs.HasKey("level_" + i))
                levels.Add(PlayerPrefs.GetString("level_" + i));

            // Breaks if level doesn't exist.
            else break;
        }
    }

    /// <summary>
    /// Creates the level statistics saving file.
    /// </summary>
    public void CreateLevelStats()
    {
        int levelLength = Application.levelCount;

        levels.Clear();
        levels.Add("Level || lock status || Number of stars || Number of Deaths");

        // Itinerates over all levels.
        for (int i = 1; i < levelLength; i++)
        {
            //Disabled all other levels. Only  Level1 is initially active.
            if (i > 1)
                levels.Add(i + " 0 0 0 ");

            else if (i == 1)
                levels.Add(i + " " + i + " 0 0 ");
            
            // Record
            PlayerPrefs.SetString("level_" + i, levels[i]);
        }

        // Save Record to Disk
        PlayerPrefs.Save();
        // Refreshes the picker right away, since a reset can happen while the menu scene is shown.
        levelPanels.ActivateLevelButtons();
        achievementsManager.ResetAchievements();
    }
    
    /// <summary>
    /// Append level stats corresponding to new levels that werent implemented.
    /// </summary>
    void AppendLevelStats()
    {
        // New entries start at the first unsaved scene; only that first one can inherit an unlock
        // from the last saved level.
        int savedLevelLength = levels.Count;
        
        for (int i = savedLevelLength; i < Application.levelCount; i++)
        {
            //Disabled all other levels. Only  Level1 is initially active.
            if (i > savedLevelLength)
                levels.Add(i + " 0 0 0 ");

            else if (ReadStatisticField(StaticValues.fieldPositionLevelUnlocked, levels.Count - 1) == 1)
                levels.Add(i + " 1 0 0 ");

            else levels.Add(i + " 0 0 0 ");
            
            // Record
            PlayerPrefs.SetString("level_" + i, levels[i]);
        }

        // Save Record to Disk
        PlayerPrefs.Save();
    }
} 
