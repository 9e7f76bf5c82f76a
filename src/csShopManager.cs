using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csShopManager : MonoBehaviour {
	public UILabel gemGoldLbl0, gemGoldLbl1;
	private ObscuredInt g0, g1;
	
	private void Start () {
		// csData.Inst.wave를 사용하여
		int section = Mathf.FloorToInt(csData.Inst.wave * 0.04f); // 7 (7개의 웨이브) 을 기준으로 한 8번째, 15번째 ... 이 횟수.
		section *= 7;
		//타 스크립트에서 반복되는 코드중에 몬스터 골드의 최대값을 구한다. -> 즉 7개 스테이지의 맨뒤 값 
		int g2 = GetMonsterGold(section + 2); 
		int g3 = GetMonsterGold(section + 3);
		int g4 = GetMonsterGold(section + 4);
		int g5 = GetMonsterGold(section + 5);
		int g6 = GetMonsterGold(section + 6);

		// 1가지 스테이지의 최대 골드 획득량 * 16 = 한 사이클동안 구할 수 있는 골드의 최대량.
		int s2 = g2 * 16; 
		int s3 = g3 * 16;
		int s4 = g4 * 16;
		int s5 = g5 * 16;
		int s6 = g6 * 16;
		
		// 그것을 총합 (*2를 해줌으로써 재미 요소 추가)
		g1 = (s2 * 5) + (s3 * 5) + (s4 * 5) + (s5 * 5) + (s6 * 5);
		g1 *= 2;
		
		g0 = Mathf.RoundToInt(g1 * 0.07f);
		
		string w = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? " gold" : " 골드";
		gemGoldLbl0.text = " " + g0 + w;
		gemGoldLbl1.text = " " + g1 + w;
		

	}
	
	public void BuyGold0(){
		int price = 20;
		if(csData.Inst.gem < price) {csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
		
		csData.Inst.gem -= price;
		csData.Inst.Set(csWords.GEM, csData.Inst.gem);
		csLobbyManager.Inst.GemUpdate();
		csLobbyManager.Inst.AddGold(g0);
	}
	public void BuyGold1(){
		int price = 200;
		if(csData.Inst.gem < price) {csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
		
		csData.Inst.gem -= price;
		csData.Inst.Set(csWords.GEM, csData.Inst.gem);
		csLobbyManager.Inst.GemUpdate();
		csLobbyManager.Inst.AddGold(g1);
	}
	
	private int GetMonsterGold(int id)
	{
		// grp and num split the id into group and position. For example, id 16 gives grp 2 and num
		// 2, so gold is 10 + 19 + 45 + 2 = 76.
		int grp = Mathf.FloorToInt(id * 0.143f);
		
		int num = id % 7; // csEnemySpawner와 동일한 코드
		
		int gold = 10; // 기본 골드 10G
		// 매 구간별로 전체 깊이 ( (n*n+n) / 2 ) 만큼 더해진다. 
		for(int i = 0; i < grp; i ++)
		{
			// Group i adds 26 * i + 19, so each group raises the per-monster gold by 26 more than
			// the last.
			gold += (26 * i) + 19;
		}
		// 출력할 몬스터의 기본 골드
		gold += num;
		return gold;
	}
	
}
