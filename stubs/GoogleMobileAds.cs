// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an ad service that only prints what it
// would show. It makes no purchase: the purchase interfaces are here for src/ to implement.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		readonly string unitId;
		public BannerView (string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; }
		public void LoadAd (AdRequest request) { Console.WriteLine ("BannerView.LoadAd: " + unitId); }
		public void Show () { Console.WriteLine ("BannerView.Show: " + unitId); }
		public void Hide () { Console.WriteLine ("BannerView.Hide: " + unitId); }
		public void Destroy () { Console.WriteLine ("BannerView.Destroy: " + unitId); }
	}

	public class InterstitialAd
	{
		readonly string unitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { unitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }

		/// <summary>An interstitial shows once; another needs a new LoadAd.</summary>
		public void Show ()
		{
			Console.WriteLine ("InterstitialAd.Show: " + unitId);
			loaded = false;
		}
	}

	public interface IInAppPurchaseResult
	{
		void FinishPurchase ();
	}

	public interface IInAppPurchaseHandler
	{
		void OnInAppPurchaseFinished (IInAppPurchaseResult result);
		bool IsValidPurchase (string sku);
		string AndroidPublicKey { get; }
	}
}
