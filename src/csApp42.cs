/*
 * Reads the installed Android package info and checks coupon codes against an App42 storage
 * collection. Start subscribes to the package-info event, requests the info and builds the
 * ServiceAPI client. The handler parses the version code and sets isGajja when the package name
 * differs from a fixed one, then sets isCheckComplete. CheckCoupon shows a preloader and queries
 * the Coupon collection by code; CouponCheckResponse credits gems or gold and deletes those
 * coupons, while reuse coupons are limited by a stored flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.email;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class csApp42 : MonoBehaviour {

	const string dbName = "DB";

	public int currentCode = 1;
	public int updateCode = -1;

	public bool isCheckComplete;
	public bool isGajja;

	private static csApp42 inst;
	public static csApp42 Inst {
		get {
			if (inst == null) {
				inst = FindObjectOfType<csApp42>();				
			}
			return inst;
		}
	}
	void OnPackageInfoLoaded(PackageAppInfo PacakgeInfo) {
		// Unsubscribes first so a later load event does not run this handler again.
		AndroidAppInfoLoader.ActionPacakgeInfoLoaded -= OnPackageInfoLoaded;
		string versionCode = SA_Singleton<AndroidAppInfoLoader>.Instance.PacakgeInfo.versionCode;
		// int.Parse throws on a non-numeric version code, which would leave isCheckComplete false.
		currentCode = int.Parse(versionCode);

		string right = "com.bririfen.nnmfghtr3paid";
		string testPack = SA_Singleton<AndroidAppInfoLoader>.Instance.PacakgeInfo.packageName;

		if(testPack != right)
			isGajja = true;
		// Set last, so code polling this flag sees isGajja and currentCode already final.
		isCheckComplete = true;

	}

	void Start () {
		AndroidAppInfoLoader.ActionPacakgeInfoLoaded += OnPackageInfoLoaded;
		SA_Singleton<AndroidAppInfoLoader>.Instance.LoadPackageInfo ();

		// sp is only built here, so CheckCoupon and DeleteCoupon need Start to have run first.
		sp = new ServiceAPI (apiKey, secretKey);
	}

	private string apiKey =	"YOUR_APP42_API_KEY";
	private string secretKey = "YOUR_APP42_SECRET_KEY";

	ServiceAPI sp ;
	StorageService storageService;

	public void CheckCoupon(string text) {
		if(Linguist.Inst.currentLanguage == LanguageUID.KOREAN) {
			AndroidNativeUtility.ShowPreloader("쿠폰", "잠시만 기다려 주세요");
		}
		else {
			AndroidNativeUtility.ShowPreloader("Coupon", "Wait a second please");
		}
		storageService = sp.BuildStorageService();
		storageService.FindDocumentByKeyValue (dbName, "Coupon", "coupon", text, new CouponCheckResponse ());
	}

	public void DeleteCoupon(string text) {
		storageService = sp.BuildStorageService();
		storageService.DeleteDocumentById(dbName, "Coupon", text, new DeleteResponse ());
	}
}

public class CouponCheckResponse : App42CallBack {

	static Dictionary<string, int> dic;

	public void OnSuccess(object response){
		if(response is Storage){
			Storage storage  = (Storage) response;
			IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList();
			// Only the first comma-separated pair of each document is read. For {"gem":"10",...},
			// splitting at ':' gives {"gem" and "10", and the text between the first two quotes
			// yields code gem and value 10.
			for(int i = 0; i < storage.GetJsonDocList().Count; i++){
				string doc = jsonDocList[i].GetJsonDoc ();
				string[] s = doc.Split (',');
				string[] coupon = s[0].Split (':');
				string code = coupon[0].Split ('"')[1];
				string value = coupon[1].Split ('"')[1];
				// Any other code matches no case, so nothing is credited and the preloader is not
				// hidden here.
				switch(code) {
				case "gem":
					int gem = int.Parse(value);
					csLobbyManager.Inst.AddGems(gem);
					// After crediting, the coupon is deleted by document id; DeleteResponse then
					// hides the preloader and shows the success toast.
					csApp42.Inst.DeleteCoupon(jsonDocList[i].GetDocId ());
					break;
				case "gold":
					int gold = int.Parse(value);
					csLobbyManager.Inst.AddGold(gold);
					csApp42.Inst.DeleteCoupon(jsonDocList[i].GetDocId ());		
					break;
				case "reuse":
					// The document id keys a saved used flag, so a reuse coupon stays in storage
					// and credits only once per saved csData.
					string textNum = jsonDocList[i].GetDocId ();
					if(csData.Inst.GetBool("COUPON_CODE_USED" + textNum)) {
						textNum 
						= Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
							"Code already used" : "이미 사용한 코드입니다.";
					}
					else {
						csData.Inst.Set("COUPON_CODE_USED" + textNum, true);
						int gemToAdd = int.Parse(value);
						csLobbyManager.Inst.AddGems(gemToAdd);						
						textNum = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
							"Success" : "성공";

					}
					AndroidNativeUtility.HidePreloader();
					AndroidToast.ShowToastNotification(textNum);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Any failed lookup is reported to the player as an invalid code.
	/// </summary>
	public void OnException(System.Exception e){
		AndroidNativeUtility.HidePreloader();
		if(Linguist.Inst.currentLanguage == LanguageUID.KOREAN) {
			AndroidToast.ShowToastNotification("유효하지 않은 코드입니다");
		}
		else {
			AndroidToast.ShowToastNotification("Invalid code");
		}
	}
}

public class DeleteResponse : App42CallBack {
	public void OnSuccess(object response){
		AndroidNativeUtility.HidePreloader();
		if(Linguist.Inst.currentLanguage == LanguageUID.KOREAN) {
			AndroidToast.ShowToastNotification("성공");
		}
		else {
			AndroidToast.ShowToastNotification("Success");
		}
	}
	
	public void OnException(System.Exception e){
		AndroidNativeUtility.HidePreloader();
	}
}
