using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document.Objects
{
    /// <summary> Registration of the document object types for a program that hosts the explorer framework without its plug-ins (an add-in). </summary>
    public static class RegisterUtil
    {
        public const string FolderObjectTypeName = "Folder";

        /// <summary> Registers the file object type and the property sets of files and folders. </summary>
        public static void RegisterFileAndFolderPropertyProviders(FileObjectType fileObjectType)
        {
            ExplorerApp.Application.ExplorerTypeManager.Register(fileObjectType);
            ExplorerApp.PropertyManager.AddProvider(new FileObjectTypePropertyProvider(FileObjectType.FileObjectTypeName));
            ExplorerApp.PropertyManager.AddProvider(new FolderPropertyProvider(FolderObjectTypeName));
        }
    }
}
