/*
 * Keeps the player's HP and skill potion counts and their labels, and exposes itself through Inst,
 * which Awake sets. Each use is ignored if the player is dead or the count is below 1. Otherwise
 * it plays a sound and a particle, decrements the count, and bumps a usage counter on the game
 * manager. It then heals a fixed fraction of the maximum. UseKey awards one random potion, and the
 * same roll may also drop a gem.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csPotionManager : MonoBehaviour {
	/// <summary>
	/// Fractions of the maximum that each potion restores, rounded to whole points. An MHP of 500
	/// heals 107, and an MSP of 200 restores 63.
	/// </summary>
	private const float hpHealingFactor = 0.214f;
	private const float spHealingFactor = 0.313f;
	
	public UILabel hpPotionQLbl, skPotionQLbl, keyQLbl;
	public ObscuredInt numOfHPPotion, numOfSKPotion;
	
	private static csPotionManager inst;
	public static csPotionManager Inst {
		get { return inst; }
	}
	private void Awake ()
    {
        inst = this;
    }

	public void UseHPPotion(){
		// 용사가 죽었는지 검사
		if(csGameManager.Inst.playerSc.uState == csUnit.UNITSTATE.DEATH) return; 
		
		if(numOfHPPotion < 1) return; // hashCode 문제로 체력 약병 오류 발생
		
		csGameManager.Inst.PlaySound(20);
		
		Transform p = csObjectPool.Inst.GetParticle(0); //0은 체력약, 1은 스페셜 약
		p.position = csGameManager.Inst.playerSc.chTf.position;
		GameObject go = p.gameObject;
		go.SetActive(true);
		
		numOfHPPotion --;
		hpPotionQLbl.text = numOfHPPotion.ToString();

		csGameManager.Inst.ACC_HP ++;

		csGameManager.Inst.playerSc.statSc.CHP += Mathf.RoundToInt(csGameManager.Inst.playerSc.statSc.MHP * hpHealingFactor);
	}
	public void UseSPPotion(){
		// 용사가 죽었는지 검사
		if(csGameManager.Inst.playerSc.uState == csUnit.UNITSTATE.DEATH) return; 
		
		if(numOfSKPotion < 1) return;

		csGameManager.Inst.PlaySound(21);

		Transform p = csObjectPool.Inst.GetParticle(1); //0은 체력약, 1은 스페셜 약
		p.position = csGameManager.Inst.playerSc.chTf.position;
		GameObject go = p.gameObject;
		go.SetActive(true);
		
		numOfSKPotion --;
		skPotionQLbl.text = numOfSKPotion.ToString();
		
		csGameManager.Inst.ACC_SP ++;
		
		csGameManager.Inst.playerSc.statSc.CSP += Mathf.RoundToInt(csGameManager.Inst.playerSc.statSc.MSP * spHealingFactor);
	}
	
	public void UseKey(Vector3 vec){
		// The same roll is passed to GemPop, so a gem drops only when it is below 0.01. Any
		// ChanceToHp above 0.01 therefore means those rolls also yield an HP potion.
		float chance = Random.Range(0f, 1f);
		Transform item = null;
		if(chance < csData.Inst.ChanceToHp) { 
			numOfHPPotion ++; 
			hpPotionQLbl.text = numOfHPPotion.ToString();
			item = csObjectPool.Inst.GetItem(2); // 2 가 hp potion
		}
		else {
			numOfSKPotion ++;
			skPotionQLbl.text = numOfSKPotion.ToString();
			item = csObjectPool.Inst.GetItem(3);
		}
		
		item.position = vec;
		
		GameObject go = item.gameObject;
		go.SetActive(true);
		
		GemPop(chance, vec);
	}
	
	/// <summary>
	/// Adds the gem to the run's acquired total and shows a gem item at the given position.
	/// </summary>
	private void GemPop(float rnd, Vector3 vec){
		if(rnd < 0.01f)
		{
			csGameManager.Inst.acquiredGem ++; // 보상화면에서 보석준다. 기존에 lobbymanager
			csGameManager.Inst.GemUpdate();
			
			Transform item = csObjectPool.Inst.GetItem(0);
			item.position = vec;
			GameObject go = item.gameObject;
			go.SetActive(true);
		}
	}

}
