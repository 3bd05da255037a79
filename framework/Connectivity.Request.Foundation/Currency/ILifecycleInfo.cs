namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The lifecycle an entity is in: its definition and state. </summary>
    public interface ILifecycleInfo
    {
        long DefinitionId { get; }
        long StateId { get; }
        string StateName { get; }
        bool IsConsumable { get; }
        /// <summary> Whether the state is an obsolete one. </summary>
        bool IsObsolete { get; }
    }

    /// <summary> The category an entity belongs to. </summary>
    public interface ICategoryInfo
    {
        long CategoryId { get; }
    }
}
