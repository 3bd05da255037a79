/*
 * Limits the Vault file picker to the three Solid Edge extensions. ASM_EXT is shared with
 * FilterForSolidWorksFiles, so files with it pass both filters. Visibility is the base workspace
 * and extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForSolidEdgeFiles : SelectFileDialogFilter
    {
        public FilterForSolidEdgeFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // These constants are joined by OR for the search.
            string[] extensions = { FileExtensions.PAR_EXT, FileExtensions.PSM_EXT, FileExtensions.ASM_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
