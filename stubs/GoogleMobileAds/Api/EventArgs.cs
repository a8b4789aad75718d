// Stand-in for the Google Mobile Ads SDK's types that the interfaces in src/GoogleMobileAds name.
// Nothing calls them, so they are empty.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
