/*
 * Runs the player's two equipped spells. Start calls SetSkill, which reads saved data to fill
 * magicPowers, the known-spell list, the two equipped IDs and two equipment bonuses, and sets the
 * button sprites. Skill0Btn and Skill1Btn check the slot, the player's CSP and the enemy count.
 * ReadySkill then spends the CSP, and ActivateSkill sends the ID to one of the UseSkill methods.
 * Each UseSkill reads csGameManager.Inst.enemyList, takes effect objects from csObjectPool and
 * applies damage, stun or instant death scaled by magicPowers[id-1]. When extraCast is set, a
 * delayed coroutine may also fire a random known spell.
 */
using UnityEngine;
using System.Collections;

public class csSkillManager : MonoBehaviour {
								
	/// <summary>
	/// Chance on a 0 to 1 scale, compared with Random.Range(0, 1), so 0.02 fires the bonus spell on
	/// about 2 in 100 casts.
	/// </summary>
	private const float extraCastChance = 0.02f;
	/// <summary>
	/// Method names passed as strings to StartCoroutine: Stun on each enemy, DisableIceBlock on
	/// this component, so they must match those method names exactly.
	/// </summary>
	private const string stunMethod = "Stun";
	private const string disableiceMethod = "DisableIceBlock";
	
	public tk2dSprite skl0Spr, skl1Spr;
	
	private GameObject camGo;
	
	/// <summary>
	/// Holds each index i from 0 to 8 whose saved MAGIC_QUANT + i count is above zero;
	/// AdditionalSkill uses a random entry as a spell ID.
	/// </summary>
	private BetterList<int> magicKnownList = new BetterList<int>();
	private int skill0ID, skill1ID;
	/// <summary>
	/// One value per spell at index id-1. SetSkill replaces the serialized array, so Inspector
	/// values are overwritten at Start.
	/// </summary>
	[SerializeField] private float[] magicPowers;

	private bool extraCast = false;

	/// <summary>
	/// Sets the static instance and caches the camera used for the shake tweens.
	/// </summary>
	void Awake(){
		inst = this;
		
		camGo = Camera.main.gameObject;
	}
	
	void Start(){
		SetSkill();	
	}

	private static csSkillManager inst;
	public static csSkillManager Inst{
		get{
			return inst;
		}
	}
	
	/// <summary>
	/// Slot 5 is spell 6's power, computed in SetSkill as level * base * bonus * 0.01 + 1.
	/// </summary>
	public float BerserkerFactor{
		get{
			return magicPowers[5];
		}
	}

	#region SKILL USE
	
	/// <summary>
	/// An ID of 0 means the slot is empty. A low CSP shows a warning, but an empty enemy list
	/// returns silently, and the counters only rise after a cast.
	/// </summary>
	public void Skill0Btn(){
		if(skill0ID == 0)
			return;

		if(csGameManager.Inst.playerSc.statSc.CSP < 50.0f){
			csGameManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnMPLetter());
			return;	
		}
		
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		ReadySkill(skill0ID);
		
