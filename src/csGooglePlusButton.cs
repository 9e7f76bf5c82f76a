/*
 * Owns one native plus-one button for the game's store page, created in Awake and anchored at the
 * top centre. ShowBtn and HideBtn act only when its shown state differs.
 */
using UnityEngine;

public class csGooglePlusButton : MonoBehaviour {
	
	AN_PlusButton PlusButton;
	
	private static csGooglePlusButton inst = null;
	public static csGooglePlusButton Inst{
		get
		{
			return inst;
		}
	}
	
	
	void Awake()
	{
		inst = this;
		
		string link = "https://market.android.com/details?id=com.bririfen.nnmfghtr3paid";
		
		PlusButton = new AN_PlusButton(link, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
		
		PlusButton.SetGravity(TextAnchor.UpperCenter);
	}
	
	
	public void ShowBtn()
	{
		if (!PlusButton.IsShowed) {
			PlusButton.Show();
		}
	}
	public void HideBtn()
	{
		if ( PlusButton.IsShowed )
		{
			PlusButton.Hide();
		}
	}
	
}
