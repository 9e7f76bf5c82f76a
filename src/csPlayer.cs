/*
 * Drives the player unit built on csUnit. It moves right, spawns floor pieces ahead of itself,
 * attacks the nearest enemy in range, and regenerates HP and SP into the UI bars. Every loop
 * coroutine stops once uState becomes DEATH. The isAttack flag pauses both movement and target
 * search while an attack is in progress. AttackTrue starts an attack, and OnEndAttackAnimation
 * clears the flag again.
 */
using UnityEngine;
using System.Collections;

public class csPlayer : csUnit {
	/// <summary>
	/// Distance per second, because Run multiplies it by Time.deltaTime.
	/// </summary>
	const float speed = 1.5f;
	/// <summary>
	/// floorSize is the gap between floor spawn thresholds, and floorOffset is how far ahead of the
	/// threshold each floor is placed.
	/// </summary>
	const float floorSize = 7.68f, floorOffset = 5.44f;
	const string attackStr = "ATTACK";
	public UISprite hpSprite, spSprite;
	public UILabel hpLbl, spLbl;
	
	private int slash;
	
	private float floorX; // 바닥 생성 위치
	private Vector3 clampVec = Vector3.zero; 
	/// <summary>
	/// Offsets from the player's position where slash effects appear, one for each attack kind
	/// chosen in AniSwing.
	/// </summary>
	private Vector3 slashVec = new Vector3(0.05f, 0.35f, 0f);
	private Vector3 spearVec = new Vector3(0.5f, 0.4f, 0f);
	private Vector3 chargeVec = new Vector3(0.15f, 0.36f, 0f);
	
	protected override void Start () {
		base.Start(); 
		floorX = 10.24f; // 바닥 생성 위치 시작점 Assets/Scenes/Chapter1/Enemy에서 확인
		StartCoroutine("RegenerationHP");
		StartCoroutine("RegenerationSP");	
	}
	
	protected override void Swing(){
		base.Swing();
		// Every pet gets a chance to act on each swing, and the skill gauge grows by one step.
		foreach(csPet c in csGameManager.Inst.pets) c.Trigger();
		csGaugeManager.Inst.PlusSkillTime();
		
		// 용사가 칼을 내려치는 모션시 추가로 실시하는 공격. 실제 공격에서 0.5초 후에 실행시킨다. 
		if(statSc.ExtraAttack) {
			if(csGameManager.Inst.enemyList.size == 0) return;
			// The integer Random.Range excludes its upper bound, so the index is always valid. The
			// check above prevents a call with an empty range.
			int ran = Random.Range(0, csGameManager.Inst.enemyList.size);
			Transform slash = csObjectPool.Inst.GetSlash(2);
			slash.position = chTf.position + Vector3.up * 0.3f;
			GameObject go = slash.gameObject;
			go.SetActive(true);
			// The projectile heads to where the enemy stands at launch and takes 0.5 s, the same
			// delay KiAttack waits before applying damage.
			LeanTween.move(go, csGameManager.Inst.enemyList[ran].chTf.position, 0.5f);
			StartCoroutine(KiAttack(csGameManager.Inst.enemyList[ran]));
		}
	} 
	IEnumerator KiAttack(csEnemy cse){ 
		yield return new WaitForSeconds(0.5f);
		bool critical = false;
		// GetAtk sets critical through the ref argument, and the hit is then shown with that flag.
		int dmg = GetAtk(ref critical);
		cse.Damage(dmg, critical);
	}

