// Stand-in for the ad service's manager (kept across scenes). No ad network is reached: ShowAd
// shows on screen that an ad ran; ShowIncentive offers a rewarded ad by opening the level's
// incentive popup, and WatchIncentive (its Yes) shows that the ad ran and opens the done popup.
// adFailed stays the flag that a failed offer leaves for the game's own fallback.
using UnityEngine;

public class LP_AdsManager : MonoBehaviour
{
	public bool adFailed;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAd()
	{
		Engine.Show("ad shown");
	}

	public void ShowIncentive()
	{
		Engine.Show("incentive ad offered");
		Engine.SendMessage(GameObject.FindGameObjectWithTag("LevelManager"), "ToggleIncentiveMenu");
	}

	public void WatchIncentive()
	{
		Engine.Show("incentive ad shown");
		Engine.SendMessage(GameObject.FindGameObjectWithTag("LevelManager"), "ActivateIncentiveDone");
	}
}
