/*
 * Limits the Vault file picker to the three IGES extension spellings. The server search is
 * narrowed to them, and IsVisible rechecks each name after the base workspace test.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForIGESFiles : SelectFileDialogFilter
    {
        public FilterForIGESFiles(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // All three spellings are listed so that a file named with any of them passes both
            // filters.
            string[] extensions = { FileExtensions.IGS_EXT, FileExtensions.IGE_EXT, FileExtensions.IGES_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