	#region System
	/// <summary>
	/// Adds RegenHp ten times a second.
	/// </summary>
	IEnumerator RegenerationHP(){
		while(true){
			if(uState == UNITSTATE.DEATH) break;

			statSc.CHP += statSc.RegenHp;
			UpdateHP();

			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Adds RegenSp every 0.05 s, which is twenty times a second. A RegenSp of 0.5 gives 10 SP per
	/// second.
	/// </summary>
	IEnumerator RegenerationSP(){
		while(true){
			if(uState == UNITSTATE.DEATH) break;

			statSc.CSP += statSc.RegenSp;
			UpdateSP();

			yield return new WaitForSeconds(0.05f);
		}
	}
	IEnumerator Run(){
		while(true){
			if(uState == UNITSTATE.DEATH) break;

			if(!isAttack) chTf.Translate (Vector3.right * speed * Time.deltaTime);
			
			// Every frame, x is held at 3.14 or more, and y and z are reset to fixed values.
			float clampx = Mathf.Clamp(chTf.position.x, 3.14f, float.MaxValue); //3.14f이 최소값
			clampVec.x = clampx;
			clampVec.y = -0.64f;
			clampVec.z = -1f;
			
			chTf.position = clampVec;
			
			// Crossing the threshold spawns a floor ahead and moves the threshold on. From the
			// start value of 10.24, a floor is spawned at 15.68 and the next threshold becomes
			// 17.92. At most one floor is spawned per frame.
			if(chTf.position.x > floorX) {  
				csSpawnManager.Inst.SpawnFloor(floorX + floorOffset);
				floorX += floorSize;
			}
			yield return null;
			
		}
	}
	
	/// <summary>
	/// Polls every FindGap seconds, and only while no attack is running.
	/// </summary>
	IEnumerator FindTarget(){
		while(true){
			if(uState == UNITSTATE.DEATH) break;
			
			if(!isAttack){
				csEnemy cu = GetTarget();
				
				if(cu){
					targetSc = cu;
					
					AniSwing();
					AttackTrue();
				}
			}
			
			yield return new WaitForSeconds(statSc.FindGap);
		}
	}
	/// <summary>
	/// Measures distance on x only. A match must be strictly closer than Range, and range then
	/// shrinks to the best distance found, so the closest enemy wins. On a tie the earlier enemy in
	/// the list is kept, and the result is null when none is in range.
	/// </summary>
	csEnemy GetTarget(){
		csEnemy cu = null;
		float range = statSc.Range;
		for(int i = 0; i < csGameManager.Inst.enemyList.size; i++)
		{
			float dis = Mathf.Abs(csGameManager.Inst.enemyList[i].chTf.position.x - chTf.position.x);
			if(dis < range) 
			{
				cu = csGameManager.Inst.enemyList[i];
				range = dis;
			}
		}
		
		return cu;
	}
	
	protected override void UpdateHP(){
		// The cast forces float division, so the bar fills fractionally.
		hpSprite.fillAmount = (float)statSc.CHP / statSc.MHP;
		hpLbl.text = statSc.CHP + "/" + statSc.MHP;
	}
	public void UpdateSP(){
		spSprite.fillAmount = statSc.CSP / statSc.MSP; 
		spLbl.text = statSc.CSP.ToString("0") + "/" + statSc.MSP;
	}
	
	protected override void Death(){
		base.Death();
		
		AniDie();
		// Calls Fail on the game manager after one second.
		csGameManager.Inst.Invoke("Fail", 1f);
		
		csGameManager.Inst.PlaySound(7); 
	
	}
	#endregion
	
	#region Animation
	void FootStep(){
		csGameManager.Inst.PlaySound(4);
	}
	void Slash(){
		switch(slash){
		case 0 : 
			csGameManager.Inst.PlaySound(5);
			
			Transform slashOjb = csObjectPool.Inst.GetSlash(slash);
			slashOjb.position = chTf.position + slashVec;
			GameObject sGo = slashOjb.gameObject;
			sGo.SetActive(true);
			break;
		case 1 : 
			csGameManager.Inst.PlaySound(21);
			
			slashOjb = csObjectPool.Inst.GetSlash(slash);
			slashOjb.position = chTf.position + spearVec;
			sGo = slashOjb.gameObject;
			sGo.SetActive(true);
			break;
		// The power-time attack reuses pool effect 0 at its own offset.
		case 2 : 
			csGameManager.Inst.PlaySound(5); 

			slashOjb = csObjectPool.Inst.GetSlash(0);
			slashOjb.position = chTf.position + chargeVec;
			sGo = slashOjb.gameObject;
			sGo.SetActive(true);
			break;
		}
	}
	void AniDie() {animator.SetTrigger("DEATH");}
	public void AniVic() {animator.SetTrigger("VICTORY");}
	
	public void AniRun() {animator.SetTrigger("RUN");} 
	
	void AniSwing(){
		// During power time the trigger is always ATTACK2. Otherwise it is ATTACK0 or ATTACK1.
		if(csGaugeManager.Inst.IsPowerTime) { slash = 2; animator.SetTrigger(attackStr + slash); return;}
		
		slash = Random.Range(0, 2); // 0 or 1 
		animator.SetTrigger(attackStr + slash);

	}
	/// <summary>
	/// Clearing the flag lets Run move the player again and lets FindTarget pick the next target.
	/// </summary>
	void OnEndAttackAnimation(){ isAttack = false;
		
	}
	void OnEndDyingAnimation() {csGameManager.Inst.OpenFailBox();}
	
	#endregion
}
