/*
 * Limits the Vault file picker to Inventor presentation files. IsVisible returns exactly what
 * IsEntityVisible returns: folders in the workspace pass, and files must also match IPN_EXT.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventorPresentations : SelectFileDialogFilter
    {
        public FilterForInventorPresentations(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] extensions = { FileExtensions.IPN_EXT };
            m_FileTypeFilter = new FileType(String.Empty, extensions);
            SetFileTypeSearchCondition(extensions);
        }

        public override bool IsVisible(IEntity entity)
        {
            // The local flag only mirrors IsEntityVisible and adds no further condition.
            bool visible = false;
            if (IsEntityVisible(entity))
            {
                visible = true;
            }
            return visible;
        }
    }
}
