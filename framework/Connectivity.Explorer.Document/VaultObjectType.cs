using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The type of the vault root node: the folder tree and the folder view of the folder type. </summary>
    public class VaultObjectType : IExplorerObjectType
    {
        private readonly DocFolderObjectType m_folderType;

        public VaultObjectType(DocFolderObjectType folderType)
        {
            m_folderType = folderType;
        }

        public override Type Type
        {
            get { return typeof(Vault); }
        }

        public override ITreenodeProvider TreenodeProvider
        {
            get { return m_folderType; }
        }

        public override IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            return m_folderType.ContentViewProvider(instance);
        }
    }
}
