using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	
	float delay = 1.0f;

	void Awake() {
		StartCoroutine(Delay(delay));
	}
	IEnumerator Delay(float delay) {
		// WaitForSeconds won't count in Time.scale is set to 0...thus we use WaitForRealSeconds.
		yield return WaitForRealSeconds(delay);
		
		gameObject.SetActive(false);
	}
	
	// Allows the game to be paused after starting.
	Coroutine WaitForRealSeconds(float duration) {
		return StartCoroutine(Wait(duration));
	}
	IEnumerator Wait(float _duration) {
		//This is the floating point value when the Wait started.
		//“Time.realtimeSinceStartup” is set to 0 only once when the Unity Player application starts.
		float startTime = 0;
		// In scene 0 the wait counts from player start, so there the screen may hide at once if
		// over a second has passed.
		if(Application.loadedLevel != 0)
			startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < _duration) {
			yield return null;
		}
	}
}
