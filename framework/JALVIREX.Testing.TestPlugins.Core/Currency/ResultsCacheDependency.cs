namespace JALVIREX.Testing.TestPlugins.Core.Currency
{
    /// <summary>Whether the shown results came from the service's reference cache.</summary>
    public enum ResultsCacheDependency
    {
        NotCachedState,
        NotCached,
        NoCache,
        Cached,
        CacheHit,
        Some,
        All,
    }
}
