// Stand-in for the AdMob ad script (Google's ad network); written from its callers. It shows no ad.
using UnityEngine;

public class AdMob : MonoBehaviour
{
	public void ShowInterstitial() { Debug.Log("AdMob: no interstitial ad"); }
	public void pushAds(int mode) { Debug.Log("AdMob: no rewarded ad (" + mode + ")"); }
}
