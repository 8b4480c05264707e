namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom in-app purchase processor interface
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an in-app purchase.
        /// </summary>
        /// <param name="purchase">Purchase object.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
