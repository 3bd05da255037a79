/*
 * Limits the Vault file picker to STL files in plain, ASCII-tagged and binary-tagged extension
 * forms. The server search and the name match both use these three constants.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForSTLFiles : SelectFileDialogFilter
    {
        public FilterForSTLFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // Folders pass regardless of this list.
            string[] extensions = { FileExtensions.STL_EXT, FileExtensions.STLA_EXT, FileExtensions.STLB_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
