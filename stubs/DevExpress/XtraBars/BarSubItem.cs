// Stand-in for DevExpress.XtraBars' sub-menu item and tool-bar list item: a sub-menu shows as a
// drop-down of its linked items (buttons as menu entries, checked ones with a check mark); the tool-bar
// list item as a plain menu entry.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public event EventHandler Popup;

        protected override ToolStripItem CreateView()
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.BeginGroup)
                    button.DropDownItems.Add(new ToolStripSeparator());
                button.DropDownItems.Add(link.Item.CreateToolStripItem(true));
            }
            button.DropDownOpening += (s, e) => { if (Popup != null) Popup(this, EventArgs.Empty); };
            return button;
        }
    }

    public partial class BarToolbarsListItem : BarItem
    {
        protected override ToolStripItem CreateView()
        {
            return new ToolStripMenuItem();
        }
    }

    public partial class BarItemLinkCollection : System.Collections.Generic.List<BarItemLink>
    {
    }

    /// <summary>Raised when the bars' customization form is about to be made; a handler may hand its own.</summary>
    public partial class CreateCustomizationFormEventArgs : EventArgs
    {
        public Form CustomizationForm { get; set; }
    }

    public delegate void CreateCustomizationFormEventHandler(object sender, CreateCustomizationFormEventArgs e);

    public partial class BarManager
    {
        public event CreateCustomizationFormEventHandler CreateCustomizationForm;

        public Bar MainMenu { get; set; }

        public Bar StatusBar { get; set; }
    }
}
