/*
 * Limits the Vault file picker to PRT_EXT files, the same extension FilterForSolidWorksFiles also
 * admits. Visibility is the base workspace and extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForNXFiles : SelectFileDialogFilter
    {
        public FilterForNXFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // With one extension, the search condition holds just this constant.
            string[] extensions = { FileExtensions.PRT_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
