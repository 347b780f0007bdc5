namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Contract for checking SKUs, receiving finished purchases and supplying the Android key.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}
