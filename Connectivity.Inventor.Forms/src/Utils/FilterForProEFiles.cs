/*
 * Limits the Vault file picker to PRT_X_EXT and ASM_X_EXT files, the same pair
 * FilterForCreoParametricFiles uses. IsVisible is the base workspace and extension test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForProEFiles : SelectFileDialogFilter
    {
        public FilterForProEFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // The two constants are joined by OR in the search condition.
            string[] extensions = { FileExtensions.PRT_X_EXT, FileExtensions.ASM_X_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
