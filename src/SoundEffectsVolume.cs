/*
 * Toggle label for sound effects volume, built the same way as the music toggle. Awake shows black
 * when VolumeSoundEffects is stored as 0 and white otherwise. After a real-time delay, a click
 * swaps the label and button colors and calls the AudioManager to change the effects volume.
 * buttonPressed ignores further clicks until that has run.
 */
using UnityEngine;
using System.Collections;

public class SoundEffectsVolume : MonoBehaviour 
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
        if (PlayerPrefs.HasKey("VolumeSoundEffects") && PlayerPrefs.GetFloat("VolumeSoundEffects") == 0) // If volume is turned off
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
        // The colors are flipped before the volume change is requested, and buttonPressed is
        // cleared only after both steps.
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().ChangeVolumeSoundEffects();
        buttonPressed = false;
    }

    Coroutine WaitForRealSeconds(float duration)
    {
        return StartCoroutine(Wait(duration));
    }

    IEnumerator Wait(float _duration)
    {
        float startTime = Time.realtimeSinceStartup;

        // Measured in unscaled real time, so the wait ends even while Time.timeScale is 0.
        while (Time.realtimeSinceStartup - startTime < _duration)
        {
            yield return null;
        }
    }
}
