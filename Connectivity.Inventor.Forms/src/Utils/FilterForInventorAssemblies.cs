/*
 * Limits the Vault file picker to Inventor assemblies. The constructor registers IAM_EXT for the
 * server search and for the name match that IsVisible runs after the workspace check.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorAssemblies : SelectFileDialogFilter
    {
        public FilterForInventorAssemblies(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions = { FileExtensions.IAM_EXT };
            // Folders are not tested against this matcher and always pass the extension step.
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
