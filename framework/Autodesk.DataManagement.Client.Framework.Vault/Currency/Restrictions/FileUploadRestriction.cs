namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions
{
    /// <summary> Why a file of an upload was not checked in. </summary>
    public class FileUploadRestriction
    {
        public FileUploadRestriction(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; private set; }
    }
}
