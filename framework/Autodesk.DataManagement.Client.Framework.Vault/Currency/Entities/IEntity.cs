namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> An object of the vault (a file version, ...) that carries properties. </summary>
    public interface IEntity
    {
        long EntityIterationId { get; }
        long EntityMasterId { get; }
        string EntityName { get; }
    }
}
