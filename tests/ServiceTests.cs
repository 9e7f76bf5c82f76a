/*
 * Checks how the game uses outside services as the host exposes them: the licence check, in-app
 * billing, ads, Google Play games, Twitter and native sharing, push messages, coupons and the +1
 * button. Effects show up as host lines in Play.Out, as saved prefs, and as objects shown or
 * hidden. When a service must behave differently, Play.Start's setup callback configures it before
 * the scene starts. Coupon data goes into the APP42_STORE file that Play.NewSave points at.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Builds a priced USD product for the billing store's paid list.
	/// </summary>
	static GoogleProductTemplate Product(string sku, string price)
	{
		return new GoogleProductTemplate { SKU = sku, price = price, priceCurrencyCode = "USD" };
	}

	[Fact]
	public void RefusedLicenceWithdrawsThePaidExtrasAndTheLobbyShowsPlaceholderSlots()
	{
		Play.Saved();
		Play.Start("lobby");
		// The paid slot still shows on this first start, before the licence answer arrives.
		Assert.True(Host.Find("SkillSlot1").activeSelf);
		// Within 0.1 s every paid flag is cleared. Only the next lobby start shows the locked
		// slots and the banner ad.
		Play.Do("wait 0.1");
		foreach(string flag in new[] { csWords.SKILL_SLOT_ADD, csWords.NECK_SLOT_ADD, csWords.RING_SLOT_ADD, csWords.AD_BANNER_REMOVED, csWords.AD_POPUP_REMOVED })
			Assert.False(ObscuredPrefs.GetBool(flag));
		Play.Start("lobby");
		Assert.False(Host.Find("SkillSlot1").activeSelf);
		Assert.True(Host.Find("SkillSlot1Locked").activeSelf);
		Assert.True(Host.Find("RingSlot1Locked").activeSelf);
		Assert.Contains("banner ad shown", Play.Out);
	}

	[Fact]
	public void UnpaidBillingFailsAPurchaseWhileATestsPaidStoreDeliversThePack()
	{
		Play.Saved(csWords.GEM, 3);
		Play.Start("lobby");
		// Without a paid store the purchase fails, Price2 is never printed, and gems stay at 3.
		Play.Do("wait 0.2", "click csLobbyManager.PayInfo", "click csLobbyManager.BuyGem 2", "wait 0.1");
		Assert.Contains("message: ERROR: Product Purchase Failed", Play.Out);
		Assert.Null(Play.Shown("Price2"));
		Assert.Equal(3, (int)csData.Inst.gem);

		Play.Saved(csWords.GEM, 3);
		string[] skus = { "android.gem.1000", "android.gem.5000", "android.gem.10000", "android.gem.20000", "android.gem.30000", "android.gem.50000" };
		// The setup callback runs before the scene starts, so billing already knows six SKUs
		// priced 1.99 to 6.99. Index 2 is android.gem.10000 at 3.99.
		Play.Start("lobby", () => AndroidInAppPurchaseManager.Instance.SetPaidForTest(skus.Select((s, i) => Product(s, (i + 1) + ".99")).ToArray()));
		Play.Do("wait 0.2", "click csLobbyManager.PayInfo");
		Assert.Equal("3.99", Play.Shown("Price2"));
		Play.Do("click csLobbyManager.BuyGem 2", "wait 0.1");
		// Pack 2 adds 2400 gems to the 3 held and also sets the ring slot and ad-popup flags. The
		// product is then no longer marked purchased, and the sale goes to analytics.
		Assert.Equal(2403, (int)csData.Inst.gem);
		Assert.Equal(2403, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.True(ObscuredPrefs.GetBool(csWords.RING_SLOT_ADD));
		Assert.True(ObscuredPrefs.GetBool(csWords.AD_POPUP_REMOVED));
		Assert.True(Host.Find("RingSlot1").activeSelf);
		Assert.False(Host.Find("RingSlot1Locked").activeSelf);
		Assert.False(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased("android.gem.10000"));
		Assert.Contains("analytics: transaction android.gem.10000 3.99 USD", Play.Out);
	}

	[Fact]
	public void AdsGiveGemsForVideosShowOnTheFailScreenAndBeforeQuitting()
	{
		Play.Saved(csWords.GEM, 1, "INITIALIZE", 2);
		Play.Start("lobby");
		Assert.Contains("banner ad shown", Play.Out);
		// A rewarded video adds 7 gems, from 1 to 8.
		Play.Do("click csLobbyManager.WatchVideoAD", "wait 0.1");
		Assert.Contains("ad: rewardedVideo", Play.Out);
		Assert.Equal(8, ObscuredPrefs.GetInt(csWords.GEM));
		// ExitGame shows an interstitial and QuitBox. QuitNo closes the box, and the following
		// QuitYes is expected not to quit. Only QuitYes with the box open ends the game.
		Play.Do("click csLobbyManager.ExitGame QuitBox", "wait 0.2");
		Assert.Contains("interstitial ad", Play.Out);
		Assert.True(Host.Find("QuitBox").activeSelf);
		Play.Do("click csLobbyManager.QuitNo QuitBox", "click csLobbyManager.QuitYes");
		Assert.False(Host.Find("QuitBox").activeSelf);
		Assert.False(Engine.quit);
		Play.Do("click csLobbyManager.ExitGame QuitBox", "wait 0.2", "click csLobbyManager.QuitYes");
		Assert.True(Engine.quit);

		Play.Saved("INITIALIZE", 2);
		Play.Start("lobby");
		// Entering battle removes the banner. The fail-screen ad button then gives 7 gems from
		// zero.
		Play.Do("click csLobbyManager.BattleBtn", "wait 0.2");
		Assert.Contains("banner ad removed", Play.Out);
		Play.Do("click csGameManager.ShowUnityAd", "wait 0.1");
		Assert.Equal(7, ObscuredPrefs.GetInt(csWords.GEM));
		Play.Out.Clear();
		// A fail screen opened right away shows no ad. Moving adTime back 181 s makes each later
		// opening eligible, and six tries are made because the test does not fix which ad appears
		// on a given try.
		csGameManager.Inst.OpenFailBox();
		Assert.DoesNotContain(Play.Out, l => l.StartsWith("ad: ") || l == "interstitial ad");
		for(int i = 0; i < 6; i++)
		{
			csData.Inst.adTime = Time.time - 181f;
			csGameManager.Inst.OpenFailBox();
			Play.Do("wait 0.6");
		}
		Assert.Contains("ad: video", Play.Out);
		Assert.Contains("interstitial ad", Play.Out);
		Assert.True(Host.Find("FailBox").activeSelf);
		Assert.True(ObscuredPrefs.GetInt(csWords.GEM) > 7);
	}

	[Fact]
	public void GooglePlayConnectsShowsItsScreensAndRecordsScoresAndRevealedAchievements()
	{
		Play.Saved(csWords.HIGHEST, 42);
		Play.Start("lobby");
		// At 0.6 s the lobby is connected and has submitted the saved best of 42.
		Play.Do("wait 0.6");
		Assert.Contains("google play: connected", Play.Out);
		Assert.Contains("score submitted: 42", Play.Out);
		// A hidden achievement stays hidden when unlocked. Unlocking RING1 twice prints only one
		// line.
		GooglePlayManager.Instance.GetAchievement("hidden").state = GPAchievementState.STATE_HIDDEN;
		csGooglePlay.Inst.UnlockAcheive("hidden");
		csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING1");
		csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING1");
		Assert.Single(Play.Out, "achievement unlocked: YOUR_ACHIEVEMENT_ID_RING1");
		Assert.Equal(GPAchievementState.STATE_HIDDEN, GooglePlayManager.Instance.GetAchievement("hidden").state);
		Play.Do("click csLobbyManager.Achievement", "click csLobbyManager.Leaderboard");
		Assert.Contains("achievements: YOUR_ACHIEVEMENT_ID_RING1", Play.Out);
		Assert.Contains("leaderboard: best 42", Play.Out);
	}

	[Fact]
	public void TwitterSignsInThenPostsAndTheFirstPostGivesFiftyGems()
	{
		Play.Saved(csWords.HIGHEST, 9);
		Play.Start("battle");
		// The first share only signs in. The second posts score 0 with best 9, gives 50 gems and
		// sets SHARED. Later posts give nothing more.
		Play.Do("click csSocial.TwitterShare");
		Assert.Contains("twitter: signed in", Play.Out);
		Assert.DoesNotContain(Play.Out, l => l.StartsWith("tweet: "));
		Play.Do("click csSocial.TwitterShare", "wait 0.1");
		Assert.Contains(Play.Out, l => l.StartsWith("tweet: 0 on #") && l.EndsWith(" My Best is 9 http://share.example/knight3"));
		Assert.Contains("toast: Success", Play.Out);
		Assert.Equal(50, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.True(ObscuredPrefs.GetBool(csWords.SHARED));
		Play.Do("click csSocial.TwitterShare", "wait 0.1");
		Assert.Equal(50, ObscuredPrefs.GetInt(csWords.GEM));
		Play.Do("click csSocial.NativeShare");
		Assert.Contains(Play.Out, l => l.StartsWith("share: ") && l.Contains(": 0 on #") && l.EndsWith(" My Best is 9 http://share.example/knight3"));
		// After a retry the gem50 badge is hidden. Submitting after ScoreUpdate(100) is expected
		// to tweet 11 as both the score and the best.
		Play.Do("click csGameManager.RetryBtn");
		Assert.False(Host.Find("gem50").activeSelf);
		csGameManager.Inst.scoreSc.ScoreUpdate(100);
		csGameManager.Inst.scoreSc.SummitScore();
		Assert.Contains(Play.Out, l => l.StartsWith("tweet: 11 on #") && l.EndsWith(" My Best is 11 http://share.example/knight3"));
	}

	[Fact]
	public void OpenedPushGivesItsGemsOnceWhenTheLobbyIsNextLoaded()
	{
		Play.Saved(csWords.GEM, 2);
		Play.Start("lobby");
		// A push opened with gem=30 keeps its Push object through battle and pays only when the
		// lobby next loads, taking gems from 2 to 32. After that the object is gone and later
		// lobby loads pay nothing.
		Play.Do("notify gem=30", "click csLobbyManager.BattleBtn", "wait 0.2");
		Assert.Equal(2, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.NotNull(Host.Find("Push"));
		Play.Do("click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal("lobby", Application.loadedLevelName);
		Assert.Equal(32, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.Null(Host.Find("Push"));
		Assert.NotNull(Host.Find("Data"));
		Play.Do("click csLobbyManager.BattleBtn", "wait 0.2", "click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal(32, ObscuredPrefs.GetInt(csWords.GEM));

		Play.Saved(csWords.GEM, 2);
		Play.Start("lobby");
		// A message delivered directly to GoogleCloudMessageService this way is expected to give
		// no gems.
		GoogleCloudMessageService.Deliver("open", new Dictionary<string, object> { { "gem", "30" } }, true);
		Play.Do("click csLobbyManager.BattleBtn", "wait 0.2", "click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal(2, ObscuredPrefs.GetInt(csWords.GEM));
	}

	[Fact]
	public void CouponsGiveGemsGoldOrAReusableGiftAndRefuseUnknownCodes()
	{
		Play.Saved();
		// Three coupon records: GEMS for 100 gems, GOLD for 5000 gold, and ALL with a reuse value
		// of 20.
		File.WriteAllText(System.Environment.GetEnvironmentVariable("APP42_STORE"),
			"[{\"db\":\"DB\",\"collection\":\"Coupon\",\"id\":\"a1\",\"doc\":{\"gem\":\"100\",\"coupon\":\"GEMS\"}}," +
			"{\"db\":\"DB\",\"collection\":\"Coupon\",\"id\":\"a2\",\"doc\":{\"gold\":\"5000\",\"coupon\":\"GOLD\"}}," +
			"{\"db\":\"DB\",\"collection\":\"Coupon\",\"id\":\"a3\",\"doc\":{\"reuse\":\"20\",\"coupon\":\"ALL\"}}]");
		Play.Start("lobby");
		// Codes match regardless of case, and the input is cleared after a redeem. Retyping a
		// spent GEMS code gives "Invalid code".
		Play.Do("type CouponInput gems", "click csCoupon.Enter");
		Assert.Equal(100, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.Equal("", Host.Find("CouponInput").GetComponent<UIInput>().value);
		Assert.Contains("toast: Success", Play.Out);
		Play.Do("type CouponInput GOLD", "click csCoupon.Enter", "type CouponInput GEMS", "click csCoupon.Enter");
		Assert.Equal(5000, ObscuredPrefs.GetFloat(csWords.GOLD));
		Assert.Equal(100, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.Equal("toast: Invalid code", Play.Out.Last());
		// The reusable ALL code gives 20 gems once. Entering it again answers "Code already used".
		Play.Do("type CouponInput all", "click csCoupon.Enter", "type CouponInput ALL", "click csCoupon.Enter");
		Assert.Equal(120, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.Equal("toast: Code already used", Play.Out.Last());
		int lines = Play.Out.Count;
		// Input made only of NGUI colour markup prints nothing at all.
		Play.Do("type CouponInput [ff0000][-]", "click csCoupon.Enter");
		Assert.Equal(lines, Play.Out.Count);
	}

	[Fact]
	public void PlusButtonShowsInTheLobbyAndHidesInBattle()
	{
		Play.Saved();
		// The +1 button is shown in the lobby and hidden on entering battle.
		Play.Start("lobby");
		Assert.Contains("+1 button shown", Play.Out);
		Play.Do("click csLobbyManager.BattleBtn", "wait 0.2");
		Assert.Contains("+1 button hidden", Play.Out);
	}
}
