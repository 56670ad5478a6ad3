/*
 * Toggle label for music volume whose colors show the state: black for off, white for on. Awake
 * sets the colors from the saved VolumeMusic value. Each click, after a real-time delay, inverts
 * the label and button colors and asks the AudioManager to change the music volume. buttonPressed
 * blocks further clicks until that step has run.
 */
using UnityEngine;
using System.Collections;

public class MusicVolume : MonoBehaviour 
{
    bool buttonPressed;
    UILabel label;
    UIButtonColor buttonColor;

    public float delay = 0.2f;

    void Awake()
    {
        label = GetComponent<UILabel>();
        buttonColor = GetComponent<UIButtonColor>();

        // A missing key counts as on, as AudioManager then writes the default volume.
        if (PlayerPrefs.HasKey("VolumeMusic") && PlayerPrefs.GetFloat("VolumeMusic") == 0) // If volume is turned off
        {
            label.color = Color.black;
            buttonColor.defaultColor = Color.black;
            buttonColor.pressed = Color.black;
            buttonColor.hover = Color.black;
        }

        else
        {
            label.color = Color.white;
            buttonColor.defaultColor = Color.white;
            buttonColor.pressed = Color.white;
            buttonColor.hover = Color.white;
        }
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
        
        // Changes the color to the opposite
        float colorValue = Mathf.Abs(label.color.b - 1);
        label.color = new Color(colorValue, colorValue, colorValue);
        buttonColor.defaultColor = new Color(colorValue, colorValue, colorValue);
        buttonColor.pressed = new Color(colorValue, colorValue, colorValue);
        buttonColor.hover = new Color(colorValue, colorValue, colorValue);
        // The AudioManager is looked up by tag on each click, so one tagged AudioManager must
        // exist in the scene when the delay ends.
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().ChangeVolumeMusic();
        buttonPressed = false;
    }

    Coroutine WaitForRealSeconds(float duration)
    {
        return StartCoroutine(Wait(duration));
    }

    IEnumerator Wait(float _duration)
    {
        float startTime = Time.realtimeSinceStartup;

        // Time.realtimeSinceStartup keeps counting when Time.timeScale is 0, so the delay still
        // ends while the game is paused.
        while (Time.realtimeSinceStartup - startTime < _duration)
        {
            yield return null;
        }
    }
}
