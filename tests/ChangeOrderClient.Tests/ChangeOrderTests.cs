using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using ExplorerClient.Tests;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;

namespace ChangeOrderClient.Tests
{
    /// <summary> Change orders (092) in the signed-in Professional edition. </summary>
    public class ChangeOrderTests
    {
        [Fact]
        public void NewChangeOrder_SavedFromTheDialogIsStoredOnTheServer()
        {
            using (UiSession session = UiSession.Run(icon => new Professional(icon)))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                session.ClickMenu("ActionsHeader", "CO.Create");
                Form form = session.WaitForForm("CODetailForm");
                string number = session.OnUi(() => form.Text);
                // The dialog's Save (as its toolbar button runs it) adds the change order and keeps the dialog open.
                session.PostOnUi(() => ((Connectivity.Explorer.ChangeOrderFW.CODetailForm)form).SaveForm());
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                {
                    session.WaitUntil(() => manager.ChangeOrderService.GetAllChangeOrders().Length > 0);
                    Assert.Equal(number, manager.ChangeOrderService.GetAllChangeOrders().Single().Num);
                }
            }
        }
    }
}
