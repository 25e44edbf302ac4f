namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handler for in app purchase result.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Invoked when an in app purchase is completed.
        /// </summary>
        /// <value>The verification result.</value>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Returns whether an in app purchase is valid, before doing the actual purchase.
        /// </summary>
        /// <returns>Returns true if the purchase is valid.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key, which is required by the SKU verifier.
        /// </summary>
        /// <value>Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
