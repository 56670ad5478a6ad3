/*
 * Shows the level select panels, enables only the buttons of unlocked levels, and fills a shared
 * grid of star and death slots. ActivateLevelButtons reads each level's fields from the
 * LevelStatisticsManager. It gathers the stars and deaths of unlocked levels, in panel order, into
 * levelStars and levelDeaths, then picks the active panel. NextPanel and PreviousPanel move
 * activePanel by one, and SortStarGrid redraws the slots for that panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPanels : MonoBehaviour 
{
    /// <summary>
    /// Index into panels of the panel now shown; SortStarGrid uses it to choose which block of
    /// levelStars to display.
    /// </summary>
    int activePanel;

    public Sprite starEmpty;
    public Sprite starFull;
    public List<GameObject> panels = new List<GameObject>();
    public List<int> levelStars = new List<int>();
    public List<Transform> starGrid = new List<Transform>();
    public List<int> levelDeaths = new List<int>();
    public List<UILabel> deathGrid = new List<UILabel>();

    public void ActivateLevelButtons()
    {
        LevelStatisticsManager levelStatisticsManager = 
            GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>();

        // The lists are cleared first so that a repeated call, such as on each return to scene 0,
        // does not append the stats twice.
        activePanel = 0;
        levelStars.Clear();
        levelDeaths.Clear();

        // Set the interactivity of the buttons
        for (int i = 0; i < panels.Count; i++)
        {
            int levelsActivated = 0;
            foreach (Transform child in panels[i].transform)
            {  
                // The level number is parsed from the child's name after its first six characters,
                // so a name with six leading characters then 12 reads record 12. Only unlocked
                // levels add entries to levelStars and levelDeaths.
                if (levelStatisticsManager.ReadStatisticField(StaticValues.fieldPositionLevelUnlocked, int.Parse(child.name.Substring(6))) == 1) // The level is accessible
                {
                    child.gameObject.collider.enabled = true;
                    levelsActivated++;

                    // Sorts the stars
                    levelStars.Add(levelStatisticsManager.ReadStatisticField(StaticValues.fieldPositionStars, int.Parse(child.name.Substring(6))));

                    // Sorts the deaths
                    levelDeaths.Add(levelStatisticsManager.ReadStatisticField(StaticValues.fieldPositionDeaths, int.Parse(child.name.Substring(6))));
                }

                else child.gameObject.collider.enabled = false;
            }

            // Set the active panel to the first one containing officially accessible levels
            if (levelsActivated > 0) 
            {
                // Each panel that holds an unlocked level hides the panel before it and becomes
                // active, so after the loop activePanel is the last such panel.
                if (i != 0) panels[i - 1].SetActive(false);
                activePanel = i;
                panels[i].SetActive(true);
            }

            // Deactivates all panels that are 'locked'
            else panels[i].SetActive(false);
        }

        SortStarGrid();
    }

    // Called on Back Button
    public void Deactivate()
    {
        this.gameObject.SetActive(false);
    }

    public void NextPanel()
    {
        if (activePanel == (panels.Count - 1)) return; //out of bound condition

        panels[activePanel].SetActive(false);
        panels[activePanel + 1].SetActive(true);
        activePanel++;
        SortStarGrid();
    }

    public void PreviousPanel()
    {
        if (activePanel == 0) return; // out of bound condition

        panels[activePanel].SetActive(false);
        panels[activePanel - 1].SetActive(true);
        activePanel--;
        SortStarGrid();
    }

    void SortStarGrid()
    {
        int gridLength = starGrid.Count;

        for (int i = 0; i < gridLength; i++)
        {
            // Slot i maps to entry gridLength * activePanel + i of the unlocked-level lists. With
            // 9 slots on panel 1, slot 0 reads entry 9, and slots past the end of the list are
            // hidden.
            if (gridLength * activePanel + i < levelStars.Count)
            {
                for (int j = 0; j < StaticValues.maxStars; j++)
                {
                    // The first levelStars children of the slot show starFull and the rest show
                    // starEmpty; with 2 stars, children 0 and 1 are full.
                    if (j < levelStars[gridLength * activePanel + i])
                        starGrid[i].GetChild(j).GetComponent<UI2DSprite>().sprite2D = starFull;

                    else starGrid[i].GetChild(j).GetComponent<UI2DSprite>().sprite2D = starEmpty;
                }

                starGrid[i].gameObject.SetActive(true);

                // deathGrid is indexed alongside starGrid, so it needs at least as many entries as
                // starGrid.
                deathGrid[i].text = "Deaths : " + levelDeaths[gridLength * activePanel + i].ToString();
                deathGrid[i].gameObject.SetActive(true);
            }

            else 
            {
                starGrid[i].gameObject.SetActive(false);
                deathGrid[i].gameObject.SetActive(false);
            }
        }
    }
}
