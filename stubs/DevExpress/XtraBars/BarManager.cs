// Stand-in for DevExpress.XtraBars (BarManager, Bar, bar items, dock controls, popup menus): each
// Bar shows as a Windows Forms ToolStrip docked in the manager's Form, in the order of its dock row and
// column; clicking a tool-strip item raises the bar item's ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, object link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }

        public object Link { get; private set; }
    }

    public partial class BarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> m_bars = new List<Bar>();
        private readonly List<BarItem> m_items = new List<BarItem>();
        private readonly List<BarDockControl> m_dockControls = new List<BarDockControl>();
        private Control m_form;
        private bool m_initializing;

        public BarManager()
        {
            Bars = new BarCollection(this);
            Items = new BarItemCollection(this);
            DockControls = new BarDockControlCollection();
            RepositoryItems = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        }

        public BarManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public BarCollection Bars { get; private set; }

        public BarItemCollection Items { get; private set; }

        public BarDockControlCollection DockControls { get; private set; }

        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; private set; }

        public object Images { get; set; }

        public int MaxItemId { get; set; }

        public bool AllowShowToolbarsPopup { get; set; }

        public bool AllowCustomization { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public Control Form
        {
            get { return m_form; }
            set
            {
                m_form = value;
                // Between BeginInit and EndInit the bars' links are still being added; EndInit attaches them.
                if (!m_initializing)
                    Attach();
            }
        }

        public void BeginInit()
        {
            m_initializing = true;
        }

        public void EndInit()
        {
            m_initializing = false;
            Attach();
        }

        internal void Attach()
        {
            if (m_form == null)
                return;
            foreach (Bar bar in Bars)
                bar.Attach(m_form);
        }

        internal ImageList ImageList
        {
            get { return Images as ImageList; }
        }
    }

    public partial class BarCollection : List<Bar>
    {
        private readonly BarManager m_manager;

        internal BarCollection(BarManager manager)
        {
            m_manager = manager;
        }

        public new void Add(Bar bar)
        {
            bar.Manager = m_manager;
            base.Add(bar);
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
                Add(bar);
        }
    }

    public partial class BarItemCollection : List<BarItem>
    {
        private readonly BarManager m_manager;

        internal BarItemCollection(BarManager manager)
        {
            m_manager = manager;
        }

        public new void Add(BarItem item)
        {
            item.Manager = m_manager;
            base.Add(item);
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }
    }

    public partial class BarDockControlCollection : List<BarDockControl>
    {
    }

    public partial class BarDockControl : Control
    {
        public BarDockControl()
        {
            Height = 0;
        }
    }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; set; }
    }

    public partial class LinksInfo : List<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            base.AddRange(links);
        }
    }

    public partial class OptionsBar
    {
        public bool UseWholeRow { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public bool MultiLine { get; set; }
    }

    public partial class Bar
    {
        private ToolStrip m_strip;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo();
            OptionsBar = new OptionsBar();
            barControl = new DevExpress.XtraBars.Controls.CustomBarControl(this);
        }

        public Bar(BarManager manager) : this()
        {
            if (manager != null)
                manager.Bars.Add(this);
        }

        public BarManager Manager { get; internal set; }

        public string BarName { get; set; }

        public string Text { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public int DockRow { get; set; }

        public int DockCol { get; set; }

        public Point FloatLocation { get; set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public OptionsBar OptionsBar { get; private set; }

        public bool Visible { get; set; } = true;

        /// <summary>The tool strip that shows the bar, once its manager has a form.</summary>
        public ToolStrip ToolStrip
        {
            get { return m_strip; }
        }

        internal void Attach(Control form)
        {
            if (m_strip != null)
                return;
            m_strip = new ToolStrip { Name = BarName, GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top };
            if (Manager != null && Manager.ImageList != null)
                m_strip.ImageList = Manager.ImageList;
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.BeginGroup)
                    m_strip.Items.Add(new ToolStripSeparator());
                m_strip.Items.Add(link.Item.CreateToolStripItem());
            }
            form.Controls.Add(m_strip);
            // Whenever it is attached, the bar docks below the form's menu and the bars of the rows and columns before
            // its own (a control earlier in the form's list docks farther from the edge).
            int[] before = form.Controls.Cast<Control>().Where(c => c.Dock == m_strip.Dock && (c is MenuStrip || Manager != null && Manager.Bars.Any(b => b.m_strip == c && b != this
                && (b.DockRow < DockRow || b.DockRow == DockRow && b.DockCol < DockCol)))).Select(form.Controls.GetChildIndex).ToArray();
            if (before.Length > 0)
                form.Controls.SetChildIndex(m_strip, before.Min());
        }

        /// <summary>Adds a link to the item, shown at once when the bar is already on its form.</summary>
        public LinkPersistInfo AddItem(BarItem item)
        {
            LinkPersistInfo link = new LinkPersistInfo(item);
            LinksPersistInfo.Add(link);
            if (m_strip != null)
                m_strip.Items.Add(item.CreateToolStripItem());
            return link;
        }
    }

    public partial class BarItem : Component
    {
        private string m_caption;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility;
        internal readonly List<ToolStripItem> m_views = new List<ToolStripItem>();

        public BarManager Manager { get; internal set; }

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                foreach (ToolStripItem view in m_views)
                    view.Text = value;
            }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                foreach (ToolStripItem view in m_views)
                    view.Enabled = value;
            }
        }

        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                m_visibility = value;
                foreach (ToolStripItem view in m_views)
                    view.Visible = value != BarItemVisibility.Never;
            }
        }

        public string Hint { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; } = -1;

        public Image Glyph { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        public StringAlignment TextAlignment { get; set; }

        public void PerformClick()
        {
            if (m_enabled)
                OnClick();
        }

        protected virtual void OnClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, new ItemClickEventArgs(this, null));
        }

        internal ToolStripItem CreateToolStripItem(bool menuEntry = false)
        {
            ToolStripItem view = menuEntry ? CreateMenuEntry() : CreateView();
            view.Name = Name;
            view.Text = Caption;
            view.ToolTipText = Hint;
            view.Enabled = m_enabled;
            view.Visible = m_visibility != BarItemVisibility.Never;
            if (ImageIndex >= 0)
                view.ImageIndex = ImageIndex;
            m_views.Add(view);
            return view;
        }

        protected virtual ToolStripItem CreateView()
        {
            ToolStripButton button = new ToolStripButton();
            button.Click += (s, e) => PerformClick();
            return button;
        }

        /// <summary>The item's view as an entry of a drop-down menu.</summary>
        protected virtual ToolStripItem CreateMenuEntry()
        {
            return CreateView();
        }
    }

    public partial class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null)
                manager.Items.Add(this);
        }

        public BarButtonStyle ButtonStyle { get; set; }

        public bool ActAsDropDown { get; set; }

        public bool DropDownEnabled { get; set; } = true;

        public PopupMenu DropDownControl { get; set; }
    }

    public partial class BarCheckItem : BarItem
    {
        private bool m_checked;

        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value)
                    return;
                m_checked = value;
                ItemClickEventHandler handler = CheckedChanged;
                if (handler != null)
                    handler(this, new ItemClickEventArgs(this, null));
            }
        }
    }

    public partial class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }

        public int Width { get; set; }

        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }

        protected override ToolStripItem CreateView()
        {
            return new ToolStripLabel();
        }
    }

    public partial class BarEditItem : BarItem
    {
        private object m_editValue;
        private readonly List<ToolStripComboBox> m_boxes = new List<ToolStripComboBox>();

        public event EventHandler EditValueChanged;

        public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }

        public int Width { get; set; }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                foreach (ToolStripComboBox box in m_boxes)
                    box.Text = Convert.ToString(value);
                EventHandler handler = EditValueChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        protected override ToolStripItem CreateView()
        {
            ToolStripComboBox box = new ToolStripComboBox();
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox combo = Edit as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
            if (combo != null)
                foreach (object item in combo.Items)
                {
                    if (item != null) // an item a designer read from resources it lacks
                        box.Items.Add(item);
                }
            // The items the editor holds when the box is entered are listed (an empty list does not
            // open under Mono, even when filled as it drops down), also those it got since the last
            // time (the editor's list was filled again).
            box.Enter += (s, e) =>
            {
                if (combo != null && !box.Items.Cast<object>().SequenceEqual(combo.Items.Where(i => i != null)))
                {
                    string text = box.Text;
                    box.Items.Clear();
                    foreach (object item in combo.Items)
                        if (item != null)
                            box.Items.Add(item);
                    box.Text = text;
                }
            };
            box.Text = Convert.ToString(m_editValue);
            m_boxes.Add(box);
            box.SelectedIndexChanged += (s, e) => EditValue = box.SelectedItem;
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EditValue = box.Text; }; // Enter takes the text typed
            return box;
        }
    }

    public partial class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo();
        }

        public PopupMenu(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private ContextMenuStrip m_shown;

        /// <summary> Opens the menu's entries as a context menu at the screen point. </summary>
        public void ShowPopup(Point position)
        {
            HidePopup();
            m_shown = new ContextMenuStrip();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.BeginGroup)
                    m_shown.Items.Add(new ToolStripSeparator());
                m_shown.Items.Add(link.Item.CreateToolStripItem());
            }
            m_shown.Closed += (s, e) => HidePopup();
            Visible = true;
            m_shown.Show(position);
        }
    }
}
