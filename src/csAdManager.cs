/*
 * Wraps two ad services: an Android AdMob controller for a single bottom banner and for
 * interstitials, and Unity Ads for plain and rewarded videos that grant gems. Awake sets up the
 * controller and hooks the interstitial-closed event. Start preloads an interstitial unless the
 * stored ad-removal flag is set. Each closed interstitial loads the next one, and raises
 * isCloseReady if wantToExit was set first. Finished videos add gems through whichever manager
 * exists, or else write the stored gem count directly.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class csAdManager : MonoBehaviour {


	private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// The one banner this component tracks; null means none exists, which stops
	/// CreateBannerBottomCenter from making a second one and turns HideBanner and ShowBanner into
	/// no-ops.
	/// </summary>
	private GoogleMobileAdBanner banner;

	[HideInInspector]
	public bool isCloseReady;

	[HideInInspector]
	public bool wantToExit;

	private static csAdManager inst;
	/// <summary>
	/// Finds the scene instance on first access and caches it; this returns null when no
	/// csAdManager is in the scene.
	/// </summary>
	public static csAdManager Inst {
		get {
			if (inst == null) {
				inst = FindObjectOfType<csAdManager>();
			}
			
			return inst;
		}
	}
	void Awake () {
		SA_Singleton<AndroidAdMobController>.Instance.Init(MY_BANNERS_AD_UNIT_ID); 
		SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);		
		SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClosed;
	}
	void Start () {
		if(csData.Inst.GetBool(csWords.AD_POPUP_REMOVED))
			return;

		LoadInterstitialAd();
	}

	public void HideBanner() {
		if(banner != null)
			banner.Hide ();
	}
	public void ShowBanner() {
		if(banner != null)
			banner.Show ();
	}

	public void BannerDestroy() {		
		if(banner != null)
			SA_Singleton<AndroidAdMobController>.Instance.DestroyBanner(banner.id);
		// Cleared even when no banner existed, so the next CreateBannerBottomCenter call builds a
		// fresh one.
		banner = null;
	}

	public void CreateBannerBottomCenter() {
		if(banner != null)
			return;

		banner = SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);

	}

	
	
	public void LoadInterstitialAd() {
		SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
	}
	public void ShowInterstitialAd() {
		SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
	}

	void OnInterstisialsClosed() {
		// Reloads at once so an interstitial is already loaded for the next ShowInterstitialAd
		// call.
		LoadInterstitialAd();
		if(wantToExit) {
			isCloseReady = true;
		}
	}

	public bool GetReadyToPopAd() {
		return Advertisement.IsReady("video");
	}

	public bool GetReadyToReward() {
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowPopAd() {
		var options = new ShowOptions { resultCallback = result => {
				if(result == ShowResult.Finished) {
					int gem = 0;
					// Weighted gem roll: below 0.6 gives 5, below 0.8 gives 6, below 0.95 gives 7,
					// below 0.99 gives 8, else 9. For example, rand 0.85 fails the first two tests
					// and yields 7.
					float rand = Random.Range(0.0f, 1.0f);

					if(rand < 0.6f)
						gem = 5;
					else if(rand < 0.8f)
						gem = 6;
					else if(rand < 0.95f)
						gem = 7;
					else if(rand < 0.99f)
						gem = 8;
					else 
						gem = 9;

					// Prefers the lobby manager, then the game manager; only when neither exists
					// does it update and save csData's gem count itself.
					if(csLobbyManager.Inst) {
						csLobbyManager.Inst.AddGems(gem);						
					}
					else if(csGameManager.Inst) {
						csGameManager.Inst.AddGems(gem);						
					}
					else {
						csData.Inst.gem += gem;
						csData.Inst.Set(csWords.GEM, csData.Inst.gem);
					}											
				}
		
		}};
		Advertisement.Show("video", options);
	}



	public void ShowRewardAd() {
		var options = new ShowOptions { resultCallback = result => {
				if(result == ShowResult.Finished) {
					// A finished rewarded video grants a fixed 7 gems rather than the random roll
					// used in ShowPopAd.
					int gem = 7;
					
					if(csLobbyManager.Inst) {
						csLobbyManager.Inst.AddGems(gem);						
					}
					else if(csGameManager.Inst) {
						csGameManager.Inst.AddGems(gem);						
					}
					else {
						csData.Inst.gem += gem;
						csData.Inst.Set(csWords.GEM, csData.Inst.gem);
					}											
				}
				
			}};
		Advertisement.Show("rewardedVideo", options);
	}

}
