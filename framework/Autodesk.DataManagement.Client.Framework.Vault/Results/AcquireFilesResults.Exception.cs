namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public partial class FileAcquisitionResult
    {
        /// <summary> What stopped the file's acquisition; null when nothing did. </summary>
        public System.Exception Exception { get; internal set; }
    }
}
