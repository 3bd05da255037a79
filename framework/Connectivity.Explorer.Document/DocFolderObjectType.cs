using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The folder type: heads the folder tree from the root folder and shows a folder's contents in a FolderViewControl. </summary>
    public class DocFolderObjectType : IExplorerObjectType, ITreenodeProvider
    {
        private IViewProvider m_viewProvider;

        public override Type Type
        {
            get { return typeof(DocFolder); }
        }

        public override ITreenodeProvider TreenodeProvider
        {
            get { return this; }
        }

        public override IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            if (m_viewProvider == null)
                m_viewProvider = new ViewProvider(new FolderViewControl(), true);
            return m_viewProvider;
        }

        /// <summary> The root folder; none while no one is signed in. </summary>
        public IExplorerTreenode GetRootnode()
        {
            return VaultUtils.Connection == null ? null : new Vault(VaultUtils.DocumentService.GetFolderRoot());
        }
    }
}
