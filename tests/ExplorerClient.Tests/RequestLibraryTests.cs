using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary> The explorer client starts the request libraries its configuration names, so its commands reach their file-type handlers. </summary>
    public class RequestLibraryTests
    {
        [Fact]
        public void UpdateRevisionBlockOfAnInventorDrawingReachesItsHandler()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
                documents.AddFile(documents.GetFolderRoot().Id, "plate.idw", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 })))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.ExplorerForm.ViewControl is FolderViewControl view && view.View.RowCount == 1);
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
                // The command is hidden from the toolbar (its OnUpdate); it is run directly.
                session.PostOnUi(() => new Connectivity.Explorer.DocumentPS.UpdateRevisionBlockCommand().Execute());
                RestrictionsDialog restrictions = null;
                session.WaitUntil(() => (restrictions = Application.OpenForms.OfType<RestrictionsDialog>().FirstOrDefault(f => f.Visible)) != null);
                string reason = session.OnUi(() => restrictions.Controls.OfType<ListView>().Single().Items[0].SubItems[1].Text);
                session.OnUi(() => restrictions.Close());
                // The Inventor handler (063) took the checked-out drawing and reported the absent host; the checkout was undone.
                Assert.Equal("No Inventor host is installed on this machine.", reason);
                Assert.False(DocumentStore.Read(d => d.Files.Single().CheckedOut));
            }
        }
    }
}
