/*
 * Toggles screen recording through Everyplay from a button, after a short real-time delay, and
 * flips the button's label and tint between black and white to show the state. It also exposes
 * methods that open Everyplay's own screen, replay, and sharing dialog.
 */
using UnityEngine;
using System.Collections;

public class EnableEveryplay : MonoBehaviour {
	
	bool buttonPressed;
	public float delay = 0.2f;
	UILabel label;
	UIButtonColor buttonColor;
	private bool recordingActive;
	void Awake() {

		label = GetComponent<UILabel>();
		buttonColor = GetComponent<UIButtonColor>();
	}
	
	void OnClick() {
		if (!buttonPressed) {
			buttonPressed = true;
			// buttonPressed makes clicks during the delay do nothing.
			StartCoroutine(Delay());
		}
	}
	
	IEnumerator Delay(){
		yield return WaitForRealSeconds(delay);

		// Subtracting from 1 inverts the blue channel: 1 gives 0 (black), 0 gives 1 (white).
		float color = Mathf.Abs(label.color.b - 1);
		label.color = new Color(color, color, color);
		buttonColor.defaultColor = new Color(color, color, color);
		buttonColor.pressed = new Color(color, color, color);
		buttonColor.hover = new Color(color, color, color);
		// A recording that was paused is resumed instead of restarted.
		if(!recordingActive) {
			if(!Everyplay.IsPaused())
				Everyplay.StartRecording();
			else
				Everyplay.ResumeRecording();
			recordingActive = true;
		} else {
			Everyplay.PauseRecording();
			recordingActive = false;
		}
		// Turning off the collider stops this button from receiving further clicks.
		gameObject.collider.enabled = false;
		buttonPressed = false;
	}
	// Allows the game to be paused after starting.
	Coroutine WaitForRealSeconds(float duration) {
		return StartCoroutine(Wait(duration));
	}
	IEnumerator Wait(float _duration) {
		//This is the floating point value when the Wait started.
		//“Time.realtimeSinceStartup” is set to 0 only once when the Unity Player application starts.
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < _duration) {
			yield return null;
		}
	}
	
	public void EveryplayCOM () {
		Everyplay.Show();
	}
	
	public void EveryplayWatch () {
		Everyplay.PlayLastRecording();
	}
	
	public void EveryplayShare () {
		Everyplay.ShowSharingModal();
	}
}
