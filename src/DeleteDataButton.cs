using UnityEngine;
using System.Collections;

public class DeleteDataButton : MonoBehaviour {
	
	bool buttonPressed;
	public float delay = 0.2f;
	void OnClick() {
		if (!buttonPressed) {
			buttonPressed = true;
			StartCoroutine(Delay());
		}
	}
	
	IEnumerator Delay(){
		yield return WaitForRealSeconds(delay);
		// Rebuilds level statistics, then clears the tutorial flag so the tutorial shows again.
		GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().CreateLevelStats();
		PlayerPrefs.SetInt("tutorialSeen", 0);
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
