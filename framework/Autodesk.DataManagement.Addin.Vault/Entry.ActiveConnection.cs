namespace Autodesk.DataManagement.Addin.Vault
{
    public static partial class Entry
    {
        /// <summary>
        /// The add-in framework's active data controller, which the framework creates from this
        /// assembly (DataController).
        /// </summary>
        public static DataController ActiveConnection
        {
            get { return Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController as DataController; }
        }
    }
}
