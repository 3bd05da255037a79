// Stand-in for the DevExpress members that the document features' job queue, where-used,
// out-of-date visualization and peer-review screens (033) set: display and edit formats, masks,
// super tool tips, check-button groups, tree list print and scroll options, popup-menu links.
// Plain Windows Forms behaviour; settings that only change DevExpress painting are held only.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    /// <summary> How a value is turned into text: a .NET format string of a kind. </summary>
    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;
        public FormatType FormatType { get; set; }

        /// <summary> The value's text in this format. </summary>
        public string GetDisplayText(object value)
        {
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(FormatString))
                return formattable.ToString(FormatString, null);
            return value == null ? string.Empty : value.ToString();
        }
    }

    /// <summary> An appearance that designers store with a button. </summary>
    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    /// <summary> A key combination of a button. </summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }

    /// <summary> One line of a super tool tip. </summary>
    public class ToolTipItem
    {
        public string Text { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
    }

    /// <summary> A tool tip of several items. </summary>
    public class SuperToolTip
    {
        public System.Collections.Generic.List<ToolTipItem> Items { get; } = new System.Collections.Generic.List<ToolTipItem>();

        /// <summary> The items' text, one a line. </summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text).ToArray());
        }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public partial class ToolTipController
    {
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }

        /// <summary> Raised when a hyperlink of a shown tip is clicked. </summary>
        public event HyperlinkClickEventHandler HyperlinkClick;

        /// <summary> Raises HyperlinkClick for the link. </summary>
        public void OnHyperlinkClick(string link)
        {
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link, Text = link });
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary> The image settings of an editor button. </summary>
    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public ImageLocation Location { get; set; }
    }

    public partial class EditorButton
    {
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, DevExpress.Utils.KeyShortcut shortcut,
            DevExpress.Utils.AppearanceObject appearance, string toolTip, object tag, DevExpress.Utils.SuperToolTip superTip, bool enableImageTransparency)
            : this(kind)
        {
            Caption = caption;
            Enabled = enabled;
            Tag = tag;
            ImageOptions.Image = image;
            ImageOptions.Location = imageLocation;
        }

        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
    }

    public partial class CheckedListBoxItemCollection
    {
        /// <summary> Adds the value as an item, checked or not. </summary>
        public void Add(object value, bool isChecked)
        {
            Add(new CheckedListBoxItem(value, value == null ? string.Empty : value.ToString())
            {
                CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked
            });
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemDateEdit
    {
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.FormatInfo EditFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } = new DevExpress.XtraEditors.Mask.MaskProperties();

        /// <summary> The settings of the time part of the drop-down. </summary>
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public partial class RepositoryItemTimeEdit
    {
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.FormatInfo EditFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } = new DevExpress.XtraEditors.Mask.MaskProperties();
    }

    public partial class RepositoryItemComboBox
    {
        /// <summary> The height of an item of the drop-down list. </summary>
        public int DropDownItemHeight { get; set; }

        /// <summary> Raised to measure an item of the drop-down list (the stand-in's list uses the font height and does not raise it). </summary>
        public event MeasureItemEventHandler MeasureItem;
    }
}

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public partial class RepositoryItemTextEdit
        {
            public bool AcceptsReturn
            {
                get { return m_owner.AcceptsReturn; }
                set { m_owner.AcceptsReturn = value; }
            }

            public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
            {
                get { return m_owner.BorderStyle; }
                set { m_owner.BorderStyle = value; }
            }
        }
    }

    public partial class ComboBoxEdit
    {
        /// <summary> The controller showing this editor's tips. </summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }

        /// <summary> Raised to draw an item of the drop-down list (the stand-in's list draws its items as text and does not raise it). </summary>
        public event ListBoxDrawItemEventHandler DrawItem;

        /// <summary> Raised when the drop-down list opens (the stand-in has no drop-down list and does not raise it). </summary>
        public event EventHandler Popup;
    }

    public partial class CheckButton
    {
        private int m_groupIndex = -1;

        public CheckButton()
        {
            CheckedChanged += (s, e) => OnCheckedChangedInGroup();
        }

        /// <summary> Check buttons of one parent with the same index (not -1) are checked one at a time. </summary>
        public int GroupIndex
        {
            get { return m_groupIndex; }
            set { m_groupIndex = value; }
        }

        protected virtual void OnCheckedChangedInGroup()
        {
            if (!Checked || m_groupIndex < 0 || Parent == null)
                return;
            foreach (Control sibling in Parent.Controls)
            {
                CheckButton other = sibling as CheckButton;
                if (other != null && other != this && other.GroupIndex == m_groupIndex)
                    other.Checked = false;
            }
        }
    }

    public partial class CheckedComboBoxEdit
    {
        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemCheckedComboBoxEdit();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties
        {
            get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; }
        }
    }
}

namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        public void BeginUpdate()
        {
        }

        /// <summary> Shows the bars added since the manager was given its form. </summary>
        public void EndUpdate()
        {
            Attach();
        }
    }

    public partial class BarEditItem
    {
        public int EditHeight { get; set; }
    }

    public partial class OptionsBar
    {
        public bool RotateWhenVertical { get; set; } = true;
    }

    public partial class PopupMenu
    {
        /// <summary> The menu's items; adding one adds it to the menu. </summary>
        public PopupMenuItemLinks ItemLinks
        {
            get { return new PopupMenuItemLinks(this); }
        }
    }

    /// <summary> The items of a popup menu. </summary>
    public class PopupMenuItemLinks
    {
        private readonly PopupMenu m_menu;

        internal PopupMenuItemLinks(PopupMenu menu)
        {
            m_menu = menu;
        }

        public LinkPersistInfo Add(BarItem item)
        {
            return m_menu.AddItem(item);
        }

        /// <summary> The links of the menu's entries. </summary>
        public static implicit operator BarItemLinkCollection(PopupMenuItemLinks links)
        {
            BarItemLinkCollection collection = new BarItemLinkCollection();
            foreach (LinkPersistInfo info in links.m_menu.LinksPersistInfo)
                collection.Add(new BarItemLink(info));
            return collection;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary> How the column's cells show their values. </summary>
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
    }
}

namespace DevExpress.Data
{
    public partial class SelectionChangedEventArgs
    {
        /// <summary> How the selection changed: rows added, removed, or the whole selection refreshed (the stand-in's grid selects the focused row and reports it as added). </summary>
        public System.ComponentModel.CollectionChangeAction Action { get; set; } = System.ComponentModel.CollectionChangeAction.Add;
    }
}

namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public enum ScrollVisibility { Never, Always, Auto }

    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);

    public partial class TreeListOptionsMenu
    {
        public bool EnableNodeMenu { get; set; } = true;
    }

    /// <summary> The print settings of a tree list. </summary>
    public class TreeListOptionsPrint
    {
        public bool PrintPageHeader { get; set; } = true;
        public bool PrintAllNodes { get; set; }
        public bool UsePrintStyles { get; set; }
    }

    public partial class TreeList
    {
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;

        /// <summary> Raised to let the owner replace the value a node shows in a column (the stand-in's tree shows the node's values and does not raise it). </summary>
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
    }
}

namespace DevExpress.XtraPrinting.Export.Pdf
{
    /// <summary> Marker: the namespace the where-used tab imports (no type of it is used). </summary>
    internal static class PdfExportMarker
    {
    }
}
