namespace Connectivity.Request.Common.Services
{
    /// <summary>
    /// Told when a handler changes an item the caller shows (e.g. the new name a copy gets), so the
    /// caller can show it; the caller hands it in through the request context.
    /// </summary>
    public interface ICurrencyChangeService
    {
        void CurrencyUpdated(CommonRequestEventArgs args, object changedItem);
    }
}
