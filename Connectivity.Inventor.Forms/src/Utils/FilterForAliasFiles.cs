/*
 * Narrows the select-file dialog to the single extension "wire". The constructor builds the base
 * class's file type filter and its search condition from the same one-element array, so the two
 * agree, and visibility defers to the base IsEntityVisible check.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForAliasFiles : SelectFileDialogFilter
    {
        public FilterForAliasFiles(CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] exts = new string[] { FileExtensions.WIRE_EXT };
            m_FileTypeFilter = new Autodesk.DataManagement.Addin.Framework.Configuration.FileType(string.Empty, exts);
            SetFileTypeSearchCondition(exts);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
