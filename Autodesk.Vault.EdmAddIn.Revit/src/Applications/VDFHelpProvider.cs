using System.IO;
using System.Reflection;
using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications
{
    /// <summary>
    /// The add-in's help for its own and the framework's dialogs: the topic's page
    /// (&lt;topic&gt;.htm) in the Help folder beside the add-in. Only a topic whose page is installed
    /// can be shown.
    /// </summary>
    internal class VDFHelpProvider : ICustomHelpProvider
    {
        public bool CanShowHelp(string helpId, object helpContext)
        {
            return !string.IsNullOrEmpty(helpId) && System.IO.File.Exists(TopicPage(helpId));
        }

        public void ShowHelp(string helpId, object helpContext)
        {
            System.Diagnostics.Process.Start(TopicPage(helpId));
        }

        /// <summary> The page of the topic in the add-in's Help folder. </summary>
        public static string TopicPage(string helpId)
        {
            return Path.Combine(HelpFolder, helpId.EndsWith(".htm") ? helpId : helpId + ".htm");
        }

        private static string HelpFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Help"); }
        }
    }
}
