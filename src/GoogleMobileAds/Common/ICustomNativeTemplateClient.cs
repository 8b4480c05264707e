using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// CustomNativeTemplateClient interface type.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template identifier.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image associated with the assetName as a byte array.
        /// </summary>
        /// <returns>The image as a byte array.</returns>
        /// <param name="key">The name of the asset.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns text associated with the provided asset name.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs a click action for the associated ad's asset.
        /// </summary>
        /// <param name="assetName">The name of the asset.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for the CustomNativeTemplateAd tracking.
        /// </summary>
        void RecordImpression();
    }
}
