namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions
{
    /// <summary> Why a file could not be acquired. </summary>
    public class FileAcquisitionRestriction
    {
        public FileAcquisitionRestriction(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; private set; }
    }
}
