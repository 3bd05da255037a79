// Stand-in for DevExpress.XtraNavBar.NavBarGroup: a captioned group whose controls sit in ControlContainer.
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public partial class NavBarGroup
    {
        public NavBarGroup()
        {
            ControlContainer = new NavBarGroupControlContainer();
        }

        public NavBarGroup(string caption) : this()
        {
            Caption = caption;
        }

        public string Name { get; set; }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public NavBarGroupControlContainer ControlContainer { get; set; }
    }

    public partial class NavBarGroupControlContainer : Panel
    {
    }
}
