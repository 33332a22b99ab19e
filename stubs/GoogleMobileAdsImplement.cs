// Stand-in for the AdMob plug-in: no ad network here; it writes the ad it would show to the output, and
// shows none once ads are bought (purchase_succeeded.should_show_ads).
using UnityEngine;

public class GoogleMobileAdsImplement : MonoBehaviour {

	void ShowInterstitial ()
	{
		if (purchase_succeeded.should_show_ads) {
			print ("ad: interstitial");
		}
	}

	void showHeyzApp ()
	{
		if (purchase_succeeded.should_show_ads) {
			print ("ad: HeyzApp");
		}
	}

	public void HideBanner ()
	{
		print ("ad: banner hidden");
	}
}
