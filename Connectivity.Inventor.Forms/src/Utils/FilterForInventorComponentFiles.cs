/*
 * Limits the Vault file picker to Inventor parts and assemblies. The two extensions feed both the
 * search condition and m_FileTypeFilter, and IsVisible is the plain base workspace-plus-extension
 * test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorComponentFiles : SelectFileDialogFilter
    {
        public FilterForInventorComponentFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // The search string becomes these two constants joined by OR.
            string[] extensions = { FileExtensions.IAM_EXT, FileExtensions.IPT_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
