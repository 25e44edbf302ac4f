namespace GoogleMobileAds.Api
{
    /// <summary>
    /// In app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product id.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }
}
