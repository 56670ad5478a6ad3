/*
 * Drives the in-level stats bar: the level label, the death count, and a row of star sprites that
 * are blanked one at a time.
 */
using UnityEngine;

public class StatsBar : MonoBehaviour 
{
    public Sprite starFull;
    public Sprite starEmpty;
    public UILabel deathDisplay;
    public Transform statsStarGrid;
    public UILabel levelDisplay;

    void Awake()
    {
        levelDisplay.text = "Level " + Application.loadedLevel;
    }

    public void SetDeaths(int deaths)
    {
        deathDisplay.text = deaths.ToString();
    }

    public void SetStars(int stars)
    {
        // Blanks only the child at index stars, so going from 3 to 2 and then to 1 blanks children
        // 2 and 1. An index at or past childCount is ignored, and ResetStars fills every child
        // again.
        if (stars < statsStarGrid.childCount) 
            statsStarGrid.GetChild(stars).GetComponent<UI2DSprite>().sprite2D = starEmpty;
    }

    public void ResetStars()
    {
        for (int i = 0; i < statsStarGrid.childCount; i++)
        {
            statsStarGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starFull;
        }
    }
}
