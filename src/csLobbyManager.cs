/*
 * Runs the lobby screen: it shows stats, currency and equipment icons, handles settings, quitting,
 * purchases and ads, and opens the equipment detail view. Awake registers the static instance and
 * chooses between real and placeholder slots from stored unlock flags. Start then fills the audio
 * controls, stat panel, currency and wave labels. Update runs a small panel state machine: Escape
 * or the quit flag closes whichever panel lState names and returns to IDLE. Each Select method
 * sets istate before calling the one-argument ShowUpgradeInfo, which reads istate to choose its
 * text, so that order must be kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csLobbyManager : MonoBehaviour
{
	/// <summary>
	/// Which lobby panel is open; only Update reads it, to decide which panel Escape or the quit
	/// flag closes.
	/// </summary>
	public enum LOBBY_STATE
	{
		IDLE,
		CHARA,
		SETTING,
		ACHIEVE
	}
	/// <summary>
	/// Which equipment slot the detail view shows; the Select methods set it and
	/// ShowUpgradeInfo(int) branches on it.
	/// </summary>
	public enum ITEM_STATE
	{
		NONE,
		HEAD,
		TORSO,
		ARM,
		LEG,
		SWORD,
		RING0,
		RING1,
		NECK0,
		NECK1,
		MAGIC0,
		MAGIC1,
		POWER0,
		POWER1
	}
	const string medalStr = "medal";
	/// <summary>
	/// Joined with an equipped item id to form a sprite name, so ring id 3 gives "ring3" and an
	/// empty slot (id 0) gives "ring0".
	/// </summary>
	const string ringStr = "ring";
	const string neckStr = "neck";
	const string skillStr = "skl";
	const string powerStr = "pwr";
	public LOBBY_STATE lState;
	public ITEM_STATE istate;
	public tk2dSprite equipTapIconSpr, inventoryIconSpr, headIconSpr, torsoIconSpr, armIconSpr, legIconSpr;
	public tk2dSprite swdIconSpr, ring0IconSpr, ring1IconSpr, neck0IconSpr, neck1IconSpr, skl0IconSpr, skl1IconSpr, pwr0IconSpr, pwr1IconSpr;
	public UISprite awardSpr, sfxVolBarSpr, mscVolBarSpr, sfxSpr, mscSpr;
	public UILabel charaInfoLbl, leftLvLbl, rightLvLbl, leftTextLbl, rightTextLbl, infoLbl, awardLbl, goldLbl, gemLbl, waveLbl;
	public Transform equipTapIconTf;
	public GameObject charaBox, settingBox;
	public GameObject sklSlot, nckSlot, rngSlot, achieveBox;
	/// <summary>
	/// Index 0 stands in for the skill slot, 1 for the neck slot and 2 for the ring slot; each is
	/// shown only while its unlock flag is false.
	/// </summary>
	public GameObject[] fakeSlots = new GameObject[3];
	/// <summary>
	/// Indices 0 to 5 follow the same gem product order used by PayInfo and BuyGem.
	/// </summary>
	public UILabel[] payLbls = new UILabel[6];

	csSoundManager sfxSc;
	/// <summary>
	/// Set by QuitBtn and cleared by Update only in a non-IDLE state; while the lobby is IDLE it
	/// stays set.
	/// </summary>
	bool quit = false;

	/// <summary>
	/// Assigned in Awake, so Inst is null until this component wakes, and the last lobby to wake
	/// wins.
	/// </summary>
	static csLobbyManager inst;
	public static csLobbyManager Inst
	{
		get
		{
			return inst;
		}
	}

	void Awake()
	{
		inst = this;
		sfxSc = GetComponent<csSoundManager>();
		bool addSlot = csData.Inst.GetBool(csWords.SKILL_SLOT_ADD);
		sklSlot.SetActive(addSlot);
		fakeSlots[0].SetActive(!addSlot);
		addSlot = csData.Inst.GetBool(csWords.NECK_SLOT_ADD);
		nckSlot.SetActive(addSlot);
		fakeSlots[1].SetActive(!addSlot);
		addSlot = csData.Inst.GetBool(csWords.RING_SLOT_ADD);
		rngSlot.SetActive(addSlot);
		fakeSlots[2].SetActive(!addSlot);
	}

	void Start()
	{
		// Reads the stored mute flags and volumes so the settings panel matches saved state before
		// it is opened.
		sfxSpr.spriteName = csData.Inst.isSFXMute ? "audioOff" : "audioOn";
		mscSpr.spriteName = csData.Inst.isMscMute ? "musicOff" : "musicOn";
		mscVolBarSpr.fillAmount = csData.Inst.MscVol;
		sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
		DisplayCharaInfo();
		GoldUpdate();
		GemUpdate();

		csGooglePlusButton.Inst.ShowBtn();

		// The stored wave is zero-based, so a stored 0 is displayed as "1 wave".
		waveLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? (csData.Inst.wave + 1).ToString() + " wave" : (csData.Inst.wave + 1).ToString() + " 웨이브";
		// google admob
		if (!csData.Inst.GetBool(csWords.AD_BANNER_REMOVED)) {
			csAdManager.Inst.CreateBannerBottomCenter();
		}
	}

	/// <summary>
	/// Fills the six price labels from the store inventory; before csPay reports it is initialised,
	/// the labels are left as they are.
	/// </summary>
	public void PayInfo()
	{
        string gem1000 =  "android.gem.1000";
        string gem5000 =  "android.gem.5000";
        string gem10000 = "android.gem.10000";
        string gem20000 = "android.gem.20000";
        string gem30000 = "android.gem.30000";
        string gem50000 = "android.gem.50000";
		if(csPay.Inst.isInited)
		{
			payLbls[0].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem1000).price;
			payLbls[1].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem5000).price;
			payLbls[2].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem10000).price;
			payLbls[3].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem20000).price;
			payLbls[4].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem30000).price;
			payLbls[5].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(gem50000).price;
		}
	}
	
	/// <summary>
	/// Builds the stat panel. It starts from base stats, adds flat per-level upgrade gains, then
	/// applies each ring and neck slot separately, so two identical items stack. For example, base
	/// atk 10, arm level 2 with ArmAtAmt 3 and sword level 1 with SwdAtAmt 5 gives 21. One ring id
	/// 4 makes it RoundToInt(27.3) = 27, and a second ring id 4 makes it RoundToInt(35.1) = 35.
	/// </summary>
	public void DisplayCharaInfo()
	{
		int hp = csData.Inst.BasicHP;
		int mp = csData.Inst.BasicSp;
		int atk = csData.Inst.BasicAt;
		int df = csData.Inst.BasicDf;
		int lck = csData.Inst.BasicLk;
		
		float cri = 0, avoid = 0;
		// Starting knock-back values before neck items add to them.
		float knockPow = 2, knockRes = 6;
		
		int ring0_equip = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
		int neck0_equip = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
		int ring1_equip = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
		int neck1_equip = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
		int magic0_equip = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
		int magic1_equip = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
		int power0_equip = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
		int power1_equip = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);
		int lh = csData.Inst.GetInt(csWords.LEVEL_HEAD);
		int lt = csData.Inst.GetInt(csWords.LEVEL_TORSO);
		int la = csData.Inst.GetInt(csWords.LEVEL_ARM);
		int ll = csData.Inst.GetInt(csWords.LEVEL_LEG);
		int ls = csData.Inst.GetInt(csWords.LEVEL_SWORD);
		
		hp += lt * csData.Inst.TorsoHpAmt;
		atk += la * csData.Inst.ArmAtAmt + ls * csData.Inst.SwdAtAmt;
		df += ll * csData.Inst.LegDfAmt;
		
		// Collects effects that have no stat line; they are appended after the stat block.
		string etc = string.Empty;
		// ring
		if(ring0_equip == 1)
		{
			cri += 20;
		}
		else if(ring0_equip == 4)
		{
			// The percentage boosts run after all flat additions, so they also scale the level
			// gains.
			atk = Mathf.RoundToInt(atk*1.3f);
		}
		else if(ring0_equip == 5)
		{
			df = Mathf.RoundToInt(df*1.3f);
		}
		else if(ring0_equip == 2)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]critical damage[-] +50%\r\n" : "[CC2EFA]치명타 피해[-] +50%\r\n";
		}
		else if(ring0_equip == 3)
		{
			lck += 5;
		}
		else if(ring0_equip == 6)
		{
			avoid += 20;
		}
		else if(ring0_equip == 7)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]randomly cast a magic when cast the magic[-]\r\n" : "[CC2EFA]마법 사용시 알려진 마법을 확률적으로 시전[-]\r\n";
		}
		
		if(ring1_equip == 1)
		{
			cri += 20;
		}
		else if(ring1_equip == 4)
		{
			atk = Mathf.RoundToInt(atk*1.3f);
		}
		else if(ring1_equip == 5)
		{
			df = Mathf.RoundToInt(df*1.3f);
		}
		else if(ring1_equip == 2)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]critical damage[-] +50%\r\n" : "[CC2EFA]치명타 피해[-] +50%\r\n";
		}
		else if(ring1_equip == 3)
		{
			lck += 5;
		}
		else if(ring1_equip == 6)
		{
			avoid += 20;
		}
		else if(ring1_equip == 7)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]randomly cast a magic when cast the magic[-]\r\n" : "[CC2EFA]마법 사용시 알려진 마법을 확률적으로 시전[-]\r\n";
		}
		// neck
		if(neck0_equip == 1)
		{
			knockPow += 1;
		}
		else if(neck0_equip == 2)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]magic power[-] +30%\r\n" : "[CC2EFA]마법 공격력[-] +30%\r\n";
		}
		else if(neck0_equip == 3)
		{
			mp += 50;
		}
		else if(neck0_equip == 4)
		{
			knockRes += 4;
		}
		else if(neck0_equip == 5)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]damage reduced by[-] 10%\r\n" : "[CC2EFA]피해 감소[-] 10%\r\n";
		}
		else if(neck0_equip == 6)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]duration of berserker[-] x2\r\n" : "[CC2EFA]버서커 지속 시간[-] x2\r\n";
		}
		else if(neck0_equip == 7)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]berserker charging rate[-] x2\r\n" : "[CC2EFA]버서커 충전율[-] 두배\r\n";
		}
		
		if(neck1_equip == 1)
		{
			knockPow += 1;
		}
		else if(neck1_equip == 2)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]magic power[-] +30%\r\n" : "[CC2EFA]마법 공격력[-] +30%\r\n";
		}
		else if(neck1_equip == 3)
		{
			mp += 50;
		}
		else if(neck1_equip == 4)
		{
			knockRes += 4;
		}
		else if(neck1_equip == 5)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]damage reduced by[-] 10%\r\n" : "[CC2EFA]피해 감소[-] 10%\r\n";
		}
		else if(neck1_equip == 6)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]duration of berserker[-] x2\r\n" : "[CC2EFA]버서커 지속 시간[-] 두배\r\n";
		}
		else if(neck1_equip == 7)
		{
			etc += Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[CC2EFA]berserker charging rate[-] x2\r\n" : "[CC2EFA]버서커 충전율[-] 두배\r\n";
		}
		
		// Crit and avoid rates both include luck, so lck 5 with one ring id 1 shows 25% crit and
		// 5% avoid. The bracketed hex codes are NGUI colour tags closed by [-].
		charaInfoLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "[58FA58]hp[-] " + hp + "\r\n[58FA58]mp[-] " + mp + "\r\n[FE2E2E]atk[-] " + atk + 
			"\r\n[5882FA]def[-] " + df + "\r\n[FE2E9A]lck[-] " + lck + "\r\n[ffff00]critical rate[-] " + (lck + cri) + 
				"%\r\n[ffff00]avoid rate[-] " + (lck + avoid) + "%\r\n[ffff00]knock-Back power[-] " + knockPow + 
				"\r\n[ffff00]knock-back resistance[-] " + knockRes + "\r\n"
				: 
			"[58FA58]체력[-] " + hp + "\r\n[58FA58]마력[-] " + mp + "\r\n[FE2E2E]공격력[-] " + atk + 
			"\r\n[5882FA]방어력[-] " + df + "\r\n[FE2E9A]행운[-] " + lck + "\r\n[ffff00]치명타율[-] " + (lck + cri) + 
				"%\r\n[ffff00]회피율[-] " + (lck + avoid) + "%\r\n[ffff00]넉백 파워[-] " + knockPow + 
				"\r\n[ffff00]넉백 저항[-] " + knockRes + "\r\n";
		charaInfoLbl.text += etc;
		
		// The equipped ids double as sprite suffixes, so an empty slot uses the "0" sprite of each
		// prefix.
		ring0IconSpr.SetSprite(ringStr + ring0_equip);
		neck0IconSpr.SetSprite(neckStr + neck0_equip);
		ring1IconSpr.SetSprite(ringStr + ring1_equip);
		neck1IconSpr.SetSprite(neckStr + neck1_equip);
		
		skl0IconSpr.SetSprite(skillStr + magic0_equip);
		skl1IconSpr.SetSprite(skillStr + magic1_equip);
		
		pwr0IconSpr.SetSprite(powerStr + power0_equip);
		pwr1IconSpr.SetSprite(powerStr + power1_equip);
		
		headIconSpr.SetSprite(GetHeadSprite(lh));
		torsoIconSpr.SetSprite(GetTorsoSprite(lt));
		armIconSpr.SetSprite(GetArmSprite(la));
		legIconSpr.SetSprite(GetLegSprite(ll));
		swdIconSpr.SetSprite(GetSwordSprite(ls));
		
		// Receives the sum of the five body and sword levels.
		csData.Inst.LevelCheck(lh+lt+la+ll+ls);
	}
	//=========================================================
	void Update()
	{
		// All three open states close the same way: clear quit, return to IDLE, then play sound 0.
		switch(lState)
		{
		case LOBBY_STATE.IDLE:
			break;
			
		case LOBBY_STATE.CHARA:
			if(Input.GetKeyDown(KeyCode.Escape) || quit)
			{
				quit = false;
				lState = LOBBY_STATE.IDLE;
				charaBox.SetActive(false);
				PlaySound(0, 1f);
			}
			break;
			
		case LOBBY_STATE.SETTING:
			if(Input.GetKeyDown(KeyCode.Escape) || quit)
			{
				quit = false;
				lState = LOBBY_STATE.IDLE;
				settingBox.SetActive(false);
				PlaySound(0, 1f);
			}
			break;
			
		case LOBBY_STATE.ACHIEVE:
			if(Input.GetKeyDown(KeyCode.Escape) || quit)
			{
				quit = false;
				lState = LOBBY_STATE.IDLE;
				// The achievements box is moved back up to local Y 1000 rather than hidden,
				// undoing OpenAchievementBox.
				LeanTween.moveLocalY(achieveBox, 1000f, 0.01f);
				PlaySound(0, 1f);
			}
			break;
		}
	}
	//=========================================================
	public void GoldUpdate()
	{
		// "n0" adds group separators and drops decimals, so 12345 shows as 12,345 under a
		// comma-grouping culture.
		goldLbl.text = csData.Inst.gold.ToString("n0");
	}
	public void GemUpdate()
	{
		gemLbl.text = csData.Inst.gem.ToString("n0");
	}
	/// <summary>
	/// Updates the in-memory count first, then stores it, shows the award banner and refreshes the
	/// label.
	/// </summary>
	public void AddGems(int amount)
	{
		csData.Inst.gem += amount;
		csData.Inst.Set(csWords.GEM, csData.Inst.gem);
		Inst.DisplayAward("redgem", amount);
		Inst.GemUpdate();
	}
	public void AddGold(int amount)
	{
		csData.Inst.gold += amount;
		// Gold is passed to the store as a float.
		csData.Inst.Set(csWords.GOLD, (float)csData.Inst.gold);
		Inst.DisplayAward("gold", amount);
		Inst.GoldUpdate();
	}
	public void ButtonClick()
	{
		PlaySound(1, 1f);
	}
	public void ButtonNot()
	{
		PlaySound(2, 1f);
	}
	public void PlaySound(int id, float vol)
	{
		// The caller's volume is scaled by the global SFX volume, so vol 1 with SfxVol 0.6 plays
		// at 0.6.
		sfxSc.PlaySound(id, false, vol*csData.Inst.SfxVol);
	}
	public void QuitBtn()
	{
		quit = true;
	}
	/// <summary>
	/// The quit box opens after a 0.1 s delay through a coroutine started by name. Unless popup ads
	/// were removed, an interstitial is shown and wantToExit is set.
	/// </summary>
	public void ExitGame(GameObject go)
	{
		StartCoroutine("OpenQuitBox", go);
		// google admob
		if(!csData.Inst.GetBool(csWords.AD_POPUP_REMOVED)) {
			csAdManager.Inst.wantToExit = true;
			csAdManager.Inst.ShowInterstitialAd();
		}
	}
	IEnumerator OpenQuitBox(GameObject go)
	{
		yield return new WaitForSeconds(0.1f);
		go.SetActive(true);
	}
	public void QuitYes()
	{
		// With popup ads active, the app quits only after the ad manager sets isCloseReady; until
		// then a Yes tap does nothing.
		if(csData.Inst.GetBool(csWords.AD_POPUP_REMOVED)) {
			Application.Quit();
		} else {
			if(csAdManager.Inst.isCloseReady) Application.Quit();
		}
	}
	public void QuitNo(GameObject go)
	{
		// google admob
		csAdManager.Inst.wantToExit = false;
		csAdManager.Inst.isCloseReady = false;
		go.SetActive(false);
	}
	/// <summary>
	/// For Korean only, a story scene named after the STORY index loads when the wave threshold for
	/// that index is met: 0 always, 1 from wave 200, 2 from wave 500. With STORY 1, wave 250 loads
	/// scene "1", while wave 150 falls through to the battle route. Otherwise the target scene name
	/// is stored and the "load" scene is opened.
	/// </summary>
	public void BattleBtn()
	{
		// google admob
		csAdManager.Inst.BannerDestroy();

		if (Linguist.Inst.currentLanguage == LanguageUID.KOREAN) {
			int wholeWave = csData.Inst.GetInt(csWords.STORY);
			
			if(csData.Inst.wave >= 0 && wholeWave == 0) {
				Application.LoadLevel(wholeWave.ToString());
				return;
			} else if(csData.Inst.wave >= 200 && wholeWave == 1) {
				Application.LoadLevel(wholeWave.ToString());
				return;
			} else if(csData.Inst.wave >= 500 && wholeWave == 2) {
				Application.LoadLevel(wholeWave.ToString());
				return;
			}
		}
		csData.Inst.sceneName = "battle";
		Application.LoadLevel("load");
	}
	public void SettingBtn()
	{
		lState = LOBBY_STATE.SETTING;
		settingBox.SetActive(true);
	}
	public void WatchVideoAD()
	{
		// Nothing happens unless the ad manager reports a reward ad is ready.
		if(csAdManager.Inst.GetReadyToReward()) csAdManager.Inst.ShowRewardAd();
	}
	/// <summary>
	/// Keeps the in-memory flag, the icon and the stored value in step; a stored true means muted.
	/// </summary>
	public void SFXSpeaker()
	{
		if(csData.Inst.isSFXMute)
		{
			csData.Inst.isSFXMute = false;
			sfxSpr.spriteName = "audioOn";
			csData.Inst.Set(csWords.SFX, false);
		}
		else
		{
			csData.Inst.isSFXMute = true;
			sfxSpr.spriteName = "audioOff";
			csData.Inst.Set(csWords.SFX, true);
		}
	}
	/// <summary>
	/// Same toggle as SFXSpeaker, and it also starts or stops music playback.
	/// </summary>
	public void MusicSpeaker()
	{
		if(csData.Inst.isMscMute)
		{
			csData.Inst.isMscMute = false;
			mscSpr.spriteName = "musicOn";
			csMusic.Inst.TurnOn();
			csData.Inst.Set(csWords.MUSIC, false);
		}
		else
		{
			csData.Inst.isMscMute = true;
			mscSpr.spriteName = "musicOff";
			csMusic.Inst.TurnOff();
			csData.Inst.Set(csWords.MUSIC, true);
		}
	}
	public void SfxVolumeUp()
	{
		// Steps of 0.2; no clamping happens here, and the bar simply mirrors whatever SfxVol
		// holds.
		csData.Inst.SfxVol += 0.2f;
		sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
	}
	public void SfxVolumeDown()
	{
		csData.Inst.SfxVol -= 0.2f;
		sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
	}
	/// <summary>
	/// Pending learn messages are shown once and then cleared. If both are pending, the magic
	/// message overwrites the berserk one in the same label. The character panel then opens.
	/// </summary>
	public void SelectRoom()
	{
		if(csData.Inst.learnBerserkEvent)
		{
			csData.Inst.learnBerserkEvent = false;
			ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
		}
		if(csData.Inst.learnMagicEvent)
		{
			csData.Inst.learnMagicEvent = false;
			ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
		}
		lState = LOBBY_STATE.CHARA;
		charaBox.SetActive(true);
	}
	
	/// <summary>
	/// The left text shows the total gain and the right text the gain for the next level. At lvl 3
	/// with first 10, it shows level 3 to 4, "30" and "+10".
	/// </summary>
	public void ShowUpgradeInfo(int lvl, int first, string str)
	{
		InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetMaxHeadLevelLetter() + "\r\n" + str + (lvl*first), "\r\n" + str + "+" + first); 
	}
	public void ShowHead(int lvl)
	{
		InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetHeadLevelLetter(), string.Empty);
	}
	//=========================================================
	public void SelectHead()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.HEAD;
		int lvl = csData.Inst.GetInt(csWords.LEVEL_HEAD);
		// Only the head icon is offset, by -24 units vertically; the other body parts use 0 and
		// show the "empty" inventory sprite.
		SetTapIcons(GetHeadSprite(lvl), -24, "empty");
		ShowHead(lvl);
		csInventory.Inst.UpgradeCostUpdate(lvl);
	}
	public void SelectTorso()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.TORSO;
		int lvl = csData.Inst.GetInt(csWords.LEVEL_TORSO);
		SetTapIcons(GetTorsoSprite(lvl), 0, "empty");
		ShowUpgradeInfo(lvl, csData.Inst.TorsoHpAmt, csInfo.Inst.GetHpLetter());
		csInventory.Inst.UpgradeCostUpdate(lvl);
	}
	public void SelectArm()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.ARM;
		int lvl = csData.Inst.GetInt(csWords.LEVEL_ARM);
		SetTapIcons(GetArmSprite(lvl), 0, "empty");
		ShowUpgradeInfo(lvl, csData.Inst.ArmAtAmt, csInfo.Inst.GetAtkLetter());
		csInventory.Inst.UpgradeCostUpdate(lvl);
	}
	public void SelectLeg()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.LEG;
		int lvl = csData.Inst.GetInt(csWords.LEVEL_LEG);
		SetTapIcons(GetLegSprite(lvl), 0, "empty");
		ShowUpgradeInfo(lvl, csData.Inst.LegDfAmt, csInfo.Inst.GetDefLetter());
		csInventory.Inst.UpgradeCostUpdate(lvl);
	}
	public void SelectSword()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.SWORD;
		int lvl = csData.Inst.GetInt(csWords.LEVEL_SWORD);
		SetTapIcons(GetSwordSprite(lvl), 0, "empty");
		// Reaches the final branch of ShowUpgradeInfo(int) because istate is SWORD, so it shows
		// sword attack per level.
		ShowUpgradeInfo(lvl);
		csInventory.Inst.UpgradeCostUpdate(lvl);
	}
	
	public void SelectSkill0()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.MAGIC0;
		int skl_equip = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
		// The skill's level is stored per skill id under LEVEL_SKILL combined with the id, not per
		// slot.
		int skl_lv = csData.Inst.GetInt(csWords.LEVEL_SKILL+skl_equip);
		SetTapIcons(skillStr+skl_equip, 0, skillStr+skl_equip);
		ShowUpgradeInfo(skl_equip, skl_lv);
		csInventory.Inst.UpgradeCostUpdate(skl_lv);
		csInventory.Inst.ShowItemInTheInventory();
	}
	public void SelectSkill1()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.MAGIC1;
		int skl_equip = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
		int skl_lv = csData.Inst.GetInt(csWords.LEVEL_SKILL+skl_equip);
		SetTapIcons(skillStr+skl_equip, 0, skillStr+skl_equip);
		ShowUpgradeInfo(skl_equip, skl_lv);
		csInventory.Inst.UpgradeCostUpdate(skl_lv);
		csInventory.Inst.ShowItemInTheInventory();
	}
	public void SelectPower0()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.POWER0;
		int power_equip = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
		SetTapIcons(powerStr+power_equip, 0, powerStr+power_equip);
		csInventory.Inst.ShowItemInTheInventory();
		// Rings, necks and powers have no level, so the cost view is given 0.
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(power_equip);
	}
	public void SelectPower1()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.POWER1;
		int power_equip = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);
		SetTapIcons(powerStr+power_equip, 0, powerStr+power_equip);
		csInventory.Inst.ShowItemInTheInventory();
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(power_equip);
	}
	
	public void SelectRing()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.RING0;
		int ring_equip = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
		SetTapIcons(ringStr+ring_equip, 0, ringStr+ring_equip);
		csInventory.Inst.ShowItemInTheInventory();
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(ring_equip);
	}
	public void SelectRing1()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.RING1;
		int ring_equip = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
		SetTapIcons(ringStr+ring_equip, 0, ringStr+ring_equip);
		csInventory.Inst.ShowItemInTheInventory();
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(ring_equip);
	}
	public void SelectNeck()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.NECK0;
		int neck_equip = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
		SetTapIcons(neckStr+neck_equip, 0, neckStr+neck_equip);
		csInventory.Inst.ShowItemInTheInventory();
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(neck_equip);
	}
	public void SelectNeck1()
	{
		csInventory.Inst.InitInventory();
		istate = ITEM_STATE.NECK1;
		int neck_equip = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
		SetTapIcons(neckStr+neck_equip, 0, neckStr+neck_equip);
		csInventory.Inst.ShowItemInTheInventory();
		csInventory.Inst.UpgradeCostUpdate(0);
		ShowUpgradeInfo(neck_equip);
	}
	
	/// <summary>
	/// str0 is the tab icon, i its vertical local offset, and str1 the inventory icon.
	/// </summary>
	void SetTapIcons(string str0, int i, string str1)
	{
		equipTapIconSpr.SetSprite(str0);
		equipTapIconTf.localPosition = Vector3.up*i;
		inventoryIconSpr.SetSprite(str1);
	}
	
	void InsertInfomationText(string str0, string str1, string str2, string str3)
	{
		leftLvLbl.text = str0;
		rightLvLbl.text = str1;
		leftTextLbl.text = str2;
		rightTextLbl.text = str3;
	}
	
	/// <summary>
	/// Id 0 is an empty slot and clears the text. Ids 3, 4 and 6 show a multiplier of 1 + lvl ×
	/// power × 0.01, so power 10 at lvl 5 shows 1.5 with a step of +0.1. Other ids show a flat lvl
	/// × power, so 50 with a step of +10.
	/// </summary>
	public void ShowUpgradeInfo(int id, int lvl)
	{
		// magic
		if(id == 0)
		{
			InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
		}
		else if(id == 3)
		{
			InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetDurationLetter() + (1f + lvl*csData.Inst.GetMagicPower(id)*0.01f), "\r\n" + csInfo.Inst.GetDurationLetter() + "+" + csData.Inst.GetMagicPower(id)*0.01f);
		}
		else if(id == 4)
		{
			InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetChanceLetter() + (1f + lvl*csData.Inst.GetMagicPower(id)*0.01f), "\r\n" + csInfo.Inst.GetChanceLetter() + "+" + csData.Inst.GetMagicPower(id)*0.01f);
		}
		else if(id == 6)
		{
			InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetFactorLetter() + (1f + lvl*csData.Inst.GetMagicPower(id)*0.01f), "\r\n" + csInfo.Inst.GetFactorLetter() + "+" + csData.Inst.GetMagicPower(id)*0.01f);
		}
		else
		{
			InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetPowerLetter() + (lvl*csData.Inst.GetMagicPower(id)), "\r\n" + csInfo.Inst.GetPowerLetter() + "+" + csData.Inst.GetMagicPower(id)); 
		}
	}
	/// <summary>
	/// For ring, neck and power slots the argument is the equipped item id, and 0 clears the text;
	/// any other istate treats it as a sword level.
	/// </summary>
	public void ShowUpgradeInfo(int lvl)
	{
		// ring, neck
		if(istate == ITEM_STATE.RING0 || istate == ITEM_STATE.RING1)
		{
			if(lvl == 0)
			{
				InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
			}
			else
			{
				InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetRingExplication(lvl), string.Empty);
			}
		}
		else if(istate == ITEM_STATE.NECK0 || istate == ITEM_STATE.NECK1)
		{
			if(lvl == 0)
			{
				InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
			}
			else
			{
				InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetNeckExplication(lvl), string.Empty);
			}
		}
		else if(istate == ITEM_STATE.POWER0 || istate == ITEM_STATE.POWER1)
		{
			if(lvl == 0)
			{
				InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
			}
			else
			{
				InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetBerserkerExplication(lvl), string.Empty);
			}
		}
		else
		{
			InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl, csInfo.Inst.GetLevelLetter() + (lvl+1), csInfo.Inst.GetAtkLetter() + (lvl*csData.Inst.SwdAtAmt), csInfo.Inst.GetAtkLetter() + "+" + csData.Inst.SwdAtAmt); 
		}
	}
	//=========================================================
	public void ShowInfoMessege(string str)
	{
		infoLbl.text = str;
		infoLbl.gameObject.SetActive(true);
		StartCoroutine("InitHideInfoMessege");
	}
	IEnumerator InitHideInfoMessege()
	{
		// Stops a pending hide before starting a new one, so an earlier timer cannot hide this
		// message early; both are started by name, which StopCoroutine by string requires.
		StopCoroutine("HideInfoMessege");
		yield return new WaitForEndOfFrame();
		StartCoroutine("HideInfoMessege");
	}
	IEnumerator HideInfoMessege()
	{
		yield return new WaitForSeconds(1f);
		infoLbl.gameObject.SetActive(false);
	}
	/// <summary>
	/// Cancels any running tween on the banner and drops it from local Y 1000 to 0 over 0.5 s.
	/// InitReturnAward then restarts the one-second hold, after which ReturnAward lifts it back and
	/// EndAward hides it, so quick repeats keep the banner visible.
	/// </summary>
	public void DisplayAward(string str, int amount)
	{
		GameObject go = awardLbl.gameObject;
		Transform tr = awardLbl.transform;
		LeanTween.cancel(go);
		go.SetActive(true);
		tr.localPosition = Vector3.up*1000f;
		awardSpr.spriteName = str;
		awardLbl.text = amount.ToString();
		LeanTween.moveLocalY(go, 0f, 0.5f).setEase(LeanTweenType.easeSpring);
		StartCoroutine("InitReturnAward");
	}
	IEnumerator InitReturnAward()
	{
		StopCoroutine("ReturnAward");
		yield return new WaitForEndOfFrame();
		StartCoroutine("ReturnAward");
	}
	IEnumerator ReturnAward()
	{
		yield return new WaitForSeconds(1f);
		LeanTween.moveLocalY(awardLbl.gameObject, 1000f, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(EndAward);
	}
	void EndAward()
	{
		awardLbl.gameObject.SetActive(false);
	}

	public void CreditBtn(GameObject go)
	{
		// Starts the panel loop; see Crediting.
		StartCoroutine(Crediting(go));
	}
	/// <summary>
	/// The panel opens and then hides on the next tap, which ends the loop.
	/// </summary>
	IEnumerator Crediting(GameObject go)
	{
		go.SetActive(true);
		while(true)
		{
			// Waits a frame before checking, so the tap that opened the panel cannot close it in
			// the same frame.
			yield return null;
			if(Input.GetMouseButtonDown(0))
			{
				go.SetActive(false);
				yield break;
			}
		}
	}

	public void BuyGem(GameObject go)
	{
        string gem1000 =  "android.gem.1000";
        string gem5000 =  "android.gem.5000";
        string gem10000 = "android.gem.10000";
        string gem20000 = "android.gem.20000";
        string gem30000 = "android.gem.30000";
        string gem50000 = "android.gem.50000";

        // The button's GameObject name must be a number: names 0 to 5 pick a product, other
        // numbers do nothing, and non-numeric names make int.Parse throw.
        int id = int.Parse(go.name);
		switch(id)
		{
		case 0: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem1000);
			break;
		case 1: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem5000);
			break;
		case 2: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem10000);
			break;
		case 3: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem20000);
			break;
		case 4: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem30000);
			break;
		case 5: SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(gem50000);
			break;
		}
	}

	/// <summary>
	/// Slides the box to local Y 160 almost at once; Update's ACHIEVE case moves it back.
	/// </summary>
	public void OpenAchievementBox()
	{
		lState = LOBBY_STATE.ACHIEVE;
		LeanTween.moveLocalY(achieveBox, 160f, 0.01f);
	}

	public void Achievement()
	{
		csGooglePlay.Inst.ShowAchievement();
	}

	/// <summary>
	/// Opens the achievements UI at the end of the current frame.
	/// </summary>
	IEnumerator Ach()
	{
		yield return new WaitForEndOfFrame();
		csGooglePlay.Inst.ShowAchievement();
	}
	
	public void Leaderboard()
	{
		csGooglePlay.Inst.ShowLeaderBoards();
	}

	/// <summary>
	/// Sprites are numbered four per evolution tier, tier = floor(lvl / LvlPerEvo), and head takes
	/// offset 0. With LvlPerEvo 10 and lvl 25, the tier is 2, so head is "8", torso "9", arm "10"
	/// and leg "11".
	/// </summary>
	public string GetHeadSprite(int lvl)
	{
		int ii = Mathf.FloorToInt((float)lvl/csData.Inst.LvlPerEvo)*4;
		return ii.ToString();
	}
	public string GetTorsoSprite(int lvl)
	{
		int ii = Mathf.FloorToInt((float)lvl/csData.Inst.LvlPerEvo)*4;
		return (ii+1).ToString();
	}
	public string GetArmSprite(int lvl)
	{
		int ii = Mathf.FloorToInt((float)lvl/csData.Inst.LvlPerEvo)*4;
		return (ii+2).ToString();
	}
	public string GetLegSprite(int lvl)
	{
		int ii = Mathf.FloorToInt((float)lvl/csData.Inst.LvlPerEvo)*4;
		return (ii+3).ToString();
	}
	public string GetSwordSprite(int lvl)
	{
		// Swords use one sprite per tier, so lvl 25 with LvlPerEvo 10 gives "swd2".
		int ii = Mathf.FloorToInt((float)lvl/csData.Inst.LvlPerEvo);
		return "swd" + ii;
	}
}
