using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csScoreManager : MonoBehaviour {
	public GameObject newGo;
	public UILabel scoreLbl, curScoreLbl, bestScoreLbl;
	
	private ObscuredInt scoreAcc;	
	
	public void ScoreUpdate(int score){
		// 킬당 0.1의 보너스 점수, 넣으면 액수가 너무 큰 관계로 1을 더 넣어준다.
		score = Mathf.RoundToInt(score * 0.1f) + 1;
		
		scoreAcc += score;
		scoreLbl.text = scoreAcc.ToString("0");
	}
	public void SummitScore(){
		int highest = csData.Inst.GetInt(csWords.HIGHEST);
		// Only a strictly higher score is saved, submitted and posted. A tie shows no new-record
		// marker.
		if(scoreAcc > highest)
		{
			newGo.SetActive(true);
			highest = scoreAcc;
			csData.Inst.Set(csWords.HIGHEST, highest);
			csGooglePlay.Inst.SummitScore(highest);
			
			// 최고 기록이므로 트위터 글 보내기
			csSocial.Inst.AutoPostWithTwitter();

		}
		
		curScoreLbl.text = scoreAcc.ToString();
		bestScoreLbl.text = highest.ToString();
	}
	
	public int GetScore() {return scoreAcc;}

}
