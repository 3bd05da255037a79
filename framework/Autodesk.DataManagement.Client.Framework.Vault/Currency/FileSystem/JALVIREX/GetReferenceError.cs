// Added for the file-operation service: a provider's failure during a reference lookup.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX
{
    /// <summary>The failure of one provider on one file.</summary>
    public class GetReferenceError
    {
        public GetReferenceError(string providerName, string fileName, string exception)
        {
            ProviderName = providerName;
            FileName = fileName;
            Exception = exception;
        }

        public string ProviderName { get; private set; }

        public string FileName { get; private set; }

        /// <summary>The provider's exception text.</summary>
        public string Exception { get; private set; }
    }
}
