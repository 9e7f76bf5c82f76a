/*
 * Plays a coin pickup effect. Two seconds after each enable it plays a sound chosen by soundCode.
 * It then tweens the coin up one local unit over half a second and deactivates it when the tween
 * completes.
 */
using UnityEngine;
using System.Collections;

public class csCoin : MonoBehaviour {

	const string bronze = "bronze";
	const string silver = "silver";
	const string gold = "gold";
	const string platinum = "platinum";
	
	const string goMethod = "Go";

	GameObject coin;
	Transform coinTf;

	[HideInInspector]
	public UISprite coinSpr;

	public int soundCode;

	void Awake () {
		coin = gameObject;
		coinTf = transform;
		coinSpr = GetComponent<UISprite>();
	}

	void OnEnable () {
		StartCoroutine(goMethod);
	}

	IEnumerator Go () {
		yield return new WaitForSeconds(2.0f);
		


		// With soundCode 0 the manager plays its coin sound, and 1 and 2 play sounds 11 and 12;
		// any other value plays nothing, but the coin still rises.
		switch(soundCode) {
		case 0 :
			csGameManager.Inst.CoinSound();
			break;
		case 1 :
			csGameManager.Inst.PlaySound(11, 1);
			break;
		case 2 :
			csGameManager.Inst.PlaySound(12, 1);
			break;
		} 
		LeanTween.moveLocalY(coin, coinTf.localPosition.y + 1.0f, 0.5f).setOnComplete(Diable).setEase(LeanTweenType.easeInBack);
	}
	
	void Diable () {
		coin.SetActive(false);
	}

	/// <summary>
	/// Maps codes 0 to 3 to sprite names; any other code keeps the current sprite.
	/// </summary>
	void SetSprite(int code) {
		switch(code) {
		case 0 :
			coinSpr.spriteName = bronze;
			break;
		case 1 :
			coinSpr.spriteName = silver;
			break;
		case 2 :
			coinSpr.spriteName = gold;
			break;
		case 3 :
			coinSpr.spriteName = platinum;
			break;
		}
	}
}
