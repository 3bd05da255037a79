/*
 * Limits the Vault file picker to RVT files by setting m_FileTypeFilter. IsVisible applies it
 * after the base workspace check.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForRevitFiles : SelectFileDialogFilter
    {
        public FilterForRevitFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions = { FileExtensions.RVT_EXT };
            // Files must match this name pattern, and folders skip it.
            m_FileTypeFilter = new FileType(String.Empty, extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
