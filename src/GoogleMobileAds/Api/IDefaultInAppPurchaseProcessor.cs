namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Default in-app purchase processor interface.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Read-only, so the implementer alone supplies its value. No member of this interface uses
        /// it.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Processes the completed default in app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines valid purchase.
        /// </summary>
        /// <returns><c>true</c>, if valid purchase was determined, <c>false</c> otherwise.</returns>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);
    }
}
