/*
 * Steps through a tutorial built from child pages, driving one shared continue button. SetTutorial
 * activates the entry whose name is the level number and points the button at its first
 * transition. NextPage waits the button's own delay plus 0.1 seconds of real time, then advances
 * activeTutorialPage and retargets the button. At the last child, the button is set to close this
 * panel and restore time scale 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialPanel : MonoBehaviour 
{
    public InterfaceNavigationButton continueButton;
    public InterfaceNavigationButton skipButton;
    public int activeTutorialPage;
    public Transform ActiveTutorial;

    public List<GameObject> tutorials = new List<GameObject>();

    public void SetTutorial(int level)
    {
        for (int i = 0; i < tutorials.Count; i++)
        {
            // Every entry's name must parse as an integer, or int.Parse throws. When no name
            // matches, no tutorial is activated.
            if (level == int.Parse(tutorials[i].name))
            {
                tutorials[i].SetActive(true);
                activeTutorialPage = 0;
                ActiveTutorial = tutorials[i].transform;
                AssignContinueButton(tutorials[i].transform);
                break;
            }
        }
    }

    // Child(0) is skip button. Child(1) is first tutorial page (looping from there)
    void AssignContinueButton(Transform obj)
    {
        // A tutorial with a single child gets a continue button with its click events cleared; the
        // button only closes this panel and sets timeScale back to 1.
        if (obj.childCount > 1) 
        {
            continueButton.objectToDeactivate = obj.GetChild(0).gameObject;
            continueButton.objectToActivate = obj.GetChild(1).gameObject;
        }

        else 
        {
            // Get clear the onclick events
            continueButton.gameObject.GetComponent<UIButton>().onClick.Clear();
            continueButton.objectToDeactivate = this.gameObject;
            continueButton.timeScale = 1;
        }
    }

    // Called by Child(0) or the actual tutorial when all pages are seen.
    // Assigns a delay equivalent to the transition.
    public void NextPage()
    {
        StartCoroutine(Delay(continueButton.delay + 0.1f));
    }

    IEnumerator Delay(float time)
    {
        yield return WaitForRealSeconds(time);
        activeTutorialPage++;

        // With 4 children, page 1 wires child 1 to child 2 and page 2 wires child 2 to child 3.
        // Page 3 equals childCount - 1, so the next press closes the panel; later calls change
        // nothing.
        if (activeTutorialPage < ActiveTutorial.childCount - 1) 
        {
            continueButton.objectToDeactivate = ActiveTutorial.GetChild(activeTutorialPage).gameObject;
            continueButton.objectToActivate = ActiveTutorial.GetChild(activeTutorialPage + 1).gameObject;
        }

        else if (activeTutorialPage == ActiveTutorial.childCount - 1)
        {
            continueButton.objectToDeactivate = this.gameObject;
            continueButton.objectToActivate = null;
            continueButton.timeScale = 1;
        }
    }

    Coroutine WaitForRealSeconds(float duration)
    {
        return StartCoroutine(Wait(duration));
    }

    IEnumerator Wait(float _duration)
    {
        float startTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - startTime < _duration)
        {
            yield return null;
        }
    }
}
