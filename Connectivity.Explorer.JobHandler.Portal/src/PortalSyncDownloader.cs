/*
 * Pulls files from the shared-folder location that corresponds to the job's mapping into Vault.
 * The constructor resolves that location to a drive item and settles the outcome early when the
 * mapping is out of scope, the folder is missing or the item is not a folder. GetFilesToDownload
 * then walks the folder's files, going into subfolders only when the mapping applies to them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Portal;
using File = System.IO.File;

namespace Connectivity.Explorer.JobHandler.Portal
{
    /// <summary>
    ///     Downloads Files from the mapped Shared Folder location to Vault
    /// </summary>
    internal class PortalSyncDownloader : PortalDownloader
    {
        private Item m_mappingItem;

        public PortalSyncDownloader(IJob job, IJobProcessorServices context) : base(job, context)
        {
            // Without both definitions no outcome is set here and m_mappingItem stays null.
            if (portalDef == null || mappingDef == null) return;

            // This is a plain string-prefix test. A portal path of "$/Projects" accepts a mapping
            // of "$/Projects/A" but rejects "$/Other", which ends the job as an informational
            // success.
            if (!mappingDef.VaultPath.StartsWith(portalDef.VaultPath))
            {
                WriteToLog(Strings.PullMappingOutOfScope, MessageType.Information);
                Outcome = JobOutcome.Success;
                return;
            }

            // The mapping's Vault folder is turned into a local path, then looked up as a drive
            // item. Only the first match is used.
            var mappedLocation = DetermineMappedLocation().FullPath;
            m_mappingItem = GetItemsByWorkspacePaths(new[] { mappedLocation }).FirstOrDefault();

            // A folder that is absent from the drive is not treated as an error. The job succeeds
            // with nothing to pull.
            if (m_mappingItem == null)
            {
                WriteToLog(string.Format(Strings.ConnectedDriveFolderNotFound, mappedLocation), MessageType.Information);
                Outcome = JobOutcome.Success;
                return;
            }
            
            // An item that exists but is not a container fails the job.
            if(!m_mappingItem.IsContainer)
            {
                WriteToLog(string.Format(Strings.ConnectedDriveFolderNotFolder, mappedLocation), MessageType.Error);
                Outcome = JobOutcome.Failure;
                return;
            }
        }

        protected override IEnumerable<Item> GetFilesToDownload()
        {
            return EnumerateItems(m_mappingItem);
        }

        private FolderPathAbsolute DetermineMappedLocation()
        {
            var definitionVaultLocation = new VaultFolderPathAbsolute(portalDef.VaultPath);
            var definitionLocalLocation = new FolderPathAbsolute(portalDef.SharedFullPath);
            // The converter is built from the portal's Vault and shared folder pair. It is then
            // asked for the local folder that matches the mapping's Vault path.
            var converter = new PathConverter(definitionVaultLocation, definitionLocalLocation);
            return converter.ToLocalFolder(new VaultFolderPathAbsolute(mappingDef.VaultPath));
        }

        /// <summary>
        /// The walk is lazy and recursive. Files are yielded and folders are never yielded
        /// themselves. When ApplySubfolders is false, subfolders and everything under them are
        /// skipped.
        /// </summary>
        private IEnumerable<Item> EnumerateItems(Item folder)
        {
            foreach (var child in GetAllChildren(folder))
            {
                if (!child.IsContainer) yield return child;
                else if (mappingDef.ApplySubfolders)
                {
                    foreach (var childItem in EnumerateItems(child))
                    {
                        yield return childItem;
                    }
                }
            }
        }

        public override bool MappingExpected()
        {
            return true;
        }
    }
}
