/*
 * Handles file replacement for AutoCAD drawings and projects. It gathers a file's dependents as
 * operation nodes, checks whether a file may serve as a replacement, and hands reference fixing to
 * FixReferenceUtils. GetDependents marks the first node as the replaced file and the others as
 * overwrites. Several members return fixed answers: no additional dependents, no validation
 * message, no data-loss warnings, replacement with a grandparent allowed, and no pre-download
 * work.
 */
using System;
using System.Collections.Generic;
using VaultServices = Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using System.IO;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    public class ReplaceExtensionHandler: IReplaceExtensionHandler
    {
        private GetFileVersionDependentsHelper m_fvdh = new GetFileVersionDependentsHelper();
        public ReplaceExtensionHandler()
        {
        }
        /// <summary>
        /// Collects the dependents through ReplaceExtHandler with the shared helper and sets their
        /// default operations; the first node in the returned list is treated as the file being
        /// replaced.
        /// </summary>
        public List<PluginOperationNode> GetDependents(VaultServices.FileVersion fileVersion)
        {
            List<PluginOperationNode> dependents = ReplaceExtHandler.GetDependentOperationNodes(fileVersion, null, m_fvdh);
            SetDefaultOpTypes(dependents);

            return dependents;
        }

        public List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode)
        {
            return new List<PluginOperationNode>();
        }


        public bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            return FixReferenceUtils.IsFixableDependent(parent.FileVersion.Name, child.FileVersion.Name);
        }

        /// <summary>
        /// Two progress steps are budgeted per node, one for setting up the replacements and one
        /// for applying them. References are updated only if setup reported no errors; every error
        /// found is returned, and projectNodeUsed stays empty.
        /// </summary>
        public List<PluginStatus> UpdateReferences(List<PluginOperationNode> opNodes, Request.Document.Currency.IProgressNotifier progressNotifier,
            out string projectNodeUsed)
        {
            List<PluginStatus> errors = new List<PluginStatus>();
            Dictionary<string, List<PluginVersionDependency>> hashRefReplacements
                = new Dictionary<string,List<PluginVersionDependency>>();
            projectNodeUsed = String.Empty;
            progressNotifier.NumFiles = (opNodes.Count) * 2;
            PluginOperationNode topNode = opNodes[0];

            FixReferenceUtils.SetupReferenceReplacements(hashRefReplacements, opNodes, errors, progressNotifier);
            if (errors.Count == 0)
            {
                FixReferenceUtils.UpdateAllReferences(hashRefReplacements, opNodes, errors, progressNotifier);
            }
            return errors;
        }

        public string ValidateReplaceFile(VaultServices.File originalFile, List<PluginOperationNode> deps, VaultServices.File
            newFile, VaultServices.Folder newFolder)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the file may be used as a replacement, otherwise a message saying why
        /// not. Project files pass without further checks and AutoCAD Electrical config files are
        /// refused; any other file is opened as a drawing, and an open failure, an unsupported
        /// version or a non-AutoCAD drawing type each produce a message.
        /// </summary>
        public string GetReplaceFileRestriction(string fullFileName)
        {
            string retVal = null;

            //If project ignore
            if (FixReferenceUtils.IsAceProjectFile(fullFileName))
                return retVal;
            //Check if AutocadE
            else if (FixReferenceUtils.IsAceConfigFile(fullFileName))
            {
                return String.Format(Strings.replaceFileIsAcadEConfig, Path.GetFileName(fullFileName));
            }
            DwgDatabase dwgDatabase = null;
            try
            {
                dwgDatabase = new DwgDatabase(fullFileName);
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
            bool supportedVersion = dwgDatabase.IsSupportedFileVersion();
            if (!supportedVersion)
            {
                // The database is closed on each path that follows a successful open.
                dwgDatabase.Close();
                return Connectivity.Explorer.ExtensionHandlerAutocad.Strings.renameACADOldVersion;
            }
            if (dwgDatabase.GetDwgFileType() != DwgFileType.Acad)
            {
                retVal = String.Format(Strings.replaceFileIsNonAcad, Path.GetFileName(fullFileName));
            }
            dwgDatabase.Close();

            return retVal;
        }

        /// <summary>
        /// Only drawings and config files need the restriction check before replacement.
        /// </summary>
        public bool IsPrecheckRequired(string fileName)
        {
            if (FixReferenceUtils.IsDwgFile(fileName) || FixReferenceUtils.IsAceConfigFile(fileName))
                return true;

            return false;
        }

        public string GetDataLossWarnings(string parentsList, out List<PluginStatus> warningsList)
        {
            warningsList = null;
            
            return null;
        }

        public bool IsReplaceWithGrandParentAllowed()
        {
            return true;
        }

        public void PreDownload(Request.Document.Currency.FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
            return;
        }

        /// <summary>
        /// Expects at least one node: the first becomes Replace, and every other node becomes
        /// Overwrite unless it is already Replace.
        /// </summary>
        private void SetDefaultOpTypes(List<PluginOperationNode> dependents)
        {
            // mark as replace the top (first) node
            PluginOperationNode parentNode = dependents[0];
            parentNode.OperationType = PluginOperationNode.FileOperationType.Replace;

            for (int i = 1; i < dependents.Count; i++)
            {
                PluginOperationNode childNode = dependents[i];
                if (childNode.OperationType != PluginOperationNode.FileOperationType.Replace)
                {
                    childNode.OperationType = PluginOperationNode.FileOperationType.Overwrite;
                }
            }
        }
    }
}
