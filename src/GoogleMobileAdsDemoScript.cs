using UnityEngine;
using System;
using GoogleMobileAds.Api;
using System.Runtime.CompilerServices;

#if (UNITY_ANDROID || UNITY_IPHONE || UNITY_WP8 || UNITY_EDITOR)
public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute (Type type) {}
}
#endif

public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler {
	readonly string[] validSkus = new string[] { "android.test.purchased" };
	public GoogleMobileAdsDemoHandler () {}
	public void OnInAppPurchaseFinished(IInAppPurchaseResult result) {
		result.FinishPurchase ();
		GoogleMobileAdsDemoScript.OutputMessage =
			"Purchase Succeeded! Credit user here.";
	}
	public bool IsValidPurchase(string sku) {
		foreach (string s in validSkus)
			if (sku == s)
				return true;
		return false;
	}
	public string AndroidPublicKey {
		get {
			return null;
		}
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	/// <summary>Set by GoogleMobileAdsDemoHandler when a purchase finishes.</summary>
	public static string OutputMessage;
}
