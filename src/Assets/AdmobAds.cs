/*
 * Wraps the Google Mobile Ads banner and interstitial behind one lazily created instance, so every
 * caller shares the same interstitial and the same current banner view. The interstitial object
 * exists from construction but must be loaded through RequestInterstitial before ShowInterstitial
 * will display it, while ShowBanner builds and loads a banner itself when none exists yet.
 */
using GoogleMobileAds.Api;

namespace Assets
{
    class AdmobAds
    {
        BannerView bannerView;
        AdRequest request;
        InterstitialAd interstitial = new InterstitialAd( "YOUR_INTERSTITIAL_AD_UNIT_ID");

        private static AdmobAds instance = null;
        /// <summary>
        /// The instance is built on the first read of this property; the constructor is private, so
        /// this is the only way to obtain one.
        /// </summary>
        public static AdmobAds Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdmobAds();
                }
                return instance;
            }
        }

        private AdmobAds()
        {

        }
        public void RequestInterstitial()
        {
            AdRequest request =
            new AdRequest.Builder()
                       .Build();

        // Load the interstitial with the request.
            interstitial.LoadAd(request);

        }
        public void ShowInterstitial()
        {
          // If the load has not finished or did not succeed, the call does nothing and nothing
          // here retries the load.
          if (interstitial.IsLoaded())
          {
              interstitial.Show();
          } 
        }
        public void RequestBanner()
        {
            string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
            // Each call replaces the stored view with a new standard-size banner anchored at the
            // bottom of the screen.
            bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
            // Create an empty ad request.
            request = new AdRequest.Builder()
             .Build();
            bannerView.LoadAd(request);
        }
        public void ShowBanner()
        {
            // Only the first call builds and loads a banner; later calls show the same view again.
            if (bannerView == null)
            {
                RequestBanner();
            }
            bannerView.Show();
        }
        public void HideBanner()
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }
    }
}
