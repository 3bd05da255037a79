/*
 * Adds lazily made folder and category helpers to the connection and defines them; both call the
 * connection's web services on every call and keep no cache of their own. CreateFolder adds a
 * folder and, when given a category, assigns it; FindCategory looks a category up among all the
 * vault's categories.
 */
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using VaultFolder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        private FolderManager m_folderManager;
        private CategoryManager m_categoryManager;

        /// <summary> Adds folders under the connection's session. </summary>
        public FolderManager FolderManager
        {
            get { return m_folderManager ?? (m_folderManager = new FolderManager(this)); }
        }

        /// <summary> Finds the vault's categories. </summary>
        public CategoryManager CategoryManager
        {
            get { return m_categoryManager ?? (m_categoryManager = new CategoryManager(this)); }
        }
    }

    public class FolderManager
    {
        private readonly Connection m_connection;

        public FolderManager(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary> Adds a folder under the parent and gives it the category. </summary>
        public VaultFolder CreateFolder(VaultFolder parent, string name, bool isLibrary, EntityCategory category)
        {
            Autodesk.Connectivity.WebServices.Folder added = m_connection.WebServiceManager.DocumentService.AddFolder(name, parent.ServerFolder.Id, isLibrary);
            // With a category, the folder returned by the category update replaces the one just
            // added, so the wrapped folder carries the new category.
            if (category != null)
                added = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderCategories(new[] { added.Id }, new[] { category.ID })[0];
            return new VaultFolder(m_connection, added);
        }
    }

    public class CategoryManager
    {
        private readonly Connection m_connection;

        public CategoryManager(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary> The category with the id (of any entity class); null when there is none. </summary>
        public EntityCategory FindCategory(long categoryId)
        {
            // Every category of every entity class is fetched and searched by id; a null reply
            // counts as none, which gives null.
            Cat cat = (m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(null, false) ?? new Cat[0]).FirstOrDefault(c => c.Id == categoryId);
            // The entity class is built from the category's class id alone, used as its id and
            // both names, with fixed capability flags.
            return cat == null ? null : new EntityCategory(cat.Id, Color.FromArgb(cat.Color), cat.SysName, cat.Name, cat.Descr,
                new EntityClass(cat.EntClassId, cat.EntClassId, cat.EntClassId, true, true, true, true, true, true, true, true, false, true), cat.IsDflt, true);
        }
    }
}
