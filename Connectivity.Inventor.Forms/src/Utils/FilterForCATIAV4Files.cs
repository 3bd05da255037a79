/*
 * Limits the Vault file picker to the four CATIA V4 extensions listed in the constructor. They
 * drive both the server-side search condition and the client-side name match that IsVisible
 * applies through IsEntityVisible.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForCATIAV4Files : SelectFileDialogFilter
    {
        public FilterForCATIAV4Files(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions = { FileExtensions.MODEL_EXT, FileExtensions.SESSION_EXT, FileExtensions.EXP_EXT, FileExtensions.DLV3_EXT };
            // MatchesExtension reads this on every visibility callback.
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
