using System.Collections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The document plug-in: the folder type (folder tree and the folder's files in the main
    /// window) and the "Vault" group of the navigation pane.
    /// </summary>
    public partial class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {
        private readonly DocFolderObjectType m_folderType = new DocFolderObjectType();

        /// <summary> True between Initialize and Uninitialize. </summary>
        public bool Initialized { get; private set; }

        public void Initialize()
        {
            Initialized = true;
            // The converter service the plug-ins register their entity classes with.
            if (Connectivity.Common.CommonApp.Instance != null
                && Connectivity.Common.CommonApp.Instance.Services.Get<Connectivity.Explorer.Framework.Services.EntityToExplorerObjectService>() == null)
            {
                Connectivity.Common.CommonApp.Instance.Services.Add(new Connectivity.Explorer.Framework.Services.EntityToExplorerObjectService());
                RegisterEntityConverters(Connectivity.Common.CommonApp.Instance.Services.Get<Connectivity.Explorer.Framework.Services.EntityToExplorerObjectService>());
            }
            RegisterProviderServices();
            // The property sets of files and file versions that the other plug-ins' grids read.
            ExplorerApp.PropertyManager.AddProvider(new FileObjectTypePropertyProvider(FileObjectType.FileObjectTypeName));
            ExplorerApp.PropertyManager.AddProvider(new FileVersionObjectTypePropertyProvider(FileObjectType.FileObjectTypeName, null));
            // The registry of the content-source property providers the plug-ins register at sign-in.
            if (Connectivity.Common.CommonApp.Instance != null
                && Connectivity.Common.CommonApp.Instance.Services.Get<Connectivity.Explorer.Foundation.Services.ImportContentSourcePropDefService>() == null)
                Connectivity.Common.CommonApp.Instance.Services.Add(new Connectivity.Explorer.Foundation.Services.ImportContentSourcePropDefService());
            // The pack-and-go send-to service the plug-ins add their destinations to.
            if (Connectivity.Common.CommonApp.Instance != null && Connectivity.Common.CommonApp.Instance.Services.Get<IPackAndGoSendToService>() == null)
                Connectivity.Common.CommonApp.Instance.Services.Add<IPackAndGoSendToService>(new PackAndGoSendToService());
        }

        public ArrayList ExplorerObjectTypes
        {
            get { return new ArrayList { m_folderType, new VaultObjectType(m_folderType) }; }
        }

        public ArrayList NavigationItems
        {
            get { return null; }
        }

        public ArrayList AdministrationTabs
        {
            get { return null; }
        }

        public void LoadComplete()
        {
        }

        public void Uninitialize()
        {
            Initialized = false;
        }

        /// <summary>
        /// Adds the "Vault" group holding the folder tree, which starts at the registered folder
        /// type's root; without a registered folder type (plug-in not initialized) there is no group.
        /// </summary>
        public static void InitializeNavBar(ExplorerNavBarControl navBarControl)
        {
            IExplorerObjectType folderType = ExplorerApp.Application.ExplorerTypeManager[typeof(DocFolder)];
            if (folderType == null)
                return;
            ExplorerNavBarControl.Group group = navBarControl.AddGroup("VaultGroup", "Vault", null);
            ExplorerTreeView tree = new ExplorerTreeView(folderType.TreenodeProvider) { Name = "FolderTree" };
            tree.ShowPropertiesForSelection = true;
            group.AddPanel("VaultTreePanel", tree, string.Empty, int.MaxValue, 75);
        }
    }
}
