/*
 * Limits the Vault file picker to CATPart, CATProduct and CGR files. The constructor sends these
 * extensions to the server search and keeps them in m_FileTypeFilter, which IsVisible checks
 * together with the workspace rule.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForCATIAV5Files : SelectFileDialogFilter
    {
        public FilterForCATIAV5Files(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            // One array feeds both the search and the name matcher, so the two agree.
            string[] extensions = { FileExtensions.CATPART_EXT, FileExtensions.CATPRODUCT_EXT, FileExtensions.CGR_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
