namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of a native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// A native ad that is template provided by Google.
        CustomTemplate,
    }
}
