/*
 * Adds folder-creation commands for the document explorer and a category-aware folder dialog. The
 * group command finds the selected document folder and hands off to the library or the normal
 * creation command, depending on whether that folder is a library folder. Those commands look up
 * the selected folder themselves and open a modal CreateFolderForm over an AddFolderViewModel
 * built from the folder and the inherited m_createType. The form fills its category combo box with
 * enabled folder categories from the server, preselects the default one, and writes each later
 * choice back into that shared view model.
 */
using System;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Common;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using System.Windows.Forms;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common;

namespace Connectivity.Explorer.DocumentPS
{
    ///<summary>
    /// The command used to create a folder group.
    /// Depending on the selected folder, it runs the library or the normal folder creation.
    ///</summary>
    [NavEnvironment(Type = typeof(Connectivity.Explorer.Document.DocFolder))]
    public class CreateFolderGroupCommand : Connectivity.Explorer.Document.CreateFolderGroupCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            //check whether the current context folder is a library folder
            var folder = Connectivity.Explorer.Document.ViewModel.AddFolder.GetSelectedDocFolder(context.NavSelectionSet);
            // With no selected document folder there is nothing to create a folder under, so the
            // command ends without a message.
            if (folder == null)
            {
                return;
            }

            if (folder.Folder.IsLib)
            {
                // A new command instance is created on every run, and no folder is passed to it.
                var command = new CreateLibraryFolderCommand();
                command.Execute();
            }
            else
            {
                var command = new CreateNormalFolderCommand();
                command.Execute();
            }
        }
    }

    [NavEnvironment(Type = typeof(Connectivity.Explorer.Document.DocFolder))]
    public class CreateNormalFolderCommand : Connectivity.Explorer.Document.CreateNormalFolderCommand
    {
        public CreateNormalFolderCommand() : base()
        {
        }

        public CreateNormalFolderCommand(string param) : base(param)
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            Connectivity.Explorer.Document.DocFolder folder = Connectivity.Explorer.Document.ViewModel.AddFolder.GetSelectedDocFolder(context.NavSelectionSet);
            if (folder == null)
            {
                return;
            }

            // The view model carries both the target folder and this command's inherited
            // m_createType; the using block disposes the dialog once the modal ShowDialog returns.
            using (CreateFolderForm dlg = new CreateFolderForm(new AddFolderViewModel(folder,
                this.m_createType)))
            {
                dlg.ShowDialog();
            }
        }
    }

    [NavEnvironment(Type = typeof(Connectivity.Explorer.Document.DocFolder))]
    public class CreateLibraryFolderCommand : Connectivity.Explorer.Document.CreateLibraryFolderCommand
    {
        public CreateLibraryFolderCommand() : base()
        {
        }

        public CreateLibraryFolderCommand(string param) : base(param)
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            Connectivity.Explorer.Document.DocFolder folder = Connectivity.Explorer.Document.ViewModel.AddFolder.GetSelectedDocFolder(context.NavSelectionSet);
            if (folder == null)
            {
                return;
            }

            using (CreateFolderForm dlg = new CreateFolderForm(new AddFolderViewModel(folder,
                this.m_createType)))
            {
                dlg.ShowDialog();
            }
        }
    }

    ///<summary>
    /// The customized create normal folder and create folder group dialog 
    /// enable the user to select a category
    ///</summary>
    internal class CreateFolderForm : Connectivity.Explorer.Document.CreateFolderForm
    {
        public CreateFolderForm(AddFolderViewModel vm) : base(vm)
        {
            // The view model is kept here as well, so the category handler writes the chosen
            // category into the same object the base form received.
            m_vm = vm;
        }

        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_catComboRepos;
        private AddFolderViewModel m_vm;

        /// <summary>
        /// The empty override turns off the base dialog's diagnostics step for this form.
        /// </summary>
        protected override void DialogDiagnostics()
        {
        }

        protected override void InitializeCategories()
        {
            m_catComboRepos = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();

            // The handler is wired up before the items are filled and the default category is
            // selected further down.
            m_categoryEdit.SelectedIndexChanged += new System.EventHandler(this.m_categoryEdit_SelectedIndexChanged);

            // Only enabled categories for the "FLDR" entity class are requested, and
            // request.Result is read right after Execute returns.
            GetAvailableCategories request = new GetAvailableCategories(ConnectionManager.Instance.Connection, "FLDR");
            request.EnabledOnly = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            EntityCategory defaultcat = null;
            // The loop takes the first category flagged as default. If none is flagged, defaultcat
            // stays null and no item gets preselected.
            foreach (EntityCategory cat in request.Result)
            {
                if (cat.IsDefault == true)
                {
                    defaultcat = cat;
                    break;
                }
            }

            CategoryImageList.Instance().CreateAndInsertRepositoryItemImageComboBoxItems(m_categoryEdit.Properties, request.Result);

            // Each item stores its EntityCategory in Value. The match uses Equals against the
            // default found above, and the null checks skip items whose value is not a category.
            foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in m_categoryEdit.Properties.Items)
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory cat = item.Value as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory;
                if (cat != null && defaultcat != null && cat.Equals(defaultcat))
                {
                    m_categoryEdit.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// A cleared selection or a non-category value is ignored, so m_vm.Category keeps its
        /// previous value in those cases.
        /// </summary>
        void m_categoryEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.Controls.ImageComboBoxItem selectItem = m_categoryEdit.SelectedItem as DevExpress.XtraEditors.Controls.ImageComboBoxItem;
            if (selectItem != null)
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory cat = selectItem.Value as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory;
                if (cat != null)
                {
                    m_vm.Category = cat;
                }
            }
        }
    }
}
