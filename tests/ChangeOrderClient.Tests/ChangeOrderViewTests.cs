using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderFW;
using Xunit;

namespace ChangeOrderClient.Tests
{
    /// <summary> Deleting change orders and the change-order list's context menu (092). </summary>
    public partial class ChangeOrderTests
    {
        [Fact]
        public void Delete_FromTheListAfterConfirmingRemovesTheOrder()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Delete");
            Form box = null;
            m_session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
            m_session.OnUi(() => Descendants(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length == 0);
        }
    }
}
