/*
 * Matches two extensions, dwf and dwfx. One array sets both the base class's file type filter and
 * its search condition, so the two always agree, and visibility defers to the base IsEntityVisible
 * check.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForDWFMarkupFiles : SelectFileDialogFilter
    {
        public FilterForDWFMarkupFiles(CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] exts = new string[] { FileExtensions.DWF_EXT, FileExtensions.DWFX_EXT };
            m_FileTypeFilter = new Autodesk.DataManagement.Addin.Framework.Configuration.FileType(string.Empty, exts);
            SetFileTypeSearchCondition(exts);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
