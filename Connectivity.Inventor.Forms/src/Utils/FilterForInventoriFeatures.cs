/*
 * Limits the dialog to the single extension "ide", setting the base file type filter and the
 * search condition from one array. The factory uses it in the open and iFeature-insert modes, and
 * visibility defers to IsEntityVisible.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForInventoriFeatures : SelectFileDialogFilter
    {
        public FilterForInventoriFeatures(CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] exts = new string[] { FileExtensions.IDE_EXT };
            m_FileTypeFilter = new Autodesk.DataManagement.Addin.Framework.Configuration.FileType(string.Empty, exts);
            SetFileTypeSearchCondition(exts);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityVisible(entity);
        }
    }
}
