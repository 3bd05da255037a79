namespace Autodesk.DataManagement.Addin.Vault.Services
{
    /// <summary>The document server side of the add-in framework's root: its active data controller.</summary>
    public class Root
    {
        private static Root s_instance;

        public static Root SharedInstance
        {
            get { return s_instance ?? (s_instance = new Root()); }
        }

        /// <summary>The add-in framework's active data controller.</summary>
        public DataController DataController
        {
            get { return (DataController)Autodesk.DataManagement.Addin.Framework.Services.Root.SharedInstance.DataCtrlManager.Active; }
        }
    }
}
