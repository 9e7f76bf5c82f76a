using UnityEngine;

public enum LanguageUID {
	ENGLISH = 0,
	KOREAN
}

/// <summary>
/// Holds the language the game shows its text in. csData sets it from the system language at
/// start; the scripts read currentLanguage.
/// </summary>
public class Linguist {
	static Linguist inst;
	public static Linguist Inst{
		get{
			if(inst == null){
				inst = new Linguist();
			}
			return inst;
		}
	}

	public LanguageUID currentLanguage;

	public void SetLanguage(LanguageUID uid){
		currentLanguage = uid;
	}
}
