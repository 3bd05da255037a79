/*
 * Limits the Vault file picker to the four board-file extensions listed in the constructor.
 * IsVisible keeps only entries inside the project workspace whose names match one of them.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForIDFBoardFiles : SelectFileDialogFilter
    {
        public FilterForIDFBoardFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // The order here only affects the OR string sent to the search.
            string[] extensions = { FileExtensions.BRD_EXT, FileExtensions.EMN_EXT, FileExtensions.BDF_EXT, FileExtensions.IDB_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
