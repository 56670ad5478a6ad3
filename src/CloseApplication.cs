/*
 * Quits the application when Escape is pressed while the object tagged MainMenuPanel exists and is
 * active in the hierarchy. Awake and each load of scene 0 look the panel up again and start a
 * polling coroutine that checks once per frame. Loading any other scene stops all coroutines on
 * this component.
 */
using System.Collections;
using UnityEngine;

public class CloseApplication : MonoBehaviour
{
    GameObject mainMenuPanel;

    void Awake()
    {
        mainMenuPanel = GameObject.FindGameObjectWithTag("MainMenuPanel");
        StartCoroutine(UUpdate());
    }

    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
            mainMenuPanel = GameObject.FindGameObjectWithTag("MainMenuPanel");
            StartCoroutine(UUpdate());
        }

        else StopAllCoroutines();
    }

    IEnumerator UUpdate()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && mainMenuPanel && mainMenuPanel.activeInHierarchy) 
                Application.Quit();

            yield return null;
        }
    }
}