		csGameManager.Inst.firstSkill++;
		csGameManager.Inst.ACC_MG++;
	}
	
	public void Skill1Btn(){
		if(skill1ID == 0)
			return;

		if(csGameManager.Inst.playerSc.statSc.CSP < 50.0f){
			csGameManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnMPLetter());
			return;	
		}
		
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		ReadySkill(skill1ID);
		
		csGameManager.Inst.secondSkill++;
		csGameManager.Inst.ACC_MG++;
	}
	
	void ReadySkill(int id){
		// Deducts without checking, so callers must confirm CSP is at least 50 first.
		csGameManager.Inst.playerSc.statSc.CSP -= 50;
		csGameManager.Inst.playerSc.UpdateSP();
								
		ActivateSkill(id);

		// The bonus roll follows only a paid cast; the extra spell costs no CSP and does not roll
		// again.
		if(extraCast)
			StartCoroutine(AdditionalSkill());
	}

	IEnumerator AdditionalSkill(){
		yield return new WaitForSeconds(0.1f);
				
		// A roll of 0.015 is below 0.02, so the extra spell fires. The integer Random.Range
		// excludes its maximum, so the index spans 0 to size-1.
		float rnd = Random.Range(0.0f, 1.0f);
		if(rnd < extraCastChance){
			ActivateSkill(magicKnownList[Random.Range(0, magicKnownList.size)]);
		}

	}

	/// <summary>
	/// Any ID outside 1 to 6, including 0, matches no case and nothing happens.
	/// </summary>
	void ActivateSkill(int id){
		switch(id){
		case 1:
			UseSkill1();	
			break;
		case 2:
			UseSkill2();	
			break;
		case 3:
			UseSkill3();	
			break;
		case 4:
			UseSkill4();	
			break;
		case 5:
			UseSkill5();	
			break;
		case 6:
			UseSkill6();
			break;
		}
	}
	
	#region USE SKILLS
	
	/// <summary>
	/// Targets the enemy with the smallest x. Every enemy within 0.645 on x of it, the target
	/// included, takes magicPowers[0], and bosses take 75%. With the target at x 5.0, an enemy at
	/// 5.6 is hit but one at 5.7 is not.
	/// </summary>
	void UseSkill1(){
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		float minX = 1000.0f;
		csEnemy target = null;
		
		for(int i=0; i<csGameManager.Inst.enemyList.size; i++){
			float eX = csGameManager.Inst.enemyList[i].chTf.position.x;
			if(eX < minX){
				target = csGameManager.Inst.enemyList[i];
				minX = eX;
			}		
		}
		
		Vector3 spawnVec = target.chTf.position;
		// Puts the effect at the middle lane height, the same value as spawnYs[2] in
		// csSpawnManager.
		spawnVec.y = -0.64f;
		
		Transform tf = csObjectPool.Inst.GetSkill(0); 
		tf.position = spawnVec;
		GameObject go = tf.gameObject;
		go.SetActive(true);
		
		float dis = 0.0f;
		
		BetterList<csEnemy> rengedEnemy = new BetterList<csEnemy>();
		
		for(int i=0; i<csGameManager.Inst.enemyList.size; i++){
			dis = Mathf.Abs(csGameManager.Inst.enemyList[i].chTf.position.x - target.chTf.position.x);
		
			if(dis < 0.645f){
				rengedEnemy.Add(csGameManager.Inst.enemyList[i]);
			}
		}
		
		for(int i = 0; i < rengedEnemy.size; i++){
			if(rengedEnemy[i].isBoss){
				rengedEnemy[i].Damage(magicPowers[0] * 0.75f);
			}	
			else{
				rengedEnemy[i].Damage(magicPowers[0]);	
			}	
		}
				
		csGameManager.Inst.PlaySound(14, 1.0f);
		
		// Brief eased shake of the camera on the Y axis.
		LeanTween.moveY(camGo, -0.3f, 0.05f).setEase(LeanTweenType.easeShake);
	}
	
	/// <summary>
	/// Counts enemies in lanes 0 to 4 and aims at the fullest lane. The strict comparison gives
	/// ties to the lower lane, so counts {1,3,3,0,2} pick lane 1. With no enemies maxi stays 0.
	/// </summary>
	void UseSkill2(){
			
		int[] lineArr = new int[5];
		
		float maxV = 0;
		int maxi = 0;
		
		for(int i = 0; i<csGameManager.Inst.enemyList.size; i++){
			if(csGameManager.Inst.enemyList[i].line == 0)
				lineArr[0]++;
			else if(csGameManager.Inst.enemyList[i].line == 1)
					lineArr[1]++;
				else if(csGameManager.Inst.enemyList[i].line == 2)
						lineArr[2]++;
					else if(csGameManager.Inst.enemyList[i].line == 3)
							lineArr[3]++;
						else if(csGameManager.Inst.enemyList[i].line == 4)
								lineArr[4]++;
			
		}
		
		for(int j = 0; j<5; j++){
			if(maxV < lineArr[j]){
				maxV = lineArr[j];	
				maxi = j;
			}
		}
		
		Vector3 spawnVec = csGameManager.Inst.playerSc.chTf.position;
		
		// Converts the lane to a height: lane 0 gives -0.32 and lane 4 gives -0.96, matching
		// spawnYs.
		spawnVec.y = (-0.16f) * maxi + -0.32f;
		
		Transform tf = csObjectPool.Inst.GetSkill(1); 
		tf.position = spawnVec;
		GameObject go = tf.gameObject;
		go.SetActive(true);
		
		// Only moves the effect 15 units right over 2 seconds; Fireball applies the damage.
		LeanTween.moveLocalX(go, tf.position.x + 15.0f, 2.0f);
		
		StartCoroutine(Fireball(maxi, magicPowers[1]));
		
		csGameManager.Inst.PlaySound(15, 1.0f);
		
		LeanTween.moveY(camGo, -0.3f, 0.05f).setEase(LeanTweenType.easeShake);
	}
	
	/// <summary>
	/// After 0.5 seconds, hits whoever is in the lane at that moment, so enemies that arrive after
	/// the cast are included. Bosses take 75%, and every enemy hit gets a hit effect.
	/// </summary>
	IEnumerator Fireball(float line, float pwr){
		yield return new WaitForSeconds(0.5f);
		
		BetterList<csEnemy> lineEnemy = new BetterList<csEnemy>();
		
		for(int i = 0; i<csGameManager.Inst.enemyList.size; i++){
			if(csGameManager.Inst.enemyList[i].line == line)
				lineEnemy.Add(csGameManager.Inst.enemyList[i]);
			
		}
	
		for(int j = 0; j < lineEnemy.size; j++){
			if(lineEnemy[j].isBoss){
				lineEnemy[j].Damage(pwr * 0.75f);
			}
			else{
				lineEnemy[j].Damage(pwr);
			}
			
			Transform tf = csObjectPool.Inst.GetHit(4); 
			tf.position = lineEnemy[j].chTf.position + Vector3.up * 0.3f;
			GameObject go = tf.gameObject;
			go.SetActive(true);
		}
	}
	
	/// <summary>
	/// Puts an effect on every enemy and stuns it for magicPowers[2] seconds. The effect is hidden
	/// after the same time. At level 0 that value is 1.
	/// </summary>
	void UseSkill3(){
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		for(int i=0; i<csGameManager.Inst.enemyList.size; i++){
			Transform tf = csObjectPool.Inst.GetSkill(2); 
			tf.position = csGameManager.Inst.enemyList[i].chTf.position;
			GameObject go = tf.gameObject;
			go.SetActive(true);			
			
			StartCoroutine(DisableInsect(go, magicPowers[2]));
			csGameManager.Inst.enemyList[i].StartCoroutine(stunMethod, magicPowers[2]);
		}
		
		csGameManager.Inst.PlaySound(16, 1.0f);
	}
	
	IEnumerator DisableInsect(GameObject go, float t){
		yield return new WaitForSeconds(t);
		
		go.SetActive(false);
	}
	
	/// <summary>
	/// Bosses are skipped. Each normal enemy gets an effect and a roll from 0 to 100; a roll below
	/// magicPowers[3] (for example 3.5 means a 3.5% chance) kills it outright.
	/// </summary>
	void UseSkill4(){
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		BetterList<csEnemy> normalEnemy = new BetterList<csEnemy>();
		
		for(int i=0; i<csGameManager.Inst.enemyList.size; i++){
			if(csGameManager.Inst.enemyList[i].isBoss)
				continue;
			
			normalEnemy.Add(csGameManager.Inst.enemyList[i]);
		}
		
		for(int i=0; i<normalEnemy.size; i++){
			Transform tf = csObjectPool.Inst.GetSkill(3); 
			tf.position = normalEnemy[i].chTf.position + Vector3.up * 0.3f;
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			float rnd = Random.Range(0.0f, 100.0f);
			if(rnd < magicPowers[3]){
				normalEnemy[i].ImmediateDeath();
			}
		}
		
		csGameManager.Inst.PlaySound(19, 1.0f);
		
		LeanTween.moveY(camGo, -0.3f, 0.05f).setEase(LeanTweenType.easeShake);
	}
	
	/// <summary>
	/// Copies enemyList first, so the loop covers the enemies present at the cast even if enemyList
	/// changes during Damage. The stun and the ice effect both last a fixed 1 second.
	/// </summary>
	void UseSkill5(){
		if(csGameManager.Inst.enemyList.size == 0)
			return;
		
		BetterList<csEnemy> normalEnemy = new BetterList<csEnemy>();
		
		for(int i=0; i<csGameManager.Inst.enemyList.size; i++){
			normalEnemy.Add(csGameManager.Inst.enemyList[i]);
		}
		
		for(int i = 0; i < normalEnemy.size; i++){	
			Transform tf = csObjectPool.Inst.GetSkill(4); 
			tf.position = normalEnemy[i].chTf.position;
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			StartCoroutine(disableiceMethod, go);
			normalEnemy[i].StartCoroutine(stunMethod, 1.0f);
		
			if(normalEnemy[i].isBoss){
				normalEnemy[i].Damage(magicPowers[4] * 0.75f);
			}
			else{
				normalEnemy[i].Damage(magicPowers[4]);
			}
		}
		
		csGameManager.Inst.PlaySound(18, 1.0f);
		
		LeanTween.moveY(camGo, -0.3f, 0.05f).setEase(LeanTweenType.easeShake);
	}
	
	IEnumerator DisableIceBlock(GameObject go){
		yield return new WaitForSeconds(1.0f);
		
		go.SetActive(false);
	}
	
	/// <summary>
	/// Has no enemy check; it only forces berserker mode through the stats and the gauge manager.
	/// </summary>
	void UseSkill6(){
		csGameManager.Inst.playerSc.statSc.ForceToberserker = true;
		csGaugeManager.Inst.BerserkerMode();
	}
	#endregion
	
	/// <summary>
	/// The array length comes from NumOfMagic, but the known-spell scan always checks indexes 0 to
	/// 8.
	/// </summary>
	void SetSkill(){
		magicPowers = new float[csData.Inst.NumOfMagic];
		
		for(int i = 0; i<9; i++){
			if(csData.Inst.GetInt(csWords.MAGIC_QUANT + i) > 0){
				magicKnownList.Add(i);		
			}
		}
		
		float bonus = 1.0f;
								
		int n0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
		int n1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
		// Item 2 in either neck slot raises every spell's power by 30%.
		if(n0 == 2 || n1 == 2)
			bonus = 1.3f;
		
		int r0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
		int r1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
		// Ring 7 in either slot enables the bonus cast roll.
		if(r0 == 7 || r1 == 7)
			extraCast = true;
					
		skill0ID = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
		skill1ID = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
		
		// Spells 3, 4 and 6 hold durations or percentages rather than damage. For level 10, base 5
		// and bonus 1.3, they get 10*5*1.3*0.01+1 = 1.65, while the others get 65.
		for(int i = 1; i <= magicPowers.Length; i++){
			int level = csData.Inst.GetInt(csWords.LEVEL_SKILL + i);
			
			if(i == 3 || i == 4 || i == 6)
				magicPowers[i-1] = level * csData.Inst.GetMagicPower(i) * bonus * 0.01f + 1.0f;
			else
				magicPowers[i-1] = level * csData.Inst.GetMagicPower(i) * bonus;
		}
		
		// An empty slot shows the sprite named skl0.
		skl0Spr.SetSprite("skl" + skill0ID);
		skl1Spr.SetSprite("skl" + skill1ID);
	}
	#endregion

}
