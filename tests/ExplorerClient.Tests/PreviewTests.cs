/*
 * Checks that focusing a grid row shows the preview view given by that object's registered type,
 * and otherwise the General tab. A FileObjectType subclass is registered after sign-in. Its
 * provider always returns one recording control, so the test can see which object it was activated
 * with and that moving to a folder deactivates it and brings back the General tab.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary>
    /// The main window's preview pane: the selected object's type gives the preview view. No type
    /// that the built editions register gives one yet (the item and change-order types do, in
    /// parts that do not build), so the file type is registered here with a preview view.
    /// </summary>
    public class PreviewTests
    {
        /// <summary>
        /// Overrides only PreviewViewProvider, so every file gets the same PreviewView instance;
        /// folders keep their own type, which gives no preview.
        /// </summary>
        private sealed class PreviewingFileType : FileObjectType
        {
            public readonly PreviewView View = new PreviewView();

            public override IViewProvider PreviewViewProvider(IExplorerObject instance)
            {
                return new ViewProvider(View, false);
            }
        }

        /// <summary>
        /// Records the object from Activate in Shown and clears it on Deactivate. Its other
        /// IExplorerControl members return null or do nothing, because the preview pane needs only
        /// the control itself.
        /// </summary>
        private sealed class PreviewView : XtraUserControl, IExplorerControl
        {
            public IExplorerObject Shown { get; private set; }

            public void Activate(IExplorerObject activatedObject) { Shown = activatedObject; }

            public void Deactivate() { Shown = null; }

            public ExplorerSelectionSet SelectionSet { get { return null; } }

            public System.Windows.Forms.Control Control { get { return this; } }

            public ISelectionProvider SelectionProvider { get { return null; } }

            public void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null) { }

            public ICustomizer Customizer { get { return null; } }

            public CommandProviderSet CommandProviders { get { return null; } }
        }

        [Fact]
        public void SelectingAnObjectShowsItsTypesPreviewViewElseGeneral()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                Folder root = documents.GetFolderRoot();
                documents.AddFolder("Designs", root.Id, false);
                documents.AddFile(root.Id, "readme.txt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
            }))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                PreviewingFileType fileType = new PreviewingFileType();
                ExplorerForm form = session.App.ExplorerForm;
                FolderViewControl grid = session.OnUi(() => (FolderViewControl)form.ViewControl);
                // The type is registered on the UI thread once the grid exists, so only the focus
                // changes that follow can pick this view.
                session.OnUi(() => session.App.ExplorerTypeManager.Register(fileType));

                // Row 1 is "readme.txt", with the folder at row 0. Focusing it must put the test
                // view in the pane, activate it with that file and remove the General tab.
                session.OnUi(() => grid.View.FocusedRowHandle = 1);
                Assert.Same(fileType.View, session.OnUi(() => form.PreviewControl.Control));
                Assert.Equal("readme.txt", session.OnUi(() => fileType.View.Shown.Name));
                Assert.Null(session.OnUi(() => form.PreviewTabs.TabPages["GeneralTab"]));

                // Row 0 is the folder "Designs", whose type gives no preview. The pane control
                // becomes null, the General tab returns, the test view is deactivated and the
                // Preview tab is removed.
                session.OnUi(() => grid.View.FocusedRowHandle = 0);
                Assert.Null(session.OnUi(() => form.PreviewControl));
                Assert.NotNull(session.OnUi(() => form.PreviewTabs.TabPages["GeneralTab"]));
                Assert.Null(session.OnUi(() => fileType.View.Shown));
                Assert.Null(session.OnUi(() => form.PreviewTabs.TabPages["PreviewTab"]));
            }
        }
    }
}
