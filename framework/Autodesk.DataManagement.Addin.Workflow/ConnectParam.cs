using Autodesk.DataManagement.Addin.Vault;

namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary> How a sign-in runs: what it signs in with, and whether it is automatic or silent. </summary>
    public class ConnectParam
    {
        public ConnectInfo ConnectInfo { get; set; }

        /// <summary> The sign-in the add-in makes by itself at start, with the remembered settings. </summary>
        public bool IsAuto { get; set; }

        /// <summary> No dialog: the sign-in uses ConnectInfo as it is. </summary>
        public bool IsSilent { get; set; }
    }
}
