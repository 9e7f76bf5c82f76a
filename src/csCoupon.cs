/*
 * Takes a coupon code typed into an NGUI input and strips its symbols. It then clears the field,
 * upper-cases the code and passes it to csApp42 for checking.
 */
using UnityEngine;

public class csCoupon : MonoBehaviour {

	public UIInput mInput;

	// Use this for initialization
	void Start () 
	{
		mInput.label.maxLineCount = 1;
	}

	public void OpenCouponBox(GameObject go) {
		go.SetActive(true);
	}
	
	public void CloseCouponBox(GameObject go) {
		go.SetActive(false);
	}

	public void Enter() {
	
		string text = NGUIText.StripSymbols(mInput.value);
		
		// If the input is empty after stripping, this returns before any request and leaves the
		// field unchanged.
		if (!string.IsNullOrEmpty(text))
		{
			mInput.value = string.Empty;
		}
		else return;

		// The lookup uses the upper-cased text, so the case the player types does not matter.
		text = text.ToUpper();


		csApp42.Inst.CheckCoupon (text);
	}
}
