namespace Connectivity.Request.Foundation.Currency
{
    /// <summary>
    /// An object of the vault (folder, file version, custom entity, …) whose properties the
    /// requests read and write.
    /// </summary>
    public interface IEntity
    {
        long EntityIterationId { get; }

        long EntityMasterId { get; }

        string EntityName { get; }

        bool IsCloaked { get; }

        bool Locked { get; }

        /// <summary> The class the client treats the entity as (its services are found by it). </summary>
        string EntityClassId { get; }

        /// <summary> The server's class of the entity ("FILE", "FLDR", "ITEM", "CO", ...). </summary>
        string ServerEntityClassId { get; }

        /// <summary> The link the entity was reached through, or null when it is not a link. </summary>
        LinkInfo LinkInfo { get; }
    }
}
