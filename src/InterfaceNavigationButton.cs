using UnityEngine;
using System.Collections;

public class InterfaceNavigationButton : MonoBehaviour {
	

	public GameObject objectToActivate;
	bool buttonPressed;
	public GameObject objectToDeactivate;
	public float timeScale;
	public float delay = 0.2f;
	MenuActivation menuActivation;

	public bool changeMenuState;
	public bool aMenuIsActive;
	
	public bool deactivateParent = true;
	void Awake() {
		// Scene 0 has no LevelManager, so changeMenuState must stay off there.
		if(Application.loadedLevel != 0)
			menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
	}

	void OnClick() {
		if (!buttonPressed) {
			buttonPressed = true;
			StartCoroutine(Delay(delay));
		}
	}

	IEnumerator Delay(float time){
		yield return WaitForRealSeconds(time);
		if(objectToActivate)
			objectToActivate.SetActive(true);
		if(deactivateParent)
			transform.parent.gameObject.SetActive(false);
		if(objectToDeactivate)
		objectToDeactivate.SetActive(false);
		buttonPressed = false;
		if(changeMenuState)
			menuActivation.aMenuisActive = aMenuIsActive;
		// The time scale is only changed outside scene 0.
		if(Application.loadedLevel != 0)
			Time.timeScale = timeScale;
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
