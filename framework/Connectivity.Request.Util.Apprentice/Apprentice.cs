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

        /// <summary>What callers report when the Apprentice server can't be started.</summary>
        public const string ApprenticeNotAvailableMessage = "The Inventor Apprentice server is not available on this machine.";

        /// <summary>
        /// Renames a member in the table of the open factory document; the error text, or an empty
        /// string when renamed. The plain host's documents hold no factory tables.
        /// </summary>
        public string UpdateMemberName(string oldMemberName, string newMemberName)
        {
            if (OpenDocument == null)
                return "No document is open.";
            global::Inventor.PartComponentDefinition part = OpenDocument.ComponentDefinition as global::Inventor.PartComponentDefinition;
            global::Inventor.AssemblyComponentDefinition assembly = OpenDocument.ComponentDefinition as global::Inventor.AssemblyComponentDefinition;
            if ((part == null || !part.IsiPartFactory) && (assembly == null || !assembly.IsiAssemblyFactory))
                return OpenDocument.FullFileName + " is no factory, so it has no member " + oldMemberName + ".";
            return "The factory table of " + OpenDocument.FullFileName + " can't be written here.";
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
