namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase resolution type.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Result is a failed purchase.
        /// </summary>
        Failure = 0,
        /// <summary>
        /// Result is a successful purchase.
        /// </summary>
        Success = 1,
        /// <summary>
        /// Result is a cancelled purchase.
        /// </summary>
        Cancelled = 2,
        /// <summary>
        /// Result is an invalid product.
        /// </summary>
        InvalidProduct = 3
    }
}
