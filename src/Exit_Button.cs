/*
 * Quits the application when this object is clicked.
 */
using UnityEngine;

public class Exit_Button : MonoBehaviour {

	void OnClick() {
		Application.Quit();
	}
}
