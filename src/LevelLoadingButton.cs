using UnityEngine;
using System.Collections;

public class LevelLoadingButton : MonoBehaviour {
	
	
	bool buttonPressed;
	float delay = 0.2f;
	
	void OnClick() {
		if (!buttonPressed) {
			buttonPressed = true;
			StartCoroutine(Delay());
		}
	}
	
	IEnumerator Delay(){
		yield return WaitForRealSeconds(delay);
		// The scene index comes from the object's name after its first six characters, so a name
		// whose tail is "12" loads scene 12; anything else there makes int.Parse throw.
		Application.LoadLevel(int.Parse(gameObject.name.Substring(6)));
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
