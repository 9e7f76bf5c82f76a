using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Hands the game's purchases and finished runs to the analytics service.
/// </summary>
public class UnityAnalyticsIntegration {
	static UnityAnalyticsIntegration inst;
	public static UnityAnalyticsIntegration Inst{
		get{
			if(inst == null){
				inst = new UnityAnalyticsIntegration();
			}
			return inst;
		}
	}

	public void Transaction(string productId, decimal price, string currency){
		Analytics.Transaction(productId, price, currency);
	}

	/// <summary>
	/// Sends the totals csGameManager gathered over the run.
	/// </summary>
	public void GameOver(){
		csGameManager gm = csGameManager.Inst;
		Analytics.CustomEvent("gameOver", new Dictionary<string, object>{
			{"startWave", gm.START_WAVE},
			{"progressWave", gm.PROGRESS_WAVE},
			{"gold", gm.ACC_GOLD},
			{"gem", gm.ACC_GEM},
			{"hpPotion", gm.ACC_HP},
			{"spPotion", gm.ACC_SP},
			{"magic", gm.ACC_MG}
		});
	}
}
