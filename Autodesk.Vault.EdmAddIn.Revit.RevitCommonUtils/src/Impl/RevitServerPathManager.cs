using System;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl {
    [ActiveClass(typeof(IRevitServerPathManager))]
    public class RevitServerPathManager : IRevitServerPathManager {

        // path is the full path such as "RSN://server01/RevitServerTest/Projects/ABTestProject/Worksets"
        public RevitServerPath GetRevitServerPath(string revitServerPath) {
            // Both invalid cases use the same resource message, formatted with the offending path.
            if (string.IsNullOrEmpty(revitServerPath)) {
                throw new RevitCommonUtilsException(string.Format(Resource.E_RevitServerPathInvalid, revitServerPath));
            }

            // remove trailing "/"
            revitServerPath = revitServerPath.TrimEnd(new char[] { '/' });

            if (!this.IsRevitServerPath(revitServerPath)) {
                throw new RevitCommonUtilsException(string.Format(Resource.E_RevitServerPathInvalid, revitServerPath));
            }
            
            // Get "server01/RevitServerTest/Projects/ABTestProject/Worksets"
            string rsFullPath = revitServerPath.Substring("RSN://".Length);

            string serverPath = String.Empty;
            // Get "server01"
            int pos = rsFullPath.IndexOf('/');
            // If no "/". then no further path.
            if (-1 == pos) {
                serverPath = "/";
            }
            else {
                // Get "/RevitServerTest/Projects/ABTestProject/Worksets"
                serverPath = rsFullPath.Substring(pos).TrimEnd('/');
                // Get "server01"
                rsFullPath = rsFullPath.Substring(0, pos);
            }

            // if serverPath is empty treat it as root folder
            if (string.IsNullOrEmpty(serverPath)) {
                serverPath = "/";
            }
            RevitServerPath rsPath = new RevitServerPath() {
                RevitServer = rsFullPath,
                Path = serverPath,
            };

            return rsPath;
        }

        public bool IsRevitServerPath(string filePath) {
            if (string.IsNullOrEmpty(filePath)) {
                return false;
            }
            return filePath.StartsWith("RSN://", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
