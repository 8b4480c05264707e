namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom in-app purchase wrapper.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID from the custom in-app purchase.
        /// </summary>
        /// <value>The product ID of the purchase.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution type of the transaction.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
