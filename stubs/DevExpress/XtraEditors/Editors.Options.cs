// Stand-in for more DevExpress.XtraEditors options the batch-plot dialogs set: null text, pop-up
// query and the combo box's drop-down list, radio-style check boxes, group styles, default fonts and
// progress-bar focus; held only unless said otherwise.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum GroupStyle { Default, Title, Light, Card, Inherited, Flat, Group, Standard }

    public partial class AppearanceObject
    {
        /// <summary> The font editors use when their appearance sets none. </summary>
        public static Font DefaultFont { get; set; } = System.Windows.Forms.Control.DefaultFont;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckBoxStyle { Default, CheckBox, Radio, SvgCheckBox1, SvgRadioItem, SvgToggle1, SvgRadioButton1, SvgRadio1, SvgRadioButton2, RadioButton }

    public partial class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        /// <summary> The text shown while no item is selected. </summary>
        public string NullText { get; set; }
    }

    public partial class RepositoryItemCheckEdit
    {
        public bool AutoWidth { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
    }

    public partial class RepositoryItemProgressBar
    {
        public bool AllowFocused { get; set; } = true;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary> Raised before the item list drops down; a handler may cancel it. </summary>
        public event CancelEventHandler QueryPopUp;

        /// <summary> Asks QueryPopUp whether the list may open, then drops it down below the editor; a click on an item chooses it. </summary>
        public bool ShowPopup()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (QueryPopUp != null)
                QueryPopUp(this, args);
            if (args.Cancel || !Enabled || Properties.ReadOnly)
                return false;
            ContextMenuStrip list = new ContextMenuStrip();
            for (int i = 0; i < ListItems.Count; i++)
            {
                int index = i;
                ((ToolStripMenuItem)list.Items.Add(Convert.ToString(ListItems[i]), null, (s, e) => ChosenIndex = index)).Checked = i == ChosenIndex;
            }
            list.Show(this, 0, Height);
            return true;
        }
    }

    public partial class GroupControl
    {
        public DevExpress.Utils.GroupStyle GroupStyle { get; set; }
    }

    public partial class StyleController
    {
        public DevExpress.Utils.AppearanceObject AppearanceDropDown { get; } = new DevExpress.Utils.AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics graphics, Rectangle bounds, object info, int rowHandle)
            : base(graphics, bounds, null)
        {
            Info = info;
            RowHandle = rowHandle;
        }

        public object Info { get; private set; }
        public int RowHandle { get; private set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class ComboBoxItemCollection
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }
}
