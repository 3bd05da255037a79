/*
 * Limits the dialog to "3dm" through FileExtensions._3DM_EXT, building the base file type filter
 * and search condition from the same array. The factory adds it among the miscellaneous formats,
 * and visibility defers to IsEntityVisible.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForRhinoFiles : SelectFileDialogFilter
    {
        public FilterForRhinoFiles(CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] exts = new string[] { FileExtensions._3DM_EXT };
            m_FileTypeFilter = new Autodesk.DataManagement.Addin.Framework.Configuration.FileType(string.Empty, exts);
            SetFileTypeSearchCondition(exts);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
