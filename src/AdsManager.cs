using UnityEngine;
using System.Collections;

public class AdsManager
{
	// Shows a Heyzap interstitial ad.
	public static void ShowHeyzapInterstitial () {
		HZInterstitialAd.Show();
	}
}
