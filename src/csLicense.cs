/*
 * Starts a license check on start and, when the result says not licensed or the build is not
 * genuine, clears five saved unlock and ad-removal flags.
 */
using UnityEngine;

public class csLicense : MonoBehaviour
{
	private void Start()
	{
		// Subscribed before the request starts so the handler is in place when the result comes
		// back.
		AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
		SA_Singleton<AN_LicenseManager>.Instance.StartLicenseRequest (AndroidNativeSettings.Instance.base64EncodedPublicKey);
	}
	
	private void LicenseRequestResult(AN_LicenseRequestResult result)
	{
		if (result == AN_LicenseRequestResult.RESULT_NOT_LICENSED || !Application.genuine)
		{
			csData.Inst.Set(csWords.SKILL_SLOT_ADD, false);
			csData.Inst.Set(csWords.NECK_SLOT_ADD, false);
			csData.Inst.Set(csWords.RING_SLOT_ADD, false);
			csData.Inst.Set(csWords.AD_BANNER_REMOVED, false);
			csData.Inst.Set(csWords.AD_POPUP_REMOVED, false);
		}
	}
}
