/*
 * Runs one play session. Awake registers the static Inst and applies saved flags to buttons. Start
 * dresses the player's sprites from saved part levels, shows equipped pets and fills the gold and
 * gem labels. Update turns taps on breakable, openable and torch colliders into coins, keys and
 * messages, and the run's gold and gems build up in acquiredGold and acquiredGem. Fail calls
 * ProgressSave to move those run totals into csData, then HiddenCheck to unlock at most one hidden
 * item from the per-run counters. The pause, retry and menu buttons set Time.timeScale back before
 * leaving.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class csGameManager : MonoBehaviour {
	
	/// <summary>
	/// Serves as both the collider tag and the message name sent to a tapped torch, so the two must
	/// match.
	/// </summary>
	private const string torchMethod = "Torch";
	
	public int ACC_GEM;
	public int ACC_HP;
	public int ACC_SP;
	public int ACC_MG;
	public int START_WAVE;
	public int PROGRESS_WAVE;
	
	/// <summary>
	/// Gems earned this run; GemUpdate adds them to the saved total for display, and ProgressSave
	/// moves them into csData and then zeroes this field.
	/// </summary>
	public int acquiredGem;
	
	public int chestGold;
	public int firstTorch;
	public int secondTorch;
	public int barrelBreak;
	public int chestBreak;
	public int firstSkill;
	public int secondSkill;
	
	/// <summary>
	/// Gold picked up this run; GoldUpdate shows it added to saved gold, and ProgressSave moves it
	/// into csData and then zeroes this field.
	/// </summary>
	public long acquiredGold;
	/// <summary>
	/// Running gold total across ProgressSave calls, including the 1.3 multiplier when isGold30 is
	/// set.
	/// </summary>
	public long ACC_GOLD;
	
	public GameObject pauseBox = null;
	public GameObject failBox = null;
	public GameObject skill1Btn = null;
	public GameObject rateBtn;
	
	public UISprite awardSpr = null;	
	public UILabel goldLbl = null;
	public UILabel gemLbl = null;
	public UILabel tapToStartLbl = null;
	public UILabel keyLbl = null;
	public UILabel awardLbl = null;
	public UILabel infoLbl = null;
	
	public csPlayer playerSc = null;
	public csScoreManager scoreSc = null;

	/// <summary>
	/// When true, ProgressSave pays out 1.3 times the run's gold, rounded: 1000 acquired becomes
	/// 1300.
	/// </summary>
	public ObscuredBool isGold30;
	
	public float gameSpeed = 1.0f;
	
	/// <summary>
	/// Keys held this run: KeyKey adds them, and each chest opened in Update spends one.
	/// </summary>
	private ObscuredInt numOfKey;

	private csSoundManager sfxSc = null;
	public BetterList<csEnemy> enemyList = new BetterList<csEnemy>();
	
	public csPet[] pets = new csPet[1];
	/// <summary>
	/// Assigned only in Awake, with no lookup, so Inst is null until this component has awoken.
	/// </summary>
	private static csGameManager inst = null;
	public static csGameManager Inst{
		get { return inst; }
	}
	
	
	void Awake () {
		inst = this;
		
		sfxSc = GetComponent<csSoundManager>();
		scoreSc = GetComponent<csScoreManager>();	
		
		// The second skill button is shown only when the saved SKILL_SLOT_ADD flag is set.
		skill1Btn.SetActive( csData.Inst.GetBool(csWords.SKILL_SLOT_ADD) );
		
		// Once the saved SHARED flag is set, the gem50 offer on the fail box stays hidden.
		if ( csData.Inst.GetBool(csWords.SHARED) )
		{
			GameObject gem50 = failBox.transform.FindChild("gem50").gameObject;
			gem50.SetActive(false);
		}
	}
	
	
	void Start () {
		
		SetStat();
		SetHead();
		SetTorso();
		SetArm();
		SetLeg();
		SetWeapon();
		
		GoldUpdate();
		GemUpdate();
		SetPet();
		
		ShowExtraBtn();
		
	
		csGooglePlusButton.Inst.HideBtn();
		
		
		// Runs after every setup step, including sword instantiation, so the forced collection and
		// asset unload free memory before play starts.
		System.GC.Collect();
		
		Resources.UnloadUnusedAssets();
	}
	void ShowExtraBtn()
	{
		// Players who have already rated never see the button.
		if ( csData.Inst.GetBool(csWords.RATE) == true )
			return;
			
			
		// Otherwise the rate button appears on about 40% of sessions.
		float rand = Random.Range(0.0f,1.0f);
		
		if ( rand < 0.4f )
		{
			rateBtn.SetActive(true);
		}
		
	}
	
	
	public void PlayStore()
	{
		// Marks the game as rated, so ShowExtraBtn stops offering the button in later sessions.
		if ( csData.Inst.GetBool(csWords.RATE) == false )
		{
			csData.Inst.Set(csWords.RATE, true);
		}
		
		
		string playstoreURL = "https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3paid";
		Application.OpenURL(playstoreURL);
		rateBtn.SetActive(false);
	}
	void SetPet()
	{
		for ( int i = 0; i < pets.Length; i++ )
		{
			// Pet slot i is activated only if the saved flag PET+i is set.
			bool equip = csData.Inst.GetBool(csWords.PET + i);
			if ( equip )
			{
				pets[i].gameObject.SetActive(true);
			}
		}
	}
	
	void Update () {
		
		// After the player dies, taps on scene objects are ignored.
		if ( playerSc.uState == csUnit.UNITSTATE.DEATH )
			return;
		
		if (Input.GetMouseButtonDown(0))
		{
			// Converts the tap to world space and takes the collider at that point; with nothing
			// there, col is null and the tap does nothing.
			Vector2 point = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(point);
			
			if ( col )
			{
				if ( col.tag.Equals("Breakable") == true)
				{
					PlaySound(8, 1.0f);
					
					// Breaking a barrel: barrelBreak feeds HiddenCheck, the object is deactivated
					// rather than destroyed, and the score is refreshed for the current wave.
					barrelBreak++;
					
					Transform tf = col.transform;
					KeyKey(tf.position);
					CoinCoin(chestGold, tf.position);
					
					col.gameObject.SetActive(false);
					
					scoreSc.ScoreUpdate(csSpawnManager.Inst.wave);
				}
				else if ( col.tag.Equals("Openable") == true )
				{
					// A chest needs a key; with none, a warning is shown and the chest stays
					// closed.
					if ( numOfKey.GetDecrypted() < 1 )
					{
						ShowInfoMessege( csInfo.Inst.GetWarnKeyLetter() );
						return;
					}
						
					PlaySound(9,1.0f);
					
					chestBreak++;
					
					numOfKey--;
					keyLbl.text = numOfKey.ToString();
					col.gameObject.SetActive(false);
					
					csPotionManager.Inst.UseKey( col.transform.position );
				}
				else if ( col.tag.Equals(torchMethod) )
				{
					// The torch's own handler reacts; DontRequireReceiver suppresses the error if
					// the object has no Torch method.
					col.SendMessage(torchMethod, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public void TapToStart()
	{
		playerSc.AniRun();
		// Run and FindTarget are started by name, which lets them be stopped by name later;
		// spawning then begins and the banner ad is removed.
		playerSc.StartCoroutine("Run");
		playerSc.StartCoroutine("FindTarget");
		
		tapToStartLbl.gameObject.SetActive(false);
		
		csSpawnManager.Inst.Spawn();
		
		csAdManager.Inst.BannerDestroy();
		
		for(int i = 0; i < pets.Length; i++)
			pets[i].AniRun();
	}
	
	public void AddGems(int amount)
	{
		// Gems given here go straight into saved csData rather than into acquiredGem, so
		// ProgressSave does not add them again.
		csData.Inst.gem += amount;
		csData.Inst.Set(csWords.GEM, csData.Inst.gem.GetDecrypted() );
		DisplayAward("redgem", amount);
		
		GemUpdate();
		
	}
	public void ShowUnityAd()
	{
		// Does nothing when no rewarded ad is ready.
		if ( csAdManager.Inst.GetReadyToReward() )
		{
			csAdManager.Inst.ShowRewardAd();
		}
	}
	
	public void DisplayAward(string str, int amount)
	{
		GameObject content = awardLbl.gameObject;
		Transform tf = awardLbl.transform;
		
		// Every call restarts the effect: pending tweens are cancelled and the label springs down
		// from 1000 units above to 0, so a new award replaces one still on screen.
		LeanTween.cancel( content );
				
		content.SetActive(true);
		tf.localPosition = Vector3.up * 1000f;		
		awardSpr.spriteName = str;
		awardLbl.text = amount.ToString();
		LeanTween.moveLocalY( content, 0f, 0.5f).setEase( LeanTweenType.easeSpring);
		
		StartCoroutine("InitReturnAward");
	}
	
	IEnumerator InitReturnAward()
	{
		// Stops any ReturnAward left over from an earlier award, waits one frame and starts a
		// fresh one, so the label stays up a full second after the latest award.
		StopCoroutine("ReturnAward");
		yield return new WaitForEndOfFrame();
		StartCoroutine("ReturnAward");
	}
	
	IEnumerator ReturnAward()
	{
		yield return new WaitForSeconds(1.0f);
		// Slides the label back up over half a second, and EndAward hides it when the tween
		// completes.
		LeanTween.moveLocalY( awardLbl.gameObject, 1000f, 0.5f).setEase( LeanTweenType.easeSpring).setOnComplete(EndAward);
	}
	
	void EndAward()
	{
		awardLbl.gameObject.SetActive(false);
	}
	
	public void ButtonClick()
	{
		PlaySound(1, 1.0f);
	}
	
	/// <summary>
	/// Debounce flag: at most one coin sound starts per frame, however many coins land together.
	/// </summary>
	bool coinNoise = false;
	public void CoinSound()
	{
		if ( coinNoise ) return;
		
		coinNoise = true;
		PlaySound(13, 1.0f);
		StartCoroutine(RestoreCoinNoise());
	}
	IEnumerator RestoreCoinNoise()
	{
		yield return new WaitForEndOfFrame();
		
		coinNoise = false;
	}
	
	public void PlaySound(int id, float vol = 1.0f)
	{
		// Volume is scaled by the saved effect volume, so vol 1 plays at exactly SfxVol.
		sfxSc.PlaySound(id, false, vol * csData.Inst.SfxVol);
	}
	public void ProgressSave()
	{
		// The multiplier is applied separately to the running total and to saved gold; 1000
		// acquired with isGold30 set adds 1300 to each.
		ACC_GOLD += isGold30.GetDecrypted() ? Mathf.RoundToInt( acquiredGold * 1.3f) : acquiredGold;
		ACC_GEM += acquiredGem;
		
		csData.Inst.gold += isGold30.GetDecrypted() ? Mathf.RoundToInt( acquiredGold * 1.3f) : acquiredGold;
		csData.Inst.gem += acquiredGem;
		
		csData.Inst.Set(csWords.GOLD, csData.Inst.gold.GetDecrypted() );
		csData.Inst.Set(csWords.GEM, csData.Inst.gem.GetDecrypted() );
		csData.Inst.Set(csWords.KILL, csData.Inst.kill);
		
		// The saved wave snaps down to a stage boundary. Wave 60 gives floor(59 × 0.04) = 2, times
		// WavePerStage; a run ending at wave 20 gives floor(0.76) = 0 and saves 0.
		int finalWave = Mathf.FloorToInt( (csSpawnManager.Inst.wave-1) * 0.04f) * csData.Inst.WavePerStage;
		
		csData.Inst.wave = finalWave;
		csData.Inst.Set(csWords.WAVE, csData.Inst.wave.GetDecrypted());
		
		csData.Inst.WaveCheck(finalWave);
		csData.Inst.DeathCheck();
		
		
		// Clearing the run totals stops a second call from paying them out twice.
		acquiredGold = 0;
		acquiredGem = 0;
	}
	
	private void GoOnBgm()
	{
		csMusic.Inst.ChangeBgm(1, 0, 0.3f, true);
	}
	private void EndingBGM()
	{
		csMusic.Inst.ChangeBgm(1, 3, 1.0f, true);
	}
	void HideFixGem()
	{
		float rand = Random.Range(0.0f, 1.0f);
		// Hides the Gem8 offer on the fail box about 60% of the time.
		if (rand < 0.6f)
		{
			GameObject gem8 = failBox.transform.FindChild("Gem8").gameObject;
			
			gem8.SetActive(false);
		}
	}
	
	public void Fail()
	{	
		csMusic.Inst.ChangeBgm(1, 2, 1.0f, false);
		
		// Switches the music again 3.674 seconds after the fail track starts.
		Invoke("EndingBGM", 3.674f);
		
		MakePetDie();
		// ProgressSave runs before HiddenCheck; HiddenCheck reads only the per-run counters, which
		// ProgressSave leaves untouched.
		ProgressSave();
		HiddenCheck();
		HideFixGem();
		scoreSc.SummitScore();
		
		UnityAnalyticsIntegration.Inst.GameOver();
	}
	public void MakePetDie()
	{
		for(int i = 0; i < pets.Length; i++)
			pets[i].AniDeath();
	}
	public void OpenFailBox()
	{
		if ( csData.Inst.GetBool(csWords.AD_POPUP_REMOVED) == false )
		{
			// Ads run only while the saved removal flag is unset and more than 180 seconds have
			// passed since adTime.
			float elapse = Time.time - csData.Inst.adTime;
			if ( elapse > 180.0f )
			{
				// Random.Range with ints excludes the upper bound, so one time in four the pop ad
				// is tried, falling back to an interstitial. Only a shown pop ad resets adTime, so
				// interstitials don't restart the 180-second wait.
				int rand = Random.Range(0,4);
				if ( rand == 0 )
				{
				
					if ( csAdManager.Inst.GetReadyToPopAd() )
					{
						csData.Inst.adTime = Time.time;
						csAdManager.Inst.ShowPopAd();
					}
					else
					{
						csAdManager.Inst.ShowInterstitialAd();
					}
					
				}
				else
				{
					csAdManager.Inst.ShowInterstitialAd();
				}
			}
			
		}
		
		// The fail box opens half a second later whether or not an ad was shown.
		Invoke("FailBox", 0.5f);
	}
	void FailBox()
	{
		failBox.SetActive(true);
	}
	
	
	void HiddenCheck()
	{
		// Only one item event may be pending; once itemEvent is set, no checks run until MainBtn
		// clears it.
		if ( csData.Inst.itemEvent == true )
			return;
		
		//hidden event
		if ( firstTorch >= 10 && secondTorch == 0)
		{
			// Berserk unlocks when firstTorch reaches 10 while secondTorch is 0, and only if it is
			// in neither power slot and its quantity is 0. Each branch returns after its unlock,
			// so one call grants at most one item.
			int berserk = 7; // berserk
			
			int pwr0 = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
			int pwr1 = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);
			
			if ( pwr0 != berserk && pwr1 != berserk && csData.Inst.GetInt(csWords.POWER_QUANT + berserk) == 0 )
			{
				
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_BERSERK");
				csData.Inst.learnBerserkEvent = true;
				csData.Inst.Set(csWords.POWER_QUANT + berserk, 1);//unlock berserk
				return;
			}
		}
		// Magic 6 unlocks only when exactly one barrel and one chest were broken this run.
		if ( barrelBreak == 1 && chestBreak == 1)
		{
			int magic = 6; //magic
			
			int mgc0 = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
			int mgc1 = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
			
			if ( mgc0 != magic && mgc1 != magic && csData.Inst.GetInt(csWords.MAGIC_QUANT + magic ) == 0)
			{
				
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC");
				csData.Inst.learnMagicEvent = true;
				csData.Inst.Set(csWords.MAGIC_QUANT + magic, 1);//unlock magic
				return;
			}
		}
		if (firstSkill == 1 && secondSkill == 1)
		{
			
			int ring = 6;
			
			int ring0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
			int ring1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
			
			if ( ring0 != ring && ring1 != ring && csData.Inst.GetInt(csWords.RING_QUANT + ring ) == 0)
			{
			
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING6");
				csData.Inst.itemEvent = true;
				csData.Inst.itemString = "ring6";
				csData.Inst.Set(csWords.RING_QUANT + ring, 1);
				return;
			}
		}
		if ( firstSkill > 9)
		{
			bool max = true;
			// Every skill level from 1 to 5 must be at least 100; the loop stops at the first
			// lower level.
			for ( int i = 1; i <= 5; i++)
			{
				int level = csData.Inst.GetInt(csWords.LEVEL_SKILL + i);
				if ( level < 100)
				{
					max = false;
					break;
				}
			}
			
			if ( max )
			{
				//Animabilia

				int animabilia = 7;
				
				int ring0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
				int ring1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
				
				
				if ( ring0 != animabilia && ring1 != animabilia && csData.Inst.GetInt(csWords.RING_QUANT + animabilia ) == 0)
				{
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING7");
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "ring7";
					csData.Inst.Set(csWords.RING_QUANT + animabilia, 1);
					return;
				}
			}
		}
		//light time hidden
		if ( secondTorch > 0 )
		{
			// Torch uses accumulate across runs in the saved TORCH value, and the light amulet
			// unlocks past 617. This total and the box total below are only updated when no
			// earlier branch has returned.
			int light = csData.Inst.GetInt(csWords.TORCH);
			light += secondTorch;
			csData.Inst.Set(csWords.TORCH, light);
			
			
			if ( light > 617 )
			{
				int lightAmulet = 6;
				int neck0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
				int neck1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
				
				
				if ( neck0 != lightAmulet && neck1 != lightAmulet && csData.Inst.GetInt(csWords.NECK_QUANT + lightAmulet ) == 0)
				{					
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK6");
					
					//event
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "neck6";
					
					csData.Inst.Set(csWords.NECK_QUANT + lightAmulet, 1);//unlock
					return;
				}
			}
			
		}
		//boxbreak time hidden
		if ( barrelBreak > 0 )
		{
			// Barrels broken accumulate in the saved BOX value, and the box amulet unlocks past
			// 430.
			int box = csData.Inst.GetInt(csWords.BOX);
			box += barrelBreak;
			csData.Inst.Set(csWords.BOX, box);
			
			
			if ( box > 430 )
			{
				int boxAmulet = 7;
				int neck0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
				int neck1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
				
				if ( neck0 != boxAmulet && neck1 != boxAmulet && csData.Inst.GetInt(csWords.NECK_QUANT + boxAmulet ) == 0)
				{					
					csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK7");
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "neck7";
					csData.Inst.Set(csWords.NECK_QUANT + boxAmulet, 1);//unlock
					return;
				}
			}
			
		}
			
	}
	
	void SetStat()
	{
		playerSc.statSc.SetStat();
	}
	void SetHead()
	{
		int lvl = csData.Inst.GetInt( csWords.LEVEL_HEAD);
		// Each evolution spans four numbered sprites: the head uses offset 0, torso 1, arms 2 and
		// legs 3. With LvlPerEvo of 10, level 25 gives evo 2 × 4 = 8, so head "8" and torso "9".
		int evo = Mathf.FloorToInt( (float)lvl/ csData.Inst.LvlPerEvo);
		evo *= 4;
		Transform tf = playerSc.chTf.Find("Body/torso5/head6");
		tk2dSprite spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite(evo.ToString());
	}
	void SetTorso()
	{
		int lvl = csData.Inst.GetInt( csWords.LEVEL_TORSO);
		int evo = Mathf.FloorToInt( (float)lvl/ csData.Inst.LvlPerEvo);
		evo *= 4;
		Transform tf = playerSc.chTf.Find("Body/torso5");
		tk2dSprite spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite( (evo+1).ToString() );
	}
	void SetArm()
	{
		int lvl = csData.Inst.GetInt( csWords.LEVEL_ARM);
		int evo = Mathf.FloorToInt( (float)lvl/ csData.Inst.LvlPerEvo);
		evo *= 4;
		
		Transform tf = playerSc.chTf.Find("Body/torso5/leftArm2");
		tk2dSprite spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite( (evo+2).ToString() );
		
		tf = playerSc.chTf.Find("Body/torso5/rightArm8");
		spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite(  (evo+2).ToString()  );
	}
	void SetLeg()
	{
		int lvl = csData.Inst.GetInt( csWords.LEVEL_LEG);
		int evo = Mathf.FloorToInt( (float)lvl/ csData.Inst.LvlPerEvo);
		evo *= 4;
		
		Transform tf = playerSc.chTf.Find("Body/leftReg3");
		tk2dSprite spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite( (evo+3).ToString() );
		
		tf = playerSc.chTf.Find("Body/rightReg4");
		spr = tf.GetComponent<tk2dSprite>();
		spr.SetSprite(  (evo+3).ToString() );
	}
	void SetWeapon()
	{
		int lvl = csData.Inst.GetInt( csWords.LEVEL_SWORD);
		// The sword uses evo without the ×4 and loads Sword/swd{evo} from Resources, with rotation
		// and position zeroed under the right hand.
		int evo = Mathf.FloorToInt( (float)lvl/ csData.Inst.LvlPerEvo);
		
		Transform tf = playerSc.chTf.Find("Body/torso5/rightArm8/rightHand");
		GameObject go = Instantiate( Resources.Load("Sword/swd" + evo ) ) as GameObject;
		Transform swdTf = go.transform;
		swdTf.parent = tf;
		swdTf.localEulerAngles = Vector3.zero;
		swdTf.localPosition = Vector3.zero;
		
	}
	
	
	public void ShareBtn(GameObject go1, GameObject go2)
	{
		go1.SetActive(false);
		go2.SetActive(true);
	}
	
	public void GoldUpdate()
	{
		// Shows saved gold plus this run's gold, with digit grouping from the n0 format.
		goldLbl.text = (csData.Inst.gold + acquiredGold).ToString("n0");
	}
	
	public void GemUpdate()
	{
		gemLbl.text = ( csData.Inst.gem + acquiredGem).ToString("n0");
	}
	
	public void KeyKey(Vector3 vec)
	{
		float rand = UnityEngine.Random.Range(0f, 1f);
		
		// With probability ChanceTokey a key is added, and pool item 1 appears at the break
		// position.
		if ( rand < csData.Inst.ChanceTokey)
		{	
			numOfKey++;
			keyLbl.text = numOfKey.ToString();
			
			
			Transform tf = csObjectPool.Inst.GetItem(1);
			tf.position = vec;
			
			GameObject go = tf.gameObject;
			
			go.SetActive(true);
		}
	}
	
	public void CoinCoin(int gold, Vector3 vec)
	{
		// The whole amount is credited at once; the coroutine only shows coins.
		acquiredGold += gold;
		
		GoldUpdate();
		
		StartCoroutine( GenerateCoin(gold, vec) );
	}
	
	/// <summary>
	/// Spawns at most five coins, one every 0.05 seconds. Each coin takes the largest tier the
	/// remaining amount reaches and subtracts that tier's step. For 250,000, tier 4 leaves 30,000
	/// and tier 3 leaves 8,000. Three tier-2 coins then leave 5,800, 3,600 and 1,400, and the count
	/// limit ends it.
	/// </summary>
	IEnumerator GenerateCoin(int gold, Vector3 vec)
	{
		int count = 0;
		Transform tf = null;
		while(true)
		{
			if ( gold <= 0 || count >= 5 )
				yield break;
			
			// Anything from 1,000,000 up is capped, so a top-tier coin keeps spawning until the
			// count limit of five.
			if ( gold >= 1000000 )
			{
				gold = 1000000;
				tf = csObjectPool.Inst.GetCoins(5);
			}
			else if ( gold >= 100000 )
			{
				gold = Mathf.Max( gold - 220000, 0);
				tf = csObjectPool.Inst.GetCoins(4);
			}
			else if ( gold >= 10000 )
			{
				gold = Mathf.Max( gold - 22000 , 0);
				tf = csObjectPool.Inst.GetCoins(3);
			}
			else if ( gold >= 1000 )
			{
				gold = Mathf.Max( gold - 2200 , 0);
				tf = csObjectPool.Inst.GetCoins(2);
			}
			else if ( gold >= 100 )
			{
				gold = Mathf.Max( gold - 220 , 0);
				tf = csObjectPool.Inst.GetCoins(1);
			}
			else if ( gold > 0 )
			{
				gold = Mathf.Max( gold - 20 , 0);
				tf = csObjectPool.Inst.GetCoins(0);
			}
				
			vec.z = -1f;
			tf.position = vec;
			tf.gameObject.SetActive(true);
			
			count++;
			
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Shows the message for one second; a new message replaces the text and restarts the timer,
	/// using the same stop-then-start pattern as the award label.
	/// </summary>
	public void ShowInfoMessege(string str)
	{
		infoLbl.text = str;
		infoLbl.gameObject.SetActive(true);
		
		StartCoroutine("InitHideInfoMessege");
	}
	IEnumerator InitHideInfoMessege()
	{
		StopCoroutine("HideInfoMessege");
		yield return new WaitForEndOfFrame();
		StartCoroutine("HideInfoMessege");
	}
	IEnumerator HideInfoMessege()
	{
		yield return new WaitForSeconds(1.0f);
		infoLbl.gameObject.SetActive(false);
	}
	public void PauseBtn()
	{
		pauseBox.SetActive(true);
		// Stops time while paused; resume, retry and main-menu paths set it back to 1.
		Time.timeScale = 0.0f;
	}
	public void RetryBtn()
	{
		Time.timeScale = 1.0f;
		// Reloads the current scene, so all per-run state on this component starts fresh.
		Application.LoadLevel( Application.loadedLevel );
	}
	public void ResumeBtn()
	{
		Time.timeScale = 1.0f;
		pauseBox.SetActive(false);
	}
	public void MainBtn()
	{
		Time.timeScale = 1.0f;
		// With an item event pending, the flag is cleared and the load scene is entered with
		// sceneName "-100" instead of "lobby".
		if ( csData.Inst.itemEvent == true)
		{
			csData.Inst.itemEvent = false;
			csData.Inst.sceneName = "-100";
			Application.LoadLevel("load");
		}
		else
		{
			csData.Inst.sceneName = "lobby";
			Application.LoadLevel("load");
		}
	}
}
