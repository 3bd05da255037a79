// Added for the file-operation service: what a reference lookup returns.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX
{
    /// <summary>The references found for a file, and the errors of the providers that failed.</summary>
    public class GetReferencesResult
    {
        public GetReferencesResult(Reference[] references, GetReferenceError[] errors)
        {
            References = references ?? new Reference[0];
            Errors = errors ?? new GetReferenceError[0];
        }

        public Reference[] References { get; private set; }

        public GetReferenceError[] Errors { get; private set; }
    }
}
