/*
 * Holds the game's balance constants, runtime counters and settings, and stores persistent values
 * through ObscuredPrefs. Awake sets the prefs crypto key and language, applies one-time defaults,
 * then loads the saved counters and volumes into fields. LevelCheck, WaveCheck and DeathCheck
 * compare progress against fixed thresholds and grant one item per call by writing a quantity of 1
 * to prefs. A pending itemEvent blocks every check until it is cleared. Other scripts reach the
 * single instance through Inst.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csData : MonoBehaviour {
	/// <summary>
	/// Found lazily with FindObjectOfType on first access and cached; Inst returns null if no
	/// csData exists in the loaded scene.
	/// </summary>
	static csData inst;
	public static csData Inst{
		get{
			if(inst == null){
				inst = FindObjectOfType<csData>();
			}
			return inst;
		}
	}

	public int WavePerStage{
		get{
			return wavePerStage;
		}
	}
	/// <summary>
	/// Also the tier-1 wave threshold in WaveCheck, so changing it moves when the first neck item
	/// unlocks.
	/// </summary>
	const int wavePerStage = 25;
	public int LvlPerEvo{
		get{
			return lvlPerEvo;
		}
	}
	const int lvlPerEvo = 10;

	public int BasicHP{
		get{
			return basicHp;
		}
	}
	/// <summary>
	/// Base stats are ObscuredInt in memory but exposed as plain int through implicit conversion.
	/// </summary>
	ObscuredInt basicHp = 150;
	public int BasicSp{
		get{
			return basicSp;
		}
	}
	ObscuredInt basicSp = 150;
	public int BasicAt{
		get{
			return basicAt;
		}
	}
	ObscuredInt basicAt = 14;
	public int BasicDf{
		get{
			return basicDf;
		}
	}
	ObscuredInt basicDf = 6;
	public int BasicLk{
		get{
			return basicLk;
		}
	}
	ObscuredInt basicLk = 5;


	public int TorsoHpAmt{
		get{
			return torsoHpAmt;
		}
	}
	ObscuredInt torsoHpAmt = 61;
	public int ArmAtAmt{
		get{
			return armAtAmt;
		}
	}
	ObscuredInt armAtAmt = 5;
	public int LegDfAmt{
		get{
			return legDfAmt;
		}
	}
	ObscuredInt legDfAmt = 3;
	public int SwdAtAmt{
		get{
			return swdAtAmt;
		}
	}
	ObscuredInt swdAtAmt = 6;
	/// <summary>
	/// Ring, neck and power counts have no accessor; GetNumberOfItem is the only reader.
	/// </summary>
	ObscuredInt numOfRing = 7;
	ObscuredInt numOfNeck = 7;
	public int Pet0Pwr{
		get{
			return pet0Pwr;
		}
	}
	ObscuredInt pet0Pwr = 30;
	public int Pet1Pwr{
		get{
			return pet1Pwr;
		}
	}
	ObscuredInt pet1Pwr = 35;
	public int Pet2Pwr{
		get{
			return pet2Pwr;
		}
	}
	ObscuredInt pet2Pwr = 37;
	ObscuredInt numOfPower = 7;
	ObscuredInt numOfMagic = 6;
	//스킬파워 수치
	ObscuredInt skl1PwrAmt = 15;
	/// <summary>
	/// Read only by GetMagicPower, which maps skill ids 1 to 6 onto these fields.
	/// </summary>
	ObscuredInt skl2PwrAmt = 30;
	ObscuredInt skl5PwrAmt = 20;
	ObscuredInt skl3PwrAmt = 1;
	ObscuredInt skl4PwrAmt = 2;
	ObscuredInt skl6PwrAmt = 1;
	public int NumOfMagic{
		get{
			return numOfMagic;
		}
	}
	/// <summary>
	/// Pet chances are fractions, so 0.05f means 5 percent.
	/// </summary>
	ObscuredFloat pet0Chance = 0.05f;
	ObscuredFloat pet1Chance = 0.07f;
	ObscuredFloat pet2Chance = 0.1f;
	public float Pet0Chance{
		get{
			return pet0Chance;
		}
	}
	public float Pet1Chance{
		get{
			return pet1Chance;
		}
	}
	public float Pet2Chance{
		get{
			return pet2Chance;
		}
	}
	public float ChanceTokey{
		get{
			return chanceTokey;
		}
	}
	float chanceTokey = 0.17f;
	public float ChanceToHp{
		get{
			return chanceToHp;
		}
	}
	float chanceToHp = 0.25f;
	public float ChanceToBox{
		get{
			return chanceToBox;
		}
	}
	float chanceToBox = 0.75f;
	//인게임에서 할건지 말건지 이벤트 체크
	[HideInInspector]
	public bool itemEvent = false;
	//스킬 배우는 이벤트
	[HideInInspector]
	public bool learnMagicEvent = false;
	[HideInInspector]
	public bool learnBerserkEvent = false;
	//sfx on off
	[HideInInspector]
	public bool isSFXMute;
	[HideInInspector]
	public bool isMscMute;
	[HideInInspector]
	public string itemString;

	/// <summary>
	/// Loaded raw from prefs in Awake without clamping; only the MscVol setter clamps.
	/// </summary>
	float mscVol;
	public float MscVol{
		get{
			return mscVol;
		}
		// Clamps to 0..1 before persisting, so assigning 1.3 stores 1 and assigning -0.2 stores 0;
		// every set writes to prefs immediately.
		set{
			mscVol = value;
			if(mscVol <= 0f){
				mscVol = 0f;
			}else if(mscVol >= 1f){
				mscVol = 1f;
			}

			Set(csWords.MUSIC_VOL, mscVol);
		}
	}
	float sfxVol;
	public float SfxVol{
		get{
			return sfxVol;
		}
		// Same clamp-and-save rule as MscVol, stored under the SFX_VOL key.
		set{
			sfxVol = value;
			if(sfxVol <= 0f){
				sfxVol = 0f;
			}else if(sfxVol >= 1f){
				sfxVol = 1f;
			}

			Set(csWords.SFX_VOL, sfxVol);
		}
	}

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxLimitLevel;
	[HideInInspector]
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gem;
	[HideInInspector]
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt wave;
	[HideInInspector]
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong gold;
	[HideInInspector]
	public int kill;
	[HideInInspector]
	public int completeTimes;
	[HideInInspector]
	public int bosskill;
	public float adTime;
	public string sceneName;

	/// <summary>
	/// The steps must run in this order: the crypto key is set before any prefs read, the wipe and
	/// defaults run before values are loaded, and the fields are filled last.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(gameObject);

		// Ties the prefs encryption to this device's identifier, so reads only decode values
		// written with the same key.
		ObscuredPrefs.SetNewCryptoKey(SystemInfo.deviceUniqueIdentifier);
		if(Application.systemLanguage == SystemLanguage.Korean){
			Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
		}else{
			Linguist.Inst.SetLanguage(LanguageUID.ENGLISH);
		}

		// Without the TUTORIAL flag every stored pref is erased, so INITIALIZE then reads 0 and
		// both default passes below run.
		if(!GetBool("TUTORIAL")){
			ObscuredPrefs.DeleteAll();
		}
		// INITIALIZE works as a stepwise schema version: a fresh install goes 0 to 1 to 2 in one
		// Awake, while one already at 1 runs only Default2.
		if(GetInt("INITIALIZE") == 0){
			Set("INITIALIZE", 1);
			Default1();
		}
		if(GetInt("INITIALIZE") == 1){
			Set("INITIALIZE", 2);
			Default2();
		}

		// Gold has been stored as a float since Default2, so it is read with GetFloat and cast to
		// long.
		gold = (long)GetFloat(csWords.GOLD);
		gem = GetInt(csWords.GEM);
		kill = GetInt(csWords.KILL);
		wave = GetInt(csWords.WAVE);
		completeTimes = GetInt(csWords.COMPLETE);
		isSFXMute = GetBool(csWords.SFX);
		sfxVol = GetFloat(csWords.SFX_VOL);
		isMscMute = GetBool(csWords.MUSIC);
		mscVol = GetFloat(csWords.MUSIC_VOL);
	}
	/// <summary>
	/// Starting values for a fresh save: full volumes, pet 0 owned, and the slot and ad flags set
	/// to true.
	/// </summary>
	void Default1(){
		Set(csWords.MUSIC_VOL, 1f);
		Set(csWords.SFX_VOL, 1f);
		Set(csWords.PET + 0, true);
		//스킬 슬롯 추가 구매여부
		Set(csWords.SKILL_SLOT_ADD, true);
		//배너광고삭제
		Set(csWords.AD_BANNER_REMOVED, true);
		//전면광고삭제
		Set(csWords.AD_POPUP_REMOVED, true);
	}
	/// <summary>
	/// Moves gold from an int entry to a float entry under the same key; after this, gold must be
	/// read with GetFloat.
	/// </summary>
	void Default2(){
		long savedGold = GetInt(csWords.GOLD);
		Set(csWords.GOLD, (float)savedGold);
	}
	void Start(){
	
	}

	/// <summary>
	/// The count depends on the lobby's current item state, and slots 0 and 1 of each kind share
	/// one count; any other state returns 0.
	/// </summary>
	public int GetNumberOfItem(){
		switch(csLobbyManager.Inst.istate){
		case csLobbyManager.ITEM_STATE.NECK0:
			return numOfNeck;
		case csLobbyManager.ITEM_STATE.RING0:
			return numOfRing;
		case csLobbyManager.ITEM_STATE.NECK1:
			return numOfNeck;
		case csLobbyManager.ITEM_STATE.RING1:
			return numOfRing;
		case csLobbyManager.ITEM_STATE.MAGIC0:
			return numOfMagic;
		case csLobbyManager.ITEM_STATE.MAGIC1:
			return numOfMagic;
		case csLobbyManager.ITEM_STATE.POWER0:
			return numOfPower;
		case csLobbyManager.ITEM_STATE.POWER1:
			return numOfPower;
		default:
			return 0;
		}
	}
	/// <summary>
	/// Ids outside 1 to 6 return 0.
	/// </summary>
	public int GetMagicPower(int id){
		switch(id){
		case 1:
			return skl1PwrAmt;
		case 2:
			return skl2PwrAmt;
		case 3:
			return skl3PwrAmt;
		case 4:
			return skl4PwrAmt;
		case 5:
			return skl5PwrAmt;
		case 6:
			return skl6PwrAmt;
		default:
			return 0;
		}
	}
	/// <summary>
	/// Runs the magic check first, then the power check, so a single level-up can grant one item of
	/// each kind.
	/// </summary>
	public void LevelCheck(int lvl){
		MagicCheck(lvl);
		BerserkerCheck(lvl);
	}
	/// <summary>
	/// The else-if chain picks only the highest tier reached, so lvl 500 tests tier 3 (at 300 or
	/// more) and never tiers 1 or 2 in that call. A tier is granted only if it is equipped in
	/// neither power slot and its stored quantity is 0; then the achievement is unlocked, a message
	/// and sound play, and the quantity is set to 1 so it is not granted again.
	/// </summary>
	void BerserkerCheck(int lvl){
		// Skipped while an item event is pending, so no grant overlaps one that has not yet been
		// shown.
		if(Inst.itemEvent) return;
		int pw0 = GetInt(csWords.POWER0_EQUIPPED);
		int pw1 = GetInt(csWords.POWER1_EQUIPPED);
		if(lvl >= 1100){ //6
			if(pw0 != 6 && pw1 != 6){
				if(GetInt(csWords.POWER_QUANT + 6) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER6");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 6, 1);
				}				
			}
		}else if(lvl >= 850){	//5
			if(pw0 != 5 && pw1 != 5){
				if(GetInt(csWords.POWER_QUANT + 5) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER5");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 5, 1);
				}				
			}
		}else if(lvl >= 600){	//4
			if(pw0 != 4 && pw1 != 4){
				if(GetInt(csWords.POWER_QUANT + 4) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER4");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 4, 1);
				}				
			}
		}else if(lvl >= 300){	//3
			if(pw0 != 3 && pw1 != 3){
				if(GetInt(csWords.POWER_QUANT + 3) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER3");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 3, 1);
				}				
			}
		}else if(lvl >= 150){	//2
			if(pw0 != 2 && pw1 != 2){
				if(GetInt(csWords.POWER_QUANT + 2) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER2");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 2, 1);
				}				
			}
		}else if(lvl >= 2){	//1
			if(pw0 != 1 && pw1 != 1){
				if(GetInt(csWords.POWER_QUANT + 1) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER1");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.POWER_QUANT + 1, 1);
				}				
			}
		}
	}
	/// <summary>
	/// Same tier rule as BerserkerCheck with magic thresholds 1, 200, 400, 800 and 1200; for
	/// example lvl 850 can grant only magic tier 4.
	/// </summary>
	void MagicCheck(int lvl){
		if(Inst.itemEvent) return;
		int mg0 = GetInt(csWords.MAGIC0_EQUIPPED);
		int mg1 = GetInt(csWords.MAGIC1_EQUIPPED);
		if(lvl >= 1200){	//5
			if(mg0 != 5 && mg1 != 5){
				if(GetInt(csWords.MAGIC_QUANT + 5) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC5");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.MAGIC_QUANT + 5, 1);
				}				
			}
		}else if(lvl >= 800){	//4
			if(mg0 != 4 && mg1 != 4){
				if(GetInt(csWords.MAGIC_QUANT + 4) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC4");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.MAGIC_QUANT + 4, 1);
				}				
			}
		}else if(lvl >= 400){	//3
			if(mg0 != 3 && mg1 != 3){
				if(GetInt(csWords.MAGIC_QUANT + 3) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC3");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.MAGIC_QUANT + 3, 1);
				}				
			}
		}else if(lvl >= 200){	//2
			if(mg0 != 2 && mg1 != 2){
				if(GetInt(csWords.MAGIC_QUANT + 2) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC2");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.MAGIC_QUANT + 2, 1);
				}				
			}
		}else if(lvl >= 1){	//1
			if(mg0 != 1 && mg1 != 1){
				if(GetInt(csWords.MAGIC_QUANT + 1) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC1");
					csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
					csLobbyManager.Inst.PlaySound(3, 1f);
					Set(csWords.MAGIC_QUANT + 1, 1);
				}				
			}
		}		
	}
	/// <summary>
	/// Thresholds are 25, 150, 400, 600 and 800 waves, and only the highest tier reached is tested.
	/// Unlike the level checks, a grant sets itemEvent and itemString instead of showing a message,
	/// so it is recorded for display later, and the flag blocks all four checks until it is reset.
	/// For example, wv 200 can grant only neck2.
	/// </summary>
	public void WaveCheck(int wv){
		if(Inst.itemEvent) return;
		int ne0 = GetInt(csWords.NECK0_EQUIPPED);
		int ne1 = GetInt(csWords.NECK1_EQUIPPED);
		if(wv >= 800){	//5
			if(ne0 != 5 && ne1 != 5){
				if(GetInt(csWords.NECK_QUANT + 5) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK5");
					itemEvent = true;
					itemString = "neck5";
					Set(csWords.NECK_QUANT + 5, 1);
				}				
			}
		}else if(wv >= 600){	//4
			if(ne0 != 4 && ne1 != 4){
				if(GetInt(csWords.NECK_QUANT + 4) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK4");
					itemEvent = true;
					itemString = "neck4";
					Set(csWords.NECK_QUANT + 4, 1);
				}				
			}
		}else if(wv >= 400){	//3
			if(ne0 != 3 && ne1 != 3){
				if(GetInt(csWords.NECK_QUANT + 3) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK3");
					itemEvent = true;
					itemString = "neck3";
					Set(csWords.NECK_QUANT + 3, 1);
				}				
			}
		}else if(wv >= 150){	//2
			if(ne0 != 2 && ne1 != 2){
				if(GetInt(csWords.NECK_QUANT + 2) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK2");
					itemEvent = true;
					itemString = "neck2";
					Set(csWords.NECK_QUANT + 2, 1);
				}				
			}
		}else if(wv >= wavePerStage){	//1
			if(ne0 != 1 && ne1 != 1){
				if(GetInt(csWords.NECK_QUANT + 1) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK1");
					itemEvent = true;
					itemString = "neck1";
					Set(csWords.NECK_QUANT + 1, 1);
				}				
			}
		}
	}
	/// <summary>
	/// Uses the lifetime kill counter with thresholds 500, 2000, 5000 and 10000; for example 2500
	/// kills can grant only ring2, and only if it is equipped in neither ring slot and its quantity
	/// is 0.
	/// </summary>
	public void DeathCheck(){
		if(Inst.itemEvent) return;
		int ri0 = GetInt(csWords.RING0_EQUIPPED);
		int ri1 = GetInt(csWords.RING1_EQUIPPED);
		int number = kill;
		if(number >= 10000){	//4
			if(ri0 != 4 && ri1 != 4){
				if(GetInt(csWords.RING_QUANT + 4) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING4");
					itemEvent = true;
					itemString = "ring4";
					Set(csWords.RING_QUANT + 4, 1);
				}				
			}
		}else if(number >= 5000){	//3
			if(ri0 != 3 && ri1 != 3){
				if(GetInt(csWords.RING_QUANT + 3) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING3");
					itemEvent = true;
					itemString = "ring3";
					Set(csWords.RING_QUANT + 3, 1);
				}				
			}
		}else if(number >= 2000){	//2
			if(ri0 != 2 && ri1 != 2){
				if(GetInt(csWords.RING_QUANT + 2) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING2");
					itemEvent = true;
					itemString = "ring2";
					Set(csWords.RING_QUANT + 2, 1);
				}				
			}
		}else if(number >= 500){	//1
			if(ri0 != 1 && ri1 != 1){
				if(GetInt(csWords.RING_QUANT + 1) == 0){	//0개면
					//성공 획득창 띄우기
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING1");
					itemEvent = true;
					itemString = "ring1";
					Set(csWords.RING_QUANT + 1, 1);
				}				
			}
		}
	}

	//Get Set
	public void Set(string key, int value){
		ObscuredPrefs.SetInt(key, value);
	}
	public void Set(string key, string value){
		ObscuredPrefs.SetString(key, value);
	}
	public void Set(string key, float value){
		ObscuredPrefs.SetFloat(key, value);
	}
	public void Set(string key, bool b){
		ObscuredPrefs.SetBool(key, b);
	}
	/// <summary>
	/// These wrappers pass straight to ObscuredPrefs with the device key set in Awake; a missing
	/// key reads as 0, false or empty.
	/// </summary>
	public int GetInt(string key){
		return ObscuredPrefs.GetInt(key);
	}
	public float GetFloat(string key){
		return ObscuredPrefs.GetFloat(key);
	}
	public string GetString(string key){
		return ObscuredPrefs.GetString(key);
	}
	public bool GetBool(string key){
		return ObscuredPrefs.GetBool(key);
	}
	public void Delete(string key){
		ObscuredPrefs.DeleteKey(key);
	}
}
