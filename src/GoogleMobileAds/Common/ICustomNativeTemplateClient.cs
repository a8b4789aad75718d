namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // This interface provides the methods which the Mobile Ad's Unity plugin uses to communicate with the native
    // CustomNativeTemplateAd interface.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID.
        string GetTemplateId();

        // Gets the image corresponding to a specified asset name as a byte array.
        byte[] GetImageByteArray(string key);

        // Gets the available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the text corresponding to a specified asset name.
        string GetText(string key);

        // Called when an asset has been clicked.
        void PerformClick(string assetName);

        // Records that an impression has occurred.
        void RecordImpression();
    }
}
