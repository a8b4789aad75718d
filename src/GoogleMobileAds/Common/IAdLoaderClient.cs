namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // This interface provides the methods which the Mobile Ad's Unity plugin uses to communicate with the native AdLoader
    // interface.
    public interface IAdLoaderClient
    {
        // Occurs when an ad loader fails to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad loader loads an ad.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results come through the two events above, so subscribe to them before calling this.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
