namespace Connectivity.Request.Foundation.Currency
{
    /// <summary>
    /// An object of the vault (folder, file version, custom entity, …) whose properties the
    /// requests read and write.
    /// </summary>
    public interface IEntity
    {
    }
}
