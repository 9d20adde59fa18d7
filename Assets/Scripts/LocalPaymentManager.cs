/*
 * Links JCBridge's static fields to the in-app purchase manager. Update turns inAppRequest, a
 * 1-based index into the configured products, into a purchase and then clears it.
 * OnPurchaseFinished writes inAppResponse as that product's 1-based index on success, or -1 on
 * failure.
 */
using UnityEngine;
using UnionAssets.FLE;

public class LocalPaymentManager : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		UM_InAppPurchaseManager.instance.addEventListener("on_purchase_flow_finished", OnPurchaseFinished);
		UM_InAppPurchaseManager.instance.addEventListener("on_billing_connect_finished", OnConnectFinished);
		UM_InAppPurchaseManager.instance.Init ();
	}
	
	public void Update () {
		if (JCBridge.inAppRequest > 0) {
			// Example: request 2 buys product index 1; an out-of-range request is dropped but
			// still cleared.
			if(JCBridge.inAppRequest - 1 < UltimateMobileSettings.Instance.InAppProducts.Count){
				UM_InAppPurchaseManager.instance.Purchase (UltimateMobileSettings.Instance.InAppProducts [JCBridge.inAppRequest - 1].id);
			}
			JCBridge.inAppRequest = 0;
		}
	}
	
	
	public void init() {
	}
	
	public void buyItem( string productId ) {
		UM_InAppPurchaseManager.instance.Purchase (productId);
	}
	
	
	private void OnPurchaseFinished (CEvent e) {
		UM_PurchaseResult result = e.data as UM_PurchaseResult;
		if (result.isSuccess) {
			JCBridge.inAppResponse = UltimateMobileSettings.Instance.InAppProducts.IndexOf(result.product) + 1;
		} else {
			JCBridge.inAppResponse = -1;
		}
	}
	
	private void OnConnectFinished (CEvent e) {
		UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
		if (result.isSuccess) {

		} else {

		}
	}
}
