/*
 * Drives the end-of-level menu's star display and unlocks its next-level button.
 */
using UnityEngine;

public class EndLevelMenu : MonoBehaviour {

	public Sprite starEmpty, starFull;
	public Transform starGrid;

	void Awake() {
		// The next-level button becomes clickable only when the scene loaded is not the last one
		// in the build.
		if(Application.loadedLevel < Application.levelCount - 1)
			transform.Find("NextLevel").gameObject.collider.enabled = true;
	}

	public void ResetStars() {
		for(int i = 0; i < starGrid.childCount; i++){
			starGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starFull;
		}
	}

	public void SetStars(int stars) {
		// Blanks stars from the end down to index stars; with 3 children and stars = 1, children 2
		// and 1 become empty.
		for(int i = starGrid.childCount - 1; i >= stars; i--) {
			starGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starEmpty; //Turn off stars.
		}
	}
}
