namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase result exposing its product id and a finish call.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
        string ProductId { get; }
    }
}
