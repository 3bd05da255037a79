/*
 * Works like FilterForInventorFiles with a shorter list. The assembly and presentation extensions
 * are left out, so only part, IDW, DWG and IDE files pass. Visibility is the base workspace and
 * extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorFilesForLT : SelectFileDialogFilter
    {
        public FilterForInventorFilesForLT(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // Any DWG passes here, because no classification check is made.
            string[] extensions = { FileExtensions.IPT_EXT, FileExtensions.IDW_EXT, FileExtensions.DWG_EXT, FileExtensions.IDE_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
