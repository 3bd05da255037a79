/*
 * Limits the Vault file picker to the six Inventor-related extensions listed in the constructor.
 * Unlike FilterForInventorDrawings, it admits every DWG regardless of classification. IsVisible is
 * the base workspace and extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorFiles : SelectFileDialogFilter
    {
        public FilterForInventorFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // These six extensions are joined by OR into one Extension search condition.
            string[] extensions = { FileExtensions.IAM_EXT, FileExtensions.IPT_EXT, FileExtensions.IPN_EXT, FileExtensions.IDW_EXT, FileExtensions.DWG_EXT, FileExtensions.IDE_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
