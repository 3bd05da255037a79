using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using DevExpress.XtraEditors;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary> The document features' (033) change commands on the main window's files, in the signed-in Workgroup edition. </summary>
    public class ChangeStateCommandTests
    {
        [Fact]
        public void ChangeCategoryOfASelectedFileChangesItOnTheServer()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                DocumentStore.Write(d => d.Cats.Add(new Cat { Id = d.NewId(), Name = "Engineering", SysName = "Engineering", EntClassId = "FILE" }));
            }))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
                session.PostOnUi(() => new ChangeCategoryCommand().Execute());
                Form form = session.WaitForForm("ChangeCategoryForm");
                session.OnUi(() =>
                {
                    ImageComboBoxEdit categories = (ImageComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single();
                    categories.SelectedItem = categories.Properties.Items.Single(i => i.Value is EntityCategory && ((EntityCategory)i.Value).Name == "Engineering");
                    ((Button)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                });
                session.WaitUntil(() => DocumentStore.Read(d => d.Files.Where(f => f.Name == "part.ipt").OrderByDescending(f => f.VerNum).First().Cat.CatName) == "Engineering");
            }
        }
    }
}
