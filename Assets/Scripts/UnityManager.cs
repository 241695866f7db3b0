using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// One manager for the whole game, made on first use: it changes scenes and keeps an interstitial
/// ad loaded for ForcePub.
/// </summary>
public class UnityManager {

	private static UnityManager activeManager;

	public static string adUnitInterstitial = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private InterstitialAd interstitial;

	public static UnityManager GetActiveUnityManager
	{
		get
		{
			if (activeManager == null)
			{
				activeManager = new UnityManager();
			}
			return activeManager;
		}
	}

	private UnityManager()
	{
		RequestInterstitial();
	}

	public void LoadSceneMute(string escena)
	{
		SceneManager.LoadScene(escena);
	}

	/// <summary>
	/// Shows the interstitial now if it has loaded, then asks for the next one.
	/// </summary>
	public void ForcePub()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		RequestInterstitial();
	}

	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd(adUnitInterstitial);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
}
