// Stand-in for the Android native plugin's in-app billing: it answers unpaid (setup not
// available, purchases fail) unless a test's own call sets products and a paid state.
// Answers come on the next frame, as the store's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
	public string priceCurrencyCode;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;
}

public class AndroidInventory
{
	internal List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal List<string> purchased = new List<string>();
	public GoogleProductTemplate GetProductDetails(string sku) { return products.Find(p => p.SKU == sku); }
	public bool IsProductPurchased(string sku) { return purchased.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
	static AndroidInAppPurchaseManager()
	{
		Engine.OnReset += () => ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
	}

	public AndroidInventory inventory = new AndroidInventory();
	bool paid;

	/// <summary>For tests only: products on sale and a store that takes payment.</summary>
	public void SetPaidForTest(params GoogleProductTemplate[] products)
	{
		inventory.products.AddRange(products);
		paid = true;
	}

	static void Answer(Func<Action<BillingResult>> handler, bool success, string sku)
	{
		BillingResult result = new BillingResult { isSuccess = success, purchase = new GooglePurchaseTemplate { SKU = sku } };
		Engine.Post(() => { if(handler() != null) handler()(result); });
	}
	public void LoadStore() { Answer(() => ActionBillingSetupFinished, paid, null); }
	public void RetrieveProducDetails() { Answer(() => ActionRetrieveProducsFinished, paid, null); }
	public void Purchase(string sku)
	{
		bool ok = paid && inventory.GetProductDetails(sku) != null;
		if(ok) inventory.purchased.Add(sku);
		Answer(() => ActionProductPurchased, ok, sku);
	}
	public void Consume(string sku)
	{
		bool ok = inventory.purchased.Remove(sku);
		Answer(() => ActionProductConsumed, ok, sku);
	}
}
