namespace Autodesk.DataManagement.Addin.Vault
{
    public static partial class Entry
    {
        /// <summary>The add-in framework's options of the running add-in (working folder mapping, ...).</summary>
        public static Autodesk.DataManagement.Addin.Framework.Configuration.Options SystemOptions
        {
            get { return Options.SystemOptions; }
        }
    }
}
