namespace Autodesk.DataManagement.Addin.Vault
{
    /// <summary> The CAD add-ins' entry to the document server side of the add-in framework. </summary>
    public static partial class Entry
    {
        private static readonly Options s_options = new Options();

        /// <summary> The options of the running add-in. </summary>
        public static Options Options
        {
            get { return s_options; }
        }
    }
}
