/*
 * Restarts play from a menu. After a real-time delay, it resets the ball if lives remain and
 * otherwise runs the death sequence. It then clears the menu state and hides its parent panel.
 * buttonPressed is cleared before the panel is hidden, so the button works again the next time it
 * is shown.
 */
using UnityEngine;
using System.Collections;

public class RetryButton : MonoBehaviour 
{
    bool buttonPressed;

    BallLife ballLife;
    MenuActivation menuActivation;
    EndLevelMenu endLevelMenu;

    public float delay = 0.2f;

    void Awake()
    {
        ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
        menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
        endLevelMenu = transform.parent.GetComponent<EndLevelMenu>();
    }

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
        // ToggleOptionsMenu acts only while aMenuisActive is false. From the end menu it does
        // nothing; from the options menu it hides that menu. Either way, timeScale is then forced
        // to 1, and DeactivateEndMenu later clears aMenuisActive.
        menuActivation.ToggleOptionsMenu();
        Time.timeScale = 1;

        if (ballLife.currentLife > 0) ballLife.ResetBall();
        else ballLife.DeathSequence();

        menuActivation.DeactivateEndMenu();
        buttonPressed = false;

        // endLevelMenu is null when the parent has no EndLevelMenu, and then the stars are left
        // alone.
        if (endLevelMenu) endLevelMenu.ResetStars();
        transform.parent.gameObject.SetActive(false);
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
