namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This interface provides methods which the Mobile Ad's Unity plugin uses to communicate to the native Mobile
    // Ad SDK.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes the app ID. The setters below apply volume, mute and pause settings app-wide.
        /// </summary>
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
