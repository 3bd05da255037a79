using System.Reflection;
using Autodesk.DataManagement.Client.ExtensionHandler.Inventor;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Request.Util.Apprentice
{
    /// <summary>
    /// The request handlers' reader of Inventor documents: the file-reference provider's apprentice
    /// (013's ApprenticeUtils) with the members the request handlers call in their own form.
    /// </summary>
    public class Apprentice : ApprenticeUtils
    {
        private static readonly FieldInfo s_openDoc = typeof(ApprenticeUtils).GetField("m_openDoc", BindingFlags.NonPublic | BindingFlags.Instance);

        private global::Inventor.ApprenticeServerDocument OpenDocument
        {
            get { return (global::Inventor.ApprenticeServerDocument)s_openDoc.GetValue(this); }
        }

        /// <summary>The full name of the open document; null when none is open.</summary>
        public string DocFileName
        {
            get { return OpenDocument == null ? null : OpenDocument.FullFileName; }
        }

        /// <summary>Whether the open document was written by an older Inventor and must be migrated first.</summary>
        public bool DocNeedsMigrating
        {
            get { return OpenDocument != null && OpenDocument.NeedsMigrating; }
        }

        /// <summary>Saves the renamed references of the open document (the connection only names the vault the files are in).</summary>
        public void SaveRedirectionInfo(Connection connection, string localRootDir)
        {
            SaveRedirectionInfo(localRootDir);
        }
    }
}
