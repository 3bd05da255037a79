using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.Framework
{
    public static partial class FrameworkUtils
    {
        /// <summary> Shows the object in the main window (as a link from another program does) and brings the window to the front. </summary>
        public static void GoToUrlObject(IExplorerObject explorerObject)
        {
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            if (form == null || explorerObject == null)
                return;
            // An object that names its own place (an item: the Item Master) is shown selected in that place's view;
            // opening it as a place of its own would show no view.
            IExplorerShortcut shortcut = explorerObject as IExplorerShortcut;
            if (shortcut != null && shortcut.CanCreateShortcut(null, explorerObject))
                shortcut.CreateShortcut(null, explorerObject).Select(null, false);
            else
                form.OpenObject(explorerObject);
            form.Activate();
        }

        /// <summary>
        /// The web client's address of each object ("http://server/AutodeskTC/vault/ENTITYCLASS/id"),
        /// on the server of the signed-in connection.
        /// </summary>
        public static string[] GenerateThinClientURLs(long[] ids, string entityClassId)
        {
            Connection connection = ExplorerApp.Application == null ? null : ExplorerApp.Application.GetVdfConnection();
            string server = connection == null ? "localhost" : connection.Server;
            string vault = connection == null ? string.Empty : connection.Vault;
            return Array.ConvertAll(ids, id => string.Format("http://{0}/AutodeskTC/{1}/{2}/{3}",
                server, Uri.EscapeDataString(vault), entityClassId, id));
        }
    }
}
