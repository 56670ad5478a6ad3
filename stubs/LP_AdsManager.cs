// Stand-in for the ad service's manager (kept across scenes). No ad network is reached: ShowAd
// shows on screen that an ad ran; ShowIncentive finds no rewarded ad and sets adFailed, so the
// game's own fallback runs.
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
		Engine.Show("incentive ad: none available");
		adFailed = true;
	}
}
