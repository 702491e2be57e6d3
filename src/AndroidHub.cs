/*
 * Creates the billing client in Awake and passes each purchase's result to
 * MainController.SetNoAds; it also formats result events for Util.LogEvent and releases billing.
 */
using UnityEngine;
using Billing;
public class AndroidHub : MonoBehaviour {
	
	public static AndroidHub Instance;
	
	private BillingClient billing;
	
	private void Awake() {
		Instance = this;
		billing = new BillingClient();
	}
	
	public void LogEvent_Result(string distance, string stars) {
		Util.LogEvent(string.Format("result {0}km {1} stars", distance, stars));
	}
	
	public void TryBuy(string sku) {
		MainController.Instance.SetNoAds(billing.Purchase(sku));
	}
	
	public void Release() {
		billing.Release();
	}
}
