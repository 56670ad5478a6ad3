using UnityEngine;
using System.Collections;

public class BackButton : MonoBehaviour {


	bool buttonPressed;
	public float delay = 0.2f;

    void OnClick() {
		if (!buttonPressed) {
			buttonPressed = true;
			StartCoroutine(Delay());
		}
	}

	IEnumerator Delay(){
		// Waits in real time so the button still works while Time.timeScale is 0.
		yield return WaitForRealSeconds(delay);
		// Unpauses the game before hiding the menu that holds this button.
		Time.timeScale = 1f;
		transform.parent.gameObject.SetActive(false);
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
}
