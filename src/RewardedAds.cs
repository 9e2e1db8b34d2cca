using UnityEngine;
using Heyzap;

public class RewardedAds : MonoBehaviour
{
	public static RewardedAds instance;
	public static bool fetchFailed;		// no rewarded video could be fetched

	void Awake ()
	{
		instance = this;
	}

	public void PlayHZMediationVideoAd ()
	{
		HZIncentivizedAd.Show ();
	}
}
