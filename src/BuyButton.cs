using UnityEngine;
using System.Collections;

public class BuyButton : MonoBehaviour {
	
	MenuActivation menuActivation;
	bool buttonPressed;
	public float delay = 0.2f;
	void Awake() {
		menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
	}
	
	void OnClick() {
		// The flag ignores repeat clicks until the delayed purchase call has run.
		if (!buttonPressed) {
			buttonPressed = true;
			StartCoroutine(Delay());
		}
	}
	
	IEnumerator Delay(){
		yield return WaitForRealSeconds(delay);
		menuActivation.BuyExtension();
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
