namespace Connectivity.Services.Document
{
    public partial class Folder
    {
        /// <summary> The folder's category, as the server state holds it. </summary>
        public EntityCategoryInfo CategoryInfo
        {
            get { return m_folderProxy.Cat == null ? new EntityCategoryInfo(0, null) : new EntityCategoryInfo(m_folderProxy.Cat.CatId, m_folderProxy.Cat.CatName); }
        }

        /// <summary> The folder's lifecycle; the document server keeps none for folders, so it is the empty one. </summary>
        public EntityLifecycleInfo LifecycleInfo
        {
            get { return new EntityLifecycleInfo(0, 0, null, true); }
        }
    }
}
