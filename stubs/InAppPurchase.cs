// Stand-in for the in-app purchase object (named IAP in the menu scene). GetPrices answers the
// menu camera with the price the host set; BuyNoAds answers unpaid: it records the attempt and
// never calls BoughtNoAds.
using UnityEngine;

public class InAppPurchase : MonoBehaviour {
	public string Price = string.Empty;

	public void GetPrices() {
		Engine.Record("IAP GetPrices");
		GameObject.FindWithTag("MainCamera").SendMessage("SetIAPPrices", Price);
	}
	public void BuyNoAds() {
		Engine.Record("IAP BuyNoAds: not paid");
	}
}
