// Stand-in for the Android native plugin's AdMob ads: banners and interstitials print when
// shown, and an interstitial reports itself closed on the next frame.
using System;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
	public int id;
	public void Show() { Engine.Log("banner ad shown"); }
	public void Hide() { Engine.Log("banner ad hidden"); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public event Action OnInterstitialClosed;
	int banners;

	public void Init(string bannerUnitId) {}
	public void SetInterstisialsUnitID(string unitId) {}
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Engine.Log("banner ad shown");
		return new GoogleMobileAdBanner { id = ++banners };
	}
	public void DestroyBanner(int id) { Engine.Log("banner ad removed"); }
	public void LoadInterstitialAd() {}
	public void ShowInterstitialAd()
	{
		Engine.Log("interstitial ad");
		Engine.Post(() => { if(OnInterstitialClosed != null) OnInterstitialClosed(); });
	}
}
