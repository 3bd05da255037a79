namespace Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers
{
    /// <summary> Marks a class that the client framework loads as an extension handler. </summary>
    public interface IExtensionHandlerProvider
    {
    }
}
