/*
 * Holds a fighter's combat stats in anti-cheat obscured fields, which convert implicitly to and
 * from int, float and bool, and exposes them through properties, some of which clamp on set. The
 * parameterless SetStat rebuilds in-game stats from csData base values, part levels and equipped
 * ring and necklace ids, and leaves HP and SP full. The nine-argument SetStat writes a fixed set
 * of values directly. SetPower adds a bonus by id and InitPower subtracts the same amount, scaled
 * by csSkillManager's BerserkerFactor while forceToberserker is set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class csStat : MonoBehaviour {

	private const float findGap = 0.1f;
	[SerializeField] private ObscuredInt mhp;
	[SerializeField] private ObscuredInt chp;
	[SerializeField] private ObscuredInt msp;
	[SerializeField] private ObscuredInt atk;
	[SerializeField] private ObscuredInt def;
	[SerializeField] private ObscuredInt lck;
	[SerializeField] private ObscuredInt gold;
	[SerializeField] private ObscuredInt regenHp;
	[SerializeField] private ObscuredFloat knockbackPwr;
	[SerializeField] private ObscuredFloat knockbackResist;
	/// <summary>
	/// Not serialized; SetStat() fills it from msp, and the CSP setter clamps it.
	/// </summary>
	private ObscuredFloat csp;
	[SerializeField] private ObscuredFloat range = 0.75f;
	private ObscuredFloat regenSp = 0.6f;
	[SerializeField] private ObscuredFloat addDmgRate = 1;
	[SerializeField] private ObscuredFloat reduceDmgRate;
	[SerializeField] private ObscuredFloat criRate;
	[SerializeField] private ObscuredFloat criDmgRate;
	[SerializeField] private ObscuredFloat avoidRate;
	[SerializeField] private ObscuredBool knockbackAll;
	[SerializeField] private ObscuredBool extraAttack;
	[SerializeField] private ObscuredBool forceToberserker;

	public int RegenHp {get{return regenHp;}}
	public float RegenSp {get {return regenSp;}}
	public int MHP {get{return mhp;}}
	public int CHP {
		get{return chp;}
		// Only the upper bound is enforced: a value above mhp becomes mhp, while negative values
		// are stored as given.
		set {
			chp = value;
			if(chp > mhp) chp = mhp;
		}
	}
	public int MSP {get{return msp;}}
	public float CSP {
		get {return csp;}
		set {
			csp = value;
			if(csp > msp) csp = (int)msp;
		}
	}
	public int ATK {
		get{return atk;}
		set {
			atk = value;
			if(atk < 0) atk = 0; 
		}
	}
	public int DEF {
		get{return def;}
		set {
			def = value;
			if(def < 0) def = 0; 
		}
	}
	public int LCK {
		get{return lck;}
		set {
			lck = value;
			// Luck stays within 0..100, so setting 120 stores 100 and -5 stores 0.
			if(lck > 100) lck = 100;
			else if(lck < 0) lck = 0;
		}
	}
	public int Gold {get{return gold;}}
	public float FindGap {get{return findGap;}}
	public float KnockBackPwr {get{return knockbackPwr;}}
	public float KnockBackResist {get{return knockbackResist;}}
	public float Range {get{return range;}}
	public float AddDmgRate {get{return addDmgRate;}}
	public float CriRate {get{return criRate;}}
	public float AvoidRate {get{return avoidRate;}}
	public float CriDmgRate {get{return criDmgRate;}}
	public float ReduceDmgRate {get{return reduceDmgRate;}}
	public bool KnockbackAll {get{return knockbackAll;}}
	public bool ExtraAttack {get{return extraAttack;}}
	public bool ForceToberserker {get {return forceToberserker;} set {forceToberserker = value;}}
	
	/// <summary>
	/// Ids 1–5 add a fixed step (0.5, 0.5, 0.5, 1, 0.16), multiplied by BerserkerFactor while
	/// forceToberserker is set, and ids 6 and 7 switch on flags; any other id changes nothing.
	/// Example: with factor 2 and the flag set, id 5 adds 0.32 to range.
	/// </summary>
	public void SetPower(int id)
	{
		switch(id)
		{
			case 1:
				criRate += forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 2:
				reduceDmgRate += forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 3:
				avoidRate += forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 4:
				knockbackPwr += forceToberserker ? 1f * csSkillManager.Inst.BerserkerFactor : 1f;
				break;
			case 5:
				range += forceToberserker ? 0.16f * csSkillManager.Inst.BerserkerFactor : 0.16f;
				break;
			case 6:
				knockbackAll = true;
				break;
			case 7:
				extraAttack = true;
				break;
		}
	}
	/// <summary>
	/// The subtracted amount is recomputed from the current flag and factor, so it matches what
	/// SetPower added only if forceToberserker and BerserkerFactor are unchanged since then.
	/// </summary>
	public void InitPower(int id)
	{
		switch(id)
		{
			case 1:
				criRate -= forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 2:
				reduceDmgRate -= forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 3:
				avoidRate -= forceToberserker ? 0.5f * csSkillManager.Inst.BerserkerFactor : 0.5f;
				break;
			case 4:
				knockbackPwr -= forceToberserker ? 1f * csSkillManager.Inst.BerserkerFactor : 1f;
				break;
			case 5:
				range -= forceToberserker ? 0.16f * csSkillManager.Inst.BerserkerFactor : 0.16f;
				break;
			case 6:
				knockbackAll = false;
				break;
			case 7:
				extraAttack = false;
				break;
		}

		// The flag is cleared only after the subtraction, so the scaled amount is the one removed;
		// berserker mode then ends whatever the id.
		if(forceToberserker) {
			forceToberserker = false;
			csGaugeManager.Inst.EndBerserkerMode();
		}
	}
			
	//for in-game
	public void SetStat()
	{
		// Part-level additions come before ring multipliers, and all HP and SP bonuses come before
		// the final copy into mhp and csp. criDmgRate and reduceDmgRate are not reset here, so
		// bonuses add to whatever they already hold.
		mhp = csData.Inst.BasicHP;
		msp = csData.Inst.BasicSp;
		atk = csData.Inst.BasicAt;
		def = csData.Inst.BasicDf;
		lck = csData.Inst.BasicLk;
		criRate = 0;

		avoidRate = 0;
		knockbackPwr = 2;
		knockbackResist = 6;

		int ring0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
		int neck0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
		int ring1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
		int neck1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
		int torso = csData.Inst.GetInt(csWords.LEVEL_TORSO);
		int arm = csData.Inst.GetInt(csWords.LEVEL_ARM);
		int leg = csData.Inst.GetInt(csWords.LEVEL_LEG);
		int sword = csData.Inst.GetInt(csWords.LEVEL_SWORD);

		// Base HP plus the torso levels' HP; mhp is copied from chp at the end.
		chp = mhp + torso * csData.Inst.TorsoHpAmt;
		atk += arm * csData.Inst.ArmAtAmt + sword * csData.Inst.SwdAtAmt;
		def += leg * csData.Inst.LegDfAmt;

		// Both rings share one table, so two id-4 rings compound: atk 100 becomes 130 after ring0
		// and 169 after ring1, rounded at each step.
		switch(ring0)
		{
			case 1:
				criRate += 0.2f;
				break;
			case 4:
				atk = Mathf.RoundToInt(atk * 1.3f);
				break;
			case 5:
				def = Mathf.RoundToInt(def * 1.3f);
				break;
			case 2:
				criDmgRate += 0.5f;
				break;
			case 3:
				lck += 5;
				break;
			case 6:
				avoidRate += 0.2f;
				break;
			case 7:
				break;
		}

		switch(ring1)
		{
			case 1:
				criRate += 0.2f;
				break;
			case 4:
				atk = Mathf.RoundToInt(atk * 1.3f);
				break;
			case 5:
				def = Mathf.RoundToInt(def * 1.3f);
				break;
			case 2:
				criDmgRate += 0.5f;
				break;
			case 3:
				lck += 5;
				break;
			case 6:
				avoidRate += 0.2f;
				break;
			case 7:
				break;
		}

		// Necklace ids 6 and 7 change csGaugeManager rates rather than a field of this class.
		switch(neck0)
		{
			case 1:
				knockbackPwr += 1f;
				break;
			case 2:
				break;
			case 3:
				msp += 50;
				break;
			case 4:
				knockbackResist += 4f;
				break;
			case 5:
				reduceDmgRate += 0.1f;
				break;
			case 6:
				csGaugeManager.Inst.SetDoubleSkillReducingRate();
				break;
			case 7:
				csGaugeManager.Inst.SetDoubleSkillChargingRate();
				break;
		}

		switch(neck1)
		{
			case 1:
				knockbackPwr += 1f;
				break;
			case 2:
				break;
			case 3:
				msp += 50;
				break;
			case 4:
				knockbackResist += 4f;
				break;
			case 5:
				reduceDmgRate += 0.1f;
				break;
			case 6:
				csGaugeManager.Inst.SetDoubleSkillReducingRate();
				break;
			case 7:
				csGaugeManager.Inst.SetDoubleSkillChargingRate();
				break;
		}

		// Health starts at the computed max; SP starts full at msp, including +50 for each
		// necklace with id 3.
		mhp = chp;
		csp = (int)msp;
	}
	
	//for score
	public void SetStat(int hp, int at, int df, int lk, int gd, float pwr, float resist, float cri, float avo)
	{
		// Starts chp at the new max; msp, csp, range, criDmgRate, reduceDmgRate and the power
		// flags keep their current values.
		mhp = hp;
		chp = mhp;
		atk = at;
		def = df;
		lck = lk;
		gold = gd;
		knockbackPwr = pwr;
		knockbackResist = resist;
		criRate = cri;
		
		avoidRate = avo;
	}
}
