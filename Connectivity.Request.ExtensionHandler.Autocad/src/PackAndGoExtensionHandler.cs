/*
 * Gathers everything a drawing needs for pack and go. It first lists the drawing's dependents
 * through the shared helper. When Utilities.FileHasSynergyInvReferences reports such references,
 * it also locates a project file version and appends a node for it, which is returned as
 * projectFile too. PreProcess hands that project file to the shared utility, which downloads it
 * and updates its library paths.
 */
using System.Collections.Generic;

using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

using Connectivity.Request.ExtensionHandler.Inventor.Internal;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// Represents the Pack and Go handler for AutoCAD plugin
    /// </summary>
    [ExtensionHandlerAttribute(new string[] { "dwg" }, FileOwner = FileOwner.Derived)]
    class PackAndGoExtensionHandler : IPackAndGoExtensionHandler
    {
        public void GetDependents(Connectivity.Request.Runtime.RequestContext rContext, Connectivity.Services.Document.FileVersion fileVersion, bool getLatest, bool releasedBiased, bool isRevisionSupported, bool includeRelatedDocs, bool includeParents, bool recurseParents, bool includeDependents, bool includeAttachments, out List<PluginOperationNode> opNodeList, out PluginOperationNode projectFile)
        {
            projectFile = null;
                       
            // The listed flags are passed through unchanged, so this handler adds no filtering of
            // its own.
            opNodeList = PackAndGoHelperMethods.GetAllDependents(rContext, fileVersion, getLatest, releasedBiased, isRevisionSupported, includeRelatedDocs, includeParents, recurseParents, includeDependents, includeAttachments);

            if (Utilities.FileHasSynergyInvReferences(rContext, fileVersion, getLatest, releasedBiased))
            {
                FileVersion projectFileVersion;
                VirtualFolder vFolder;

                Utilities.FindProjectFileVersion(rContext, opNodeList, fileVersion, out projectFileVersion, out vFolder);
                // A project node is added only when both a version and its folder are found.
                // Otherwise projectFile stays null and the list holds just the dependents.
                if (projectFileVersion != null && vFolder != null)
                {
                    projectFile = new PluginOperationNode(projectFileVersion, vFolder);
                    opNodeList.Add(projectFile);
                }
            }          
        }

        public File GetProjectForFile(RequestContext rContext, File file)
        {
            return null;
        }

        public void PreProcess(RequestContext rContext, FileVersion projectFileVersion, string projectFileVirtualPath, string projectFileLocalPath)
        {
            Inventor.Internal.Utilities.DownloadProjectFileAndUpdateLibraryPaths(rContext, projectFileVersion, projectFileVirtualPath, projectFileLocalPath);
        }

    }
}
