namespace Autodesk.DataManagement.Addin.Vault
{
    public partial class Options
    {
        /// <summary> True shows the server status icons of the host's files. </summary>
        public bool DisplayStatusIcon { get; set; }
    }
}
