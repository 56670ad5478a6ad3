/*
 * Creates the shared manager objects and the music object on scene load, and offers handlers for
 * visiting a store page and granting an achievement.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {
	public GameObject levelStatsManagerPrefab;
	public GameObject adsManagerPrefab;
	public GameObject levelMusic;

	void Awake () {
		// Each prefab is created only when no object with its tag exists yet, so reloading the
		// scene doesn't duplicate them.
		if(!GameObject.FindGameObjectWithTag("LevelStatisticsManager"))
		Instantiate(levelStatsManagerPrefab);
		if(!GameObject.FindGameObjectWithTag("AdsManager"))
		Instantiate(adsManagerPrefab);
		if(!GameObject.FindGameObjectWithTag("LevelMusic"))
			Instantiate(levelMusic);
	}
	
	public void VisitUs() {
		// Opens a web page in the system browser.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void AchievVisitUs() {
		GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<AchievementsManager>().Achievement_1();
	}
}
