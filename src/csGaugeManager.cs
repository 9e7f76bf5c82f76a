/*
 * Runs the power gauge for the power equipped in slot 0. PlusSkillTime charges the gauge step by
 * step until it is full. PowerPower then starts PowerTime, which applies the power, drains the
 * gauge every frame until it is empty, and removes the power. The berserker and rate methods scale
 * the charge and drain rates.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class csGaugeManager : MonoBehaviour {

	private const string powerTime = "PowerTime";
	
	public UISprite skillGauge;
	public tk2dSprite pwrSpr;
	
	public GameObject tap;
	private GameObject aura;
	
	private ObscuredInt pwr0ID;
	private float skillTime;
	/// <summary>
	/// The setter clamps at 0; writing the field directly bypasses the clamp.
	/// </summary>
	public float SkillTime
	{
		get {return skillTime;}
		set 
		{
			skillTime = value;
			if ( skillTime <= 0 )
				skillTime = 0.0f;
		}
	}
	
	private bool isPowerTime;
	public bool IsPowerTime
	{
		get { return isPowerTime;}
	}
	
	private static csGaugeManager inst = null;
	public static csGaugeManager Inst
	{
		get
		{
			if ( inst ==  null )
				inst = FindObjectOfType(typeof(csGaugeManager)) as csGaugeManager;
			
			return inst;
		}
	}
	
	void Start () {
		
		aura = csGameManager.Inst.playerSc.chTf.Find("Body/aura").gameObject;
		
		pwr0ID = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
		
		pwrSpr.SetSprite("pwr" + pwr0ID);
	}
	
	public void SetDoubleSkillReducingRate()
	{
		skillReducingRate *= 0.5f;
	}
	public void SetDoubleSkillChargingRate()
	{
		skillChargingRate *= 2.0f;
	}
	/// <summary>
	/// Gauge drained per second during power time; at 0.05 a full gauge lasts 20 seconds.
	/// </summary>
	float skillReducingRate = 0.05f;
	/// <summary>
	/// Charge added per PlusSkillTime call; at 0.015 the gauge fills on the 67th call.
	/// </summary>
	float skillChargingRate = 0.015f;
	
	public void BerserkerMode()
	{
		// During power time this adds a whole gauge, which at the doubled drain of 0.1 per second
		// lasts 10 more seconds.
		skillTime++;
		PlusSkillTime();
		skillReducingRate *= 2.0f;
	}
	public void EndBerserkerMode()
	{
		skillReducingRate *= 0.5f;
	}
	
	
	public void PlusSkillTime()
	{
		// With no power in slot 0 (ID 0), the gauge never charges.
		if ( pwr0ID == 0)
			return;
		if ( isPowerTime ) return;
		
		skillTime += skillChargingRate;
		if ( skillTime >= 1.0f )
		{
			skillTime = 1.0f;
			isPowerTime = true;
			tap.SetActive(true);
		}
		skillGauge.fillAmount = skillTime;
	}
	public void PowerPower()
	{
		if ( isPowerTime == false) return;
		// Power starts only from a full gauge: 1, which PlusSkillTime sets when it clamps, or
		// more when berserker mode adds one to a full gauge.
		if ( skillTime < 1.0f ) return;
		
		StartCoroutine(powerTime);
		tap.SetActive(false);
	}
	
	IEnumerator PowerTime()
	{
		aura.SetActive(true);
		csGameManager.Inst.playerSc.statSc.SetPower(pwr0ID);
		while(true)
		{
			if ( skillTime <= 0 )
			{
				isPowerTime = false;
				aura.SetActive(false);
				csGameManager.Inst.playerSc.statSc.InitPower(pwr0ID);
				yield break;
			}
			
			SkillTime -= Time.deltaTime * skillReducingRate;
			skillGauge.fillAmount = skillTime;
			
			yield return null;
		}
	}
}
