/*
 * Limits the Vault file picker to the three STEP extension spellings. The server search and the
 * client-side name match both use them, after the base workspace check.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForSTEPFiles : SelectFileDialogFilter
    {
        public FilterForSTEPFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // These three constants are joined by OR into one Extension condition.
            string[] extensions = { FileExtensions.STE_EXT, FileExtensions.STEP_EXT, FileExtensions.STP_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
