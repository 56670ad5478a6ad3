/*
 * Leaves a finished level. After a real-time delay, every third scene index shows an incentive ad;
 * other scenes show a regular ad and move on at once. NextLevel saves progress through
 * EndLevelSequence and loads the next scene, wrapping to scene 0 after the last one.
 */
using UnityEngine;
using System.Collections;

public class NextLevelButton : MonoBehaviour 
{
    bool buttonPressed;

    LP_AdsManager adsManager;

    public float delay = 0.2f;

    void Awake()
    {
        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<LP_AdsManager>();
    }

    // Delay needed
    void OnClick()
    {
        if (!buttonPressed)
        {
            buttonPressed = true;
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return WaitForRealSeconds(delay);

        // Pop the incentive first, every 3.
        if (Application.loadedLevel % 3 == 0)
        {
            // Scene 6 gives 6 % 3 == 0 and takes this path, while scene 7 shows a regular ad.
            // adFailed is read right after ShowIncentive returns. When it is false, the parent
            // panel is hidden and NextLevel is left to the incentive buttons.
            adsManager.ShowIncentive();

            if (adsManager.adFailed) 
            {
                adsManager.adFailed = false; // Prepare for next call
                NextLevel();
            }

            else transform.parent.gameObject.SetActive(false); 
        }

        else 
        {
            adsManager.ShowAd();
            NextLevel();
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

    public void NextLevel()
    {
        GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().EndLevelSequence();

        // With levelCount 10, scene 9 is the last one and loads scene 0, while scene 4 loads scene
        // 5.
        if (Application.loadedLevel == Application.levelCount - 1)
            Application.LoadLevel(0);

        else Application.LoadLevel(Application.loadedLevel + 1);
    }
}
