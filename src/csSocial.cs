/*
 * Builds a share message from the current score and the saved best, worded by Linguist's current
 * language, and sends it with tex through the Android Twitter manager or the Android share intent.
 */
using UnityEngine;

public class csSocial : MonoBehaviour {

	private static csSocial inst;
	public static csSocial Inst{
		get{
			return inst;
		}
	}

	public Texture2D tex;

	void Awake(){
		inst = this;
	}

	/// <summary>
	/// Posts only if already authenticated and otherwise does nothing.
	/// </summary>
	public void AutoPostWithTwitter(){
		if(SA_Singleton<AndroidTwitterManager>.Instance.IsAuthed){
			SA_Singleton<AndroidTwitterManager>.Instance.Post(GetShareText(), tex);
		}
	}

	/// <summary>
	/// When not authenticated it starts sign-in instead of posting, so the player must press again
	/// to share.
	/// </summary>
	public void TwitterShare() {
		if(SA_Singleton<AndroidTwitterManager>.Instance.IsAuthed) {
			SA_Singleton<AndroidTwitterManager>.Instance.Post(GetShareText(), tex);
		}
		else {
			SA_Singleton<AndroidTwitterManager>.Instance.AuthenticateUser();
		}
	}
	
	public void NativeShare(){	
		AndroidSocialGate.StartShareIntent(GetTitleText(), GetShareText(), tex, string.Empty);
	}
	
	/// <summary>
	/// English text only for ENGLISH; every other language gets the second string.
	/// </summary>
	string GetTitleText(){
		return (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "Share Noname Knight 3" : "노나메 용사 3 공유하기";
	}
	
	/// <summary>
	/// The score comes from the running game and the best from the saved HIGHEST value; a fixed
	/// link is appended.
	/// </summary>
	string GetShareText(){
		int score = csGameManager.Inst.scoreSc.GetScore();
		int highest = csData.Inst.GetInt(csWords.HIGHEST);
		
		string outputStr = 
			(Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ?
			score.ToString() + " on #nonameknight3 My Best is " + highest.ToString() :
			score.ToString() + " #노나메용사3 나의 최고 기록은 " + highest.ToString();
		
		outputStr += " http://share.example/knight3";
		
		return outputStr;
	}	
}
