using System;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> Creates a folder under the selected folder: the normal-folder command. </summary>
    [NavEnvironment(Type = typeof(DocFolder))]
    public class CreateFolderGroupCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            new CreateNormalFolderCommand().OnExecute(context);
        }
    }

    /// <summary>
    /// Asks for a name and creates a folder under the selected folder; the command's parameter
    /// names the kind of folder (<see cref="FolderTypeToCreate"/>), normal when absent.
    /// </summary>
    [NavEnvironment(Type = typeof(DocFolder))]
    public class CreateNormalFolderCommand : ExplorerCommand
    {
        protected FolderTypeToCreate m_createType;

        public CreateNormalFolderCommand() : this(null)
        {
        }

        public CreateNormalFolderCommand(string param)
        {
            m_createType = ParseCreateType(param, FolderTypeToCreate.Normal);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            DocFolder folder = AddFolder.GetSelectedDocFolder(context.CurrentSelectionSet);
            if (folder == null)
                return;
            Services.ICreateFolderService service = Connectivity.Common.CommonApp.Instance.Services.Get<Services.ICreateFolderService>();
            AddFolder model = service != null ? service.CreateAddFolder(folder, m_createType) : new AddFolder(folder, m_createType);
            using (CreateFolderForm dlg = new CreateFolderForm(model))
                dlg.ShowDialog();
        }

        internal static FolderTypeToCreate ParseCreateType(string param, FolderTypeToCreate defaultType)
        {
            FolderTypeToCreate type;
            return !string.IsNullOrEmpty(param) && Enum.TryParse(param, true, out type) ? type : defaultType;
        }
    }

    /// <summary> Creates a library folder under the selected folder. </summary>
    [NavEnvironment(Type = typeof(DocFolder))]
    public class CreateLibraryFolderCommand : CreateNormalFolderCommand
    {
        public CreateLibraryFolderCommand() : this(null)
        {
        }

        public CreateLibraryFolderCommand(string param)
        {
            m_createType = ParseCreateType(param, FolderTypeToCreate.Library);
        }
    }
}
