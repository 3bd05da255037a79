/*
 * Catch-all filter whose pattern is "*.*" rather than a bare extension. Unlike the extension
 * filters, its visibility test is only IsEntityInProjectWorkspace and not IsEntityVisible. The
 * factory appends it last to every default filter list.
 */
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public class FilterForAllFiles : SelectFileDialogFilter
    {
        public FilterForAllFiles(CustomEntityFilter fileFilter, bool browseWorkspaceOnly = true) : base(fileFilter, browseWorkspaceOnly)
        {
            string[] exts = new string[] { "*.*" };
            m_FileTypeFilter = new Autodesk.DataManagement.Addin.Framework.Configuration.FileType(string.Empty, exts);
            SetFileTypeSearchCondition(exts);
        }

        public override bool IsVisible(IEntity entity)
        {
            return IsEntityInProjectWorkspace(entity);
        }
    }
}
