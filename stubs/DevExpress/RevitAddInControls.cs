// Stand-in for DevExpress WinForms controls (XtraTreeList, XtraGrid): the members the Revit
// add-in's family-search side bar and saved-search dialog (019) set.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        /// <summary> Appends a node holding the values, with the tag. </summary>
        public Nodes.TreeListNode AppendNode(object nodeData, Nodes.TreeListNode parentNode, object tag)
        {
            Nodes.TreeListNode node = AppendNode(nodeData, parentNode);
            node.Tag = tag;
            return node;
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        public string ActiveSkinName { get { return SkinName; } }

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public partial class GridOptionsMenu
    {
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public partial class GridView
    {
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
    }
}
