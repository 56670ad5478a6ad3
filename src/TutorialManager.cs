/*
 * Decides, when a level loads, whether to pause time and open the tutorial for the current scene.
 * Tutorials run for scenes below 7 except 3 and 5, and only while the stored tutorialSeen is below
 * 6. The stored value is the last scene shown, so finishing scene 6 stores 6 and ends all later
 * tutorials.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
    TutorialPanel tutorialPanel;

    void Awake()
    {
        if (!PlayerPrefs.HasKey("tutorialSeen"))
        {
            PlayerPrefs.SetInt("tutorialSeen", 0);
        }

        tutorialPanel = GameObject.FindGameObjectWithTag("TutorialPanel").GetComponent<TutorialPanel>();

        // Activates tutorial at the right level
        if (PlayerPrefs.GetInt("tutorialSeen") < 6)
        {
            int sceneNumber = Application.loadedLevel;

            if (sceneNumber < 7 && sceneNumber != 3 && sceneNumber != 5)
            {
                Time.timeScale = 0;
                PlayerPrefs.SetInt("tutorialSeen", sceneNumber); // record tutorial displayed.

                tutorialPanel.SetTutorial(sceneNumber);
            }

            else tutorialPanel.gameObject.SetActive(false);
        }

        else tutorialPanel.gameObject.SetActive(false);
    }
}
