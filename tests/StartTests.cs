/*
 * Checks start-up and lobby behaviour: the splash's licence and version checks, first-run defaults
 * and saved values, language choice, the character sheet, level unlocks, the shop, pets, settings,
 * links, the lobby pool, and the route from lobby to battle. Most tests seed a save, start a
 * scene, and read back host lines, prefs or sprites. Callbacks passed to Play.Start set the
 * installed package before the splash runs.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>The paid package, as the splash's download link names it.</summary>
	static string PaidPackage()
	{
		// The package id is the text after "id=" in the store link printed by the Download click.
		Play.NewSave();
		Play.Start("splash");
		Play.Do("click csSplash.Download");
		return Play.Out.Last().Split("id=")[1];
	}

	[Fact]
	public void SplashFillsTheBarThenRefusesAPackageThatIsNotThePaidOne()
	{
		// With no matching package, the bar is about half full at 0.5 s. It then reads "Get
		// Genuine" with the version shown, and Escape quits.
		Play.NewSave();
		Play.Start("splash");
		UISprite bar = Host.Find("Bar").GetComponent<UISprite>();
		Play.Do("wait 0.5");
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
		Play.Do("wait 1");
		Assert.Equal("Get Genuine", Play.Shown("BarText"));
		Assert.True(Host.Find("Version").activeSelf);
		Play.Do("key Escape");
		Assert.True(Engine.quit);
		Assert.Contains("quit", Play.Out);
	}

	[Fact]
	public void SplashGoesToTheLobbyWhenCurrentAndAsksForAnUpdateWhenOld()
	{
		string paid = PaidPackage();
		Play.NewSave();
		// The paid package at version code 3 lets the splash move on to the lobby within 1.2 s.
		Play.Start("splash", () => AndroidAppInfoLoader.Instance.installed = new PackageAppInfo { packageName = paid, versionCode = "3" });
		Play.Do("wait 1.2");
		Assert.Equal("lobby", Application.loadedLevelName);

		Play.NewSave();
		Play.Start("splash", () => AndroidAppInfoLoader.Instance.installed = new PackageAppInfo { packageName = paid, versionCode = "3" });
		// An update code of 4, above the installed 3, keeps the splash in place and asks for the
		// new version.
		Play.Get<csApp42>().updateCode = 4;
		Play.Do("wait 1.2", "wait 1");
		Assert.Equal("New version is available", Play.Shown("BarText"));
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunDefaultsThenSavedValuesComeBackOnTheNextStart()
	{
		Play.NewSave();
		Play.Start("splash");
		// A fresh save has defaults such as full sound volume, pet 0 and the banner-removed flag.
		// English comes from LANG.
		Assert.Equal(1f, csData.Inst.SfxVol);
		Assert.True(csData.Inst.GetBool(csWords.PET + 0));
		Assert.True(csData.Inst.GetBool(csWords.AD_BANNER_REMOVED));
		Assert.Equal(LanguageUID.ENGLISH, Linguist.Inst.currentLanguage);
		// Until the tutorial is done, each start wipes what was saved.
		csData.Inst.Set(csWords.GEM, 40);
		Play.Start("lobby");
		Assert.Equal(0, (int)csData.Inst.gem);

		// Past the tutorial, values persist. One step down from 1 gives 0.8, buying gold spends 20
		// of 40 gems, and the Wave line shows the next wave, 76 after a saved 75.
		Play.Saved(csWords.GEM, 40, csWords.WAVE, 75);
		Play.Start("lobby");
		Play.Do("click csLobbyManager.SfxVolumeDown", "click csShopManager.BuyGold0");
		Play.Start("lobby");
		Assert.Equal(0.8f, csData.Inst.SfxVol, 3);
		Assert.Equal(20, (int)csData.Inst.gem);
		Assert.Equal("76 wave", Play.Shown("Wave"));
		Assert.True(csData.Inst.gold > 0);
	}

	[Fact]
	public void KoreanComesFromTheSystemLanguage()
	{
		Play.Saved();
		// Play.Saved sets LANG to English, so Korean must be set afterwards for the lobby to read
		// it.
		System.Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
		Play.Start("lobby");
		Assert.Equal(LanguageUID.KOREAN, Linguist.Inst.currentLanguage);
		Assert.Equal("1 웨이브", Play.Shown("Wave"));
	}

	[Fact]
	public void CharacterSheetAddsPartLevelsAndEquipmentEffects()
	{
		// Part levels and four equipped ring and neck items add up to one sheet line, checked
		// against expected totals.
		Play.Saved(csWords.LEVEL_TORSO, 1, csWords.LEVEL_ARM, 2, csWords.RING0_EQUIPPED, 4, csWords.RING1_EQUIPPED, 2,
			csWords.NECK0_EQUIPPED, 3, csWords.NECK1_EQUIPPED, 4);
		Play.Start("lobby");
		string sheet = Play.Shown("CharaInfo");
		Assert.StartsWith("hp 211 / mp 200 / atk 31 / def 6 / lck 5 / critical rate 5% / avoid rate 5% / knock-Back power 2 / knock-back resistance 10 / critical damage +50%", sheet);
		Assert.Equal("ring4", Host.Find("Ring0Icon").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("2", Host.Find("ArmIcon").GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void LevelCheckGrantsOnlyTheHighestMagicAndPowerTierReached()
	{
		// Head and torso at 100 grant only magic 2 and power 2, not tier 1. The message is printed
		// once, so a second start has no InfoMessage.
		Play.Saved(csWords.LEVEL_HEAD, 100, csWords.LEVEL_TORSO, 100);
		Play.Start("lobby");
		Assert.Equal(1, csData.Inst.GetInt(csWords.MAGIC_QUANT + 2));
		Assert.Equal(1, csData.Inst.GetInt(csWords.POWER_QUANT + 2));
		Assert.Equal(0, csData.Inst.GetInt(csWords.MAGIC_QUANT + 1));
		Assert.Equal(0, csData.Inst.GetInt(csWords.POWER_QUANT + 1));
		Assert.Equal("You discovered new berserker skill", Play.Shown("InfoMessage"));
		Play.Out.Clear();
		Play.Start("lobby");
		Assert.Null(Play.Shown("InfoMessage"));
	}

	[Fact]
	public void ShopSellsGoldForGemsAndWarnsWhenGemsAreShort()
	{
		Play.Saved(csWords.GEM, 25);
		Play.Start("lobby");
		// 25 gems buy gold pack 0 for 784 gold and leave 5. That is too few for pack 1, so the
		// second buy changes nothing.
		Assert.Equal(" 784 gold", Play.Shown("GemGold0"));
		Play.Do("click csShopManager.BuyGold0");
		Assert.Equal("5", Play.Shown("Gem"));
		Assert.Equal("784", Play.Shown("Gold"));
		Play.Do("wait 2", "click csShopManager.BuyGold1");
		Assert.Equal("Not enough gem", Play.Shown("InfoMessage"));
		Assert.Equal(5, ObscuredPrefs.GetInt(csWords.GEM));
		Assert.Equal(784, ObscuredPrefs.GetFloat(csWords.GOLD));
	}

	[Fact]
	public void PetsAreAdoptedThenLevelledWithGems()
	{
		Play.Saved(csWords.GEM, 560);
		Play.Start("lobby");
		// The first GemBtn click adopts pet 1 and shows price 10. The second click pays 10 to
		// reach level 1, and the price becomes 21. Gems end at 0, so pet 2 stays unadopted.
		Play.Do("click csPetManager.GemBtn 1");
		Assert.Equal("black cat / level up", Play.Shown("Pet1"));
		Assert.Equal("10", Play.Shown("Pet1Price"));
		Play.Do("click csPetManager.GemBtn 1");
		Assert.Equal(1, csData.Inst.GetInt(csWords.PET_LEVEL + 1));
		Assert.Equal("21", Play.Shown("Pet1Price"));
		Assert.StartsWith("lv 1       lv +1 -> atk +1% / 7% chance to breathe acid", Play.Shown("PetExplain"));
		Play.Do("click csPetManager.Select 2");
		Assert.StartsWith("lv 0 ", Play.Shown("PetExplain"));
		Play.Do("click csPetManager.GemBtn 2");
		Assert.Equal("Not enough gem", Play.Shown("InfoMessage"));
		Assert.False(csData.Inst.GetBool(csWords.PET + 2));
		Assert.Equal(0, (int)csData.Inst.gem);
	}

	[Fact]
	public void SettingsTurnSoundAndMusicOffAndStepTheVolumes()
	{
		Play.Saved(csWords.SFX_VOL, 1f, csWords.MUSIC_VOL, 1f);
		Play.Start("lobby");
		AudioSource bgm = Host.Find("Bgm").GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		// The speakers set the SFX flag and stop the music. VolumeUp at 1 stays at 1, so VolumeUp
		// then VolumeDown ends at 0.8 on the bar, the source and the save.
		Play.Do("click csLobbyManager.SFXSpeaker", "click csLobbyManager.MusicSpeaker");
		Assert.Equal("audioOff", Host.Find("SfxSpeaker").GetComponent<UISprite>().spriteName);
		Assert.Equal("musicOff", Host.Find("MusicSpeaker").GetComponent<UISprite>().spriteName);
		Assert.True(csData.Inst.GetBool(csWords.SFX));
		Assert.False(bgm.isPlaying);
		Play.Do("click csLobbyManager.MusicSpeaker", "click csLobbyManager.SfxVolumeDown", "click csMusic.VolumeUp", "click csMusic.VolumeDown");
		Assert.True(bgm.isPlaying);
		Assert.Equal(0.8f, Host.Find("SfxVolume").GetComponent<UISprite>().fillAmount, 3);
		Assert.Equal(0.8f, Host.Find("MusicVolume").GetComponent<UISprite>().fillAmount, 3);
		Assert.Equal(0.8f, bgm.volume, 3);
		Assert.Equal(0.8f, ObscuredPrefs.GetFloat(csWords.MUSIC_VOL), 3);
	}

	[Fact]
	public void LinksOpenTheirPagesAndTheRateLinkIsRemembered()
	{
		Play.Saved();
		Play.Start("lobby");
		// The store link also records RATE.
		Play.Do("click csLink.TwitterBtn", "click csLink.PlayStore");
		Assert.Contains("url: https://twitter.com/example_studio", Play.Out);
		Assert.Contains(Play.Out, l => l.StartsWith("url: https://play.google.com/store/apps/details?id="));
		Assert.True(ObscuredPrefs.GetBool(csWords.RATE));
	}

	[Fact]
	public void LobbyPoolHandsOutAnIdleTemplateOrANewOne()
	{
		Play.Saved();
		Play.Start("lobby");
		// GetTemplate returns an idle pooled clone while one exists, so the same object comes
		// back. Once it is active, a new clone is made.
		Transform first = csLobbyPool.Inst.GetTemplate(1);
		Assert.Equal("coins(Clone)", first.name);
		Assert.Same(first, csLobbyPool.Inst.GetTemplate(1));
		first.gameObject.SetActive(true);
		Assert.NotSame(first, csLobbyPool.Inst.GetTemplate(1));
	}

	[Fact]
	public void BattleButtonGoesThroughLoadOrToTheFirstStoryInKorean()
	{
		Play.Saved();
		Play.Start("lobby");
		// The battle button passes through the load scene for 0.2 s. In Korean it goes to story
		// scene 0 instead.
		Play.Do("click csLobbyManager.BattleBtn");
		Assert.Equal("load", Application.loadedLevelName);
		Play.Do("wait 0.2");
		Assert.Equal("battle", Application.loadedLevelName);

		Play.Saved();
		System.Environment.SetEnvironmentVariable("LANG", "ko");
		Play.Start("lobby");
		Play.Do("click csLobbyManager.BattleBtn");
		Assert.Equal("0", Application.loadedLevelName);
	}
}
