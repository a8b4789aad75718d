namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown is 0, the default value of an unset field.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// Represents the type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native custom template ad, composed of UI components.
        /// </summary>
        CustomTemplate
    }

    /// <summary>
    /// Represents the available positions that adds may be shown at.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are implicit, from Top as 0 to Center as 6. Reordering the members changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
