// Stand-in for the Heyzap interstitial-ad SDK, an ad service that is not rebuilt here: it shows no
// ad and only says that one would be shown.
public class HZInterstitialAd
{
	public static void Show() { UnityEngine.Engine.Log("ad interstitial"); }
}
