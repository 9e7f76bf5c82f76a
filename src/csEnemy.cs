/*
 * Moves a spawned enemy at a constant speed, keeping it at least 0.2 units to the right of the
 * player. On a timer it checks whether the player is within range and, if so, starts an attack. On
 * death it adds score, drops gold, counts the kill and spawns the next wave when it was the last
 * one alive. Coroutines are started by name so they can be stopped by name.
 */
using UnityEngine;
using System.Collections;

public class csEnemy : csUnit {
	const float speed = 0.8f;
	const string runMethod = "Run";
	const string attackStr = "ATTACK";
	const string findtargetMethod = "FindTarget";
	const string nuckbackMethod = "NuckBack";
	const string nuckbackinitMethod = "NuckBackInit";
	const string stunMethod = "Stun2";

	[HideInInspector]
	public int line;
	public int id;
	public bool isBoss;

	tk2dClippedSprite hpBar;
	Rect hpRect = new Rect(0f, 0f, 1f, 1f);
	Vector3 clampVec = Vector3.zero;
	readonly Rect hpBasicRect = new Rect(0f, 0f, 1f, 1f);

	protected override void Awake(){
		base.Awake();
		hpBar = GetComponentInChildren<tk2dClippedSprite>();
	}
	protected override void OnEnable(){
		base.OnEnable();
		hpBar.ClipRect = hpBasicRect;
		StartCoroutine(runMethod);
		StartCoroutine(findtargetMethod);
	}
	/// <summary>
	/// Stops any running Stun2 and waits until the end of the frame before restarting it, so a new
	/// stun replaces the remaining duration of the old one instead of overlapping it.
	/// </summary>
	IEnumerator Stun(float t){
		StopCoroutine(stunMethod);
		yield return new WaitForEndOfFrame();
		StartCoroutine(stunMethod, t);
	}
	IEnumerator Stun2(float t){
		canMove = false;
		yield return new WaitForSeconds(t);
		canMove = true;
	}
	IEnumerator Run(){
		while(true){
			if(!isAttack && canMove)	chTf.Translate(Vector3.right * speed * Time.deltaTime);
			// Clamping every frame keeps the enemy from passing the player: with the player at x
			// 3, any x below 3.2 is pushed back to 3.2.
			float xx = Mathf.Clamp(chTf.position.x, csGameManager.Inst.playerSc.chTf.position.x + 0.2f, float.MaxValue);
			clampVec.x = xx;
			clampVec.y = chTf.position.y;
			clampVec.z = chTf.position.z;
			chTf.position = clampVec;
			yield return null;
		}
	}
	IEnumerator FindTarget(){
		while(true){
			// The targeting loop ends for good once the player is dead; only OnEnable restarts it.
			if(csGameManager.Inst.playerSc.uState == UNITSTATE.DEATH) break;
			if(!isAttack){
				csPlayer pPs = GetTarget();
				if(pPs){
					targetSc = pPs;
					AniSwing();
					AttackTrue();
				}
			}
			// Polls at the stat's FindGap interval instead of every frame.
			yield return new WaitForSeconds(statSc.FindGap);
		}
	}
	csPlayer GetTarget(){
		float deltaX = Mathf.Abs(chTf.position.x - csGameManager.Inst.playerSc.chTf.position.x);
		// Only horizontal distance is measured, so height differences are ignored.
		if(deltaX < statSc.Range){
			return csGameManager.Inst.playerSc;
		}else{
			return null;
		}
	}
	protected override void Death(){
		// Score is the current wave times this enemy's id; for example wave 4 and id 3 add 12.
		csGameManager.Inst.scoreSc.ScoreUpdate(csSpawnManager.Inst.wave * id);
		csGameManager.Inst.CoinCoin(statSc.Gold, chTf.position);
		// The enemy is removed before NumberOfEnemyCheck runs, so an empty list there means this
		// was the last enemy.
		csGameManager.Inst.enemyList.Remove(this);
		//counting kill for user friends
		csData.Inst.kill ++;
		NumberOfEnemyCheck();
		ShowSoul();
		HideBody();

		base.Death();
	}
	public void ImmediateDeath(){
		Death();
	}
	void ShowSoul(){
		Transform tf = csObjectPool.Inst.GetSoul();
		tf.position = chTf.position;
		GameObject go = tf.gameObject;
		go.SetActive(true);
	}
	void HideBody(){
		chGo.SetActive(false);
	}
	protected override void UpdateHP(){	//HP 갱신
		// The cast to float avoids integer division: CHP 30 of MHP 120 gives a clip width of 0.25
		// rather than 0.
		float hp = (float)statSc.CHP / statSc.MHP;
		hpRect.width = hp;
		hpBar.ClipRect = hpRect;
	}
	void NumberOfEnemyCheck(){	//모두 다 상대를 죽이면
		if(csGameManager.Inst.enemyList.size == 0){
			csSpawnManager.Inst.Spawn();
			csGameManager.Inst.ProgressSave();
		}
	}
	void AniSwing(){
		animator.SetTrigger(attackStr);
	}
	void OnEndAttackAnimation(){	//공격애니메이션 스윙효과에 실행되는 함수
		// Called from an animation event; it clears isAttack so FindTarget can start the next
		// attack.
		isAttack = false;
	}
}
