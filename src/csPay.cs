/*
 * Handles in-app purchases of gem packs through AndroidInAppPurchaseManager. Awake registers the
 * purchase, consume and billing-setup callbacks, and Start loads the store. Once billing connects,
 * product details are requested; when they arrive the component is marked initialized and any
 * products still listed as owned are consumed. A successful purchase grants gems and unlock flags
 * by SKU, consumes the product and reports the transaction to analytics, while a failed one shows
 * a localized error dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class csPay : MonoBehaviour 
{
	public bool isInited;
	
	private static csPay inst;
	public static csPay Inst 
	{
		get 
		{
			return inst;
		}
	}
	
	private static Dictionary<string, int> pz;
	/// <summary>
	/// The six product ids checked by InventoryEmpty; the purchase switch repeats the same strings
	/// as literals, so renaming one needs both places changed.
	/// </summary>
	private string p1000 = "android.gem.1000";
	private string p5000 = "android.gem.5000";
	private string p10000 = "android.gem.10000";
	private string p20000 = "android.gem.20000";
	private string p30000 = "android.gem.30000";
	private string p50000 = "android.gem.50000";

	private void OnProductPurchased(BillingResult result)
	{
		if(result.isSuccess)
		{
			OnProcessingPurchasedProduct(result.purchase);
		}
		else
		{
			// Any language other than English gets the second text.
			string title = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "ERROR" : "에러";
			string msg = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "Product Purchase Failed" : "아이템 구입에 실패했습니다";
			AndroidMessage.Create(title, msg);
		}
	}
	
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		// Stays 0 for an unknown SKU, which still reaches the gem add, the consume and the
		// analytics call below.
		int value = 0;
		switch(purchase.SKU)
		{
			case "android.gem.1000":
				value = 200;
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				break;
			case "android.gem.5000":
				value = 1100;
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				csData.Inst.Set(csWords.AD_POPUP_REMOVED, true);
				break;
			case "android.gem.10000":
				value = 2400;
				csData.Inst.Set(csWords.SKILL_SLOT_ADD, true);
				csData.Inst.Set(csWords.NECK_SLOT_ADD, true);
				csData.Inst.Set(csWords.RING_SLOT_ADD, true);
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				csData.Inst.Set(csWords.AD_POPUP_REMOVED, true);
				Unlock();
				break;
			case "android.gem.20000":
				value = 5200;
				csData.Inst.Set(csWords.SKILL_SLOT_ADD, true);
				csData.Inst.Set(csWords.NECK_SLOT_ADD, true);
				csData.Inst.Set(csWords.RING_SLOT_ADD, true);
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				csData.Inst.Set(csWords.AD_POPUP_REMOVED, true);
				Unlock();
				break;
			case "android.gem.30000":
				value = 8400;
				csData.Inst.Set(csWords.SKILL_SLOT_ADD, true);
				csData.Inst.Set(csWords.NECK_SLOT_ADD, true);
				csData.Inst.Set(csWords.RING_SLOT_ADD, true);
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				csData.Inst.Set(csWords.AD_POPUP_REMOVED, true);
				Unlock();
				break;
			case "android.gem.50000":
				value = 15000;
				csData.Inst.Set(csWords.SKILL_SLOT_ADD, true);
				csData.Inst.Set(csWords.NECK_SLOT_ADD, true);
				csData.Inst.Set(csWords.RING_SLOT_ADD, true);
				csData.Inst.Set(csWords.AD_BANNER_REMOVED, true);
				csData.Inst.Set(csWords.AD_POPUP_REMOVED, true);
				Unlock();
				break;
			default:
				break;
		}
		// In the lobby the gems go through csLobbyManager.AddGems; elsewhere they are added to
		// csData.gem and stored under the GEM key directly. For example, an "android.gem.5000"
		// purchase adds 1100.
		if(csLobbyManager.Inst)
		{
			csLobbyManager.Inst.AddGems(value);
		}
		else
		{
			csData.Inst.gem += value;
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);
		}
		// Consuming lets the same SKU be purchased again; the result arrives in OnProductConsumed.
		AndroidInAppPurchaseManager.Instance.Consume(purchase.SKU);
		
		GoogleProductTemplate template = AndroidInAppPurchaseManager.Instance.inventory.GetProductDetails(purchase.SKU);
		// The price text from the store's product details is parsed as a decimal and sent with its
		// currency code.
		UnityAnalyticsIntegration.Inst.Transaction(purchase.SKU, decimal.Parse(template.price), template.priceCurrencyCode);
	}
	
	private void Unlock()
	{
		// Each flag shows either the real slot or its placeholder in fakeSlots (0 skill, 1 neck, 2
		// ring), never both.
		bool unlock = csData.Inst.GetBool(csWords.SKILL_SLOT_ADD);
		csLobbyManager.Inst.sklSlot.SetActive(unlock);
		csLobbyManager.Inst.fakeSlots[0].SetActive(!unlock);
		unlock = csData.Inst.GetBool(csWords.NECK_SLOT_ADD);
		csLobbyManager.Inst.nckSlot.SetActive(unlock);
		csLobbyManager.Inst.fakeSlots[1].SetActive(!unlock);
		unlock = csData.Inst.GetBool(csWords.RING_SLOT_ADD);
		csLobbyManager.Inst.rngSlot.SetActive(unlock);
		csLobbyManager.Inst.fakeSlots[2].SetActive(!unlock);
	}
	
	private void OnProductConsumed(BillingResult result)
	{
		if(result.isSuccess)
		{
			OnProcessingConsumeProduct(result.purchase);
		}
		else
		{
			
		}
	}

	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
	}

	void Awake()
	{
		inst = this;
		
		// Subscriptions happen in Awake so they are in place before Start calls LoadStore.
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected; 
	}
	
	void Start()
	{
		AndroidInAppPurchaseManager.Instance.LoadStore();
	}
	
	private void OnBillingConnected(BillingResult result)
	{
		// Unsubscribes first so only one setup result is handled; on failure no product details
		// are requested and isInited stays false.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess)
		{
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
		}
	}
	
	private void OnRetriveProductsFinised(BillingResult result)
	{
		// Removes itself so only the first result is processed; isInited becomes true only when
		// details were retrieved.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
		if(result.isSuccess)
		{
			isInited = true;
			InventoryEmpty();
		}
	}
	
	private void InventoryEmpty()
	{
		// Consumes any of the six products the inventory still reports as owned, so each can be
		// bought again; no gems are granted on this path.
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p1000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p1000);
		}
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p5000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p5000);
		}
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p10000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p10000);
		}
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p20000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p20000);
		}
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p30000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p30000);
		}
		if(AndroidInAppPurchaseManager.Instance.inventory.IsProductPurchased(p50000))
		{
			AndroidInAppPurchaseManager.Instance.Consume(p50000);
		}
	}
}
