/*
 * A torch that counts at most two hits; each counted hit plays a sound, bumps csGameManager's
 * first or second torch counter, may grant a gem, awards half the chest gold with a burst of coin
 * visuals, and tilts the torch further. OnEnable resets the hit count, angle and tilt direction
 * each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class csTorch : MonoBehaviour {

	private GameObject torch;
	private Transform torchTf;
	
	private int touch;
	private int dir = 1;
	
	private void Awake()
	{
		torch = gameObject;
		torchTf = transform;
	}
	
	private void OnEnable()
	{
		dir = Random.Range(0, 2) == 0 ? 1 : -1;
		touch = 0;
		torchTf.eulerAngles = Vector3.zero;
	}
	
	private void Torch()
	{
		// A third or later call does nothing; tilts reach 35 then 70 degrees, signed by the
		// direction picked in OnEnable.
		if(touch > 1) return;
		
		csGameManager.Inst.PlaySound(10);
		++touch;
		if(touch == 1) ++csGameManager.Inst.firstTorch;
		else ++csGameManager.Inst.secondTorch;

		GemGem();
		CoinCoin();
		
		LeanTween.rotateZ(torch, 35 * touch * dir, 0.3f).setEase(LeanTweenType.easeInQuad);
	}

	private void GemGem()
	{
		var randoGem = Random.Range(0f, 1f);
		// A roll below 0.01, about a 1% chance per hit.
		if(randoGem < 0.01f)
		{
			++csGameManager.Inst.acquiredGem;
			csGameManager.Inst.GemUpdate();
			var tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.GEM );
			tf.position = torchTf.position;
			var obj = tf.gameObject;
			obj.SetActive(true);
		}
	}

	public void CoinCoin()
	{
		// Example: chestGold 300 awards 150, while GenerateCoin sizes the coins from the full 300.
		int actualGold = Mathf.RoundToInt(csGameManager.Inst.chestGold * 0.5f);
		csGameManager.Inst.scoreSc.ScoreUpdate(csSpawnManager.Inst.wave);
		csGameManager.Inst.acquiredGold += actualGold;
		csGameManager.Inst.GoldUpdate();
		StartCoroutine( GenerateCoin() );
	}

	private IEnumerator GenerateCoin()
	{
		// Spawns at most five pooled coins 0.05 s apart, each tier taking a fixed amount off a
		// running total. Example: 2500 spawns L (300 left), M (80), then S three times (20) and
		// stops at five.
		int num = 0;
		Transform tf = null;
		Vector3 vec = torchTf.position;
		int gold = csGameManager.Inst.chestGold;
		while(true)
		{
			if(gold <= 0 || num >= 5)
			{
				break;
			}

			if(gold > 1000000)
			{
				gold = 1000000;
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.XXXL );
			}
			else if(gold >= 100000) 
			{
				gold -= 220000;
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.XXL );
			}
			else if(gold >= 10000) 
			{
				gold -= 22000;
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.XL );
			}
			else if(gold >= 1000) 
			{
				gold -= 2200;
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.L );
			}
			else if(gold >= 100) 
			{
				gold -= 220; 
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.M );
			}
			else if(gold > 0) 
			{
				gold -= 20; 
				tf = csObjectPool.Inst.GetTorchCoin( (int)CoinType.S );
			}
			vec.z = -1;
			tf.position = vec;
			tf.gameObject.SetActive(true);
			++num;
			yield return new WaitForSeconds(0.05f);
		}
	}
}
