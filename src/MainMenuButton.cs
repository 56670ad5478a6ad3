/*
 * Returns from a level to scene 0. The first click saves the level through EndLevelSequence, then
 * waits delay seconds of real time, so the wait still ends while Time.timeScale is 0. It then
 * resets the time scale to 1 and loads scene 0. buttonPressed is never cleared, so further clicks
 * on this instance are ignored.
 */
using UnityEngine;
using System.Collections;

public class MainMenuButton : MonoBehaviour 
{
    bool buttonPressed;

    public float delay = 0.2f;
        
    void OnClick()
    {
        if (!buttonPressed)
        {
            buttonPressed = true;
            GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().EndLevelSequence();
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return WaitForRealSeconds(delay);
        Time.timeScale = 1;
        Application.LoadLevel(0);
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
