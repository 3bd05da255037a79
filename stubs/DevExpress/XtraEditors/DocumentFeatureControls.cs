// Stand-in for the DevExpress controls, event arguments, painters and localizer ids that the
// document features' dialogs (033) name: check buttons, colour pick edit, checked combo box,
// popup container edit, stack panel, bar-and-docking controller and the skin painter.
// Built on the Windows Forms controls; plain stand-ins, no DevExpress code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary> A push button that stays down while checked. </summary>
    public partial class CheckButton : SimpleButton
    {
        private bool m_checked;

        public bool Checked
        {
            get { return m_checked; }
            set { if (m_checked == value) return; m_checked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }

        public event EventHandler CheckedChanged;

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }
    }

    /// <summary> A button that opens a drop-down menu. </summary>
    public class DropDownButton : SimpleButton
    {
        /// <summary> The menu the button opens. </summary>
        public DevExpress.XtraBars.PopupMenu DropDownControl { get; set; }
    }

    /// <summary> A colour edit with a colour picker. </summary>
    public class ColorPickEdit : ColorEdit
    {
    }

    /// <summary> A combo box whose items are checked in a list. </summary>
    public partial class CheckedComboBoxEdit : ButtonEdit
    {
    }

    /// <summary> An editor that shows a control in its drop-down. </summary>
    public class PopupContainerEdit : ButtonEdit
    {
        /// <summary> The name the editor is registered under. </summary>
        public virtual string EditorTypeName
        {
            get { return "PopupContainerEdit"; }
        }

        /// <summary> Raised when the drop-down opens. </summary>
        public event EventHandler Popup;

        /// <summary> Opens the drop-down. </summary>
        public virtual void ShowPopup()
        {
            Popup?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The arguments of a list box's item drawing. </summary>
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, DevExpress.Utils.AppearanceObject appearance, Rectangle bounds, object item, int index)
        {
            Cache = cache;
            Appearance = appearance;
            Bounds = bounds;
            Item = item;
            Index = index;
        }

        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public DevExpress.Utils.AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public bool Handled { get; set; }
        public System.Windows.Forms.DrawItemState State { get; set; }

        /// <summary> Draws the item as the list box does by default: its text. </summary>
        public void DefaultDraw()
        {
            if (Cache != null && Item != null)
                Graphics.DrawString(Item.ToString(), Appearance != null && Appearance.Font != null ? Appearance.Font : System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, Bounds.Location);
            Handled = true;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary> The settings of a date editor. </summary>
    public partial class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary> The settings of a time editor. </summary>
    public partial class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary> The settings of a popup container editor. </summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        /// <summary> The name of the editor these settings belong to. </summary>
        public virtual string EditorTypeName
        {
            get { return "PopupContainerEdit"; }
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary> Names the method that registers a user editor. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName)
        {
            RegisterMethodName = registerMethodName;
        }

        public string RegisterMethodName { get; private set; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary> The layout of a button editor. </summary>
    public class ButtonEditViewInfo
    {
        public ButtonEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item)
        {
            Item = item;
        }

        public DevExpress.XtraEditors.Repository.RepositoryItem Item { get; private set; }

        /// <summary> The drawing state of each right-side button. </summary>
        public System.Collections.Generic.List<DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs> RightButtons { get; } = new System.Collections.Generic.List<DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs>();

        /// <summary> The size of the editor's client area. </summary>
        protected virtual Size CalcClientSize(Graphics g)
        {
            return Size.Empty;
        }

        /// <summary> Lays out the editor's content within the bounds. </summary>
        protected virtual void CalcContentRect(Rectangle bounds)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary> Paints a button editor. </summary>
    public class ButtonEditPainter
    {
        protected virtual void DrawButtons(DevExpress.Utils.Drawing.ControlGraphicsInfoArgs info)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary> The arguments of an editor's value change that can be cancelled. </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary> The graphics a control paints with. </summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    /// <summary> The graphics and layout a painter draws with. </summary>
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(object viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            ViewInfo = viewInfo;
            Cache = cache;
            Bounds = bounds;
        }

        public object ViewInfo { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
    }
}

namespace DevExpress.Utils.Layout
{
    /// <summary> A panel that stacks its controls. </summary>
    public class StackPanel : FlowLayoutPanel, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary> The arguments of a tool tip's custom drawing. </summary>
    public class ToolTipControllerCustomDrawEventArgs : EventArgs
    {
        public ToolTipControllerCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds)
        {
            Cache = cache;
            Bounds = bounds;
        }

        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary> The arguments of a tool tip's size calculation. </summary>
    public class ToolTipControllerCalcSizeEventArgs : EventArgs
    {
        public Size Size { get; set; }

        /// <summary> The control the tip is shown for. </summary>
        public System.Windows.Forms.Control SelectedControl { get; set; }
    }

    /// <summary> The arguments of a click on a hyperlink in a label. </summary>
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
    }
}

namespace DevExpress.XtraTab
{
    /// <summary> The arguments of a tab control's page change. </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
}

namespace DevExpress.XtraBars
{
    /// <summary> Holds the look of a form's bars and docking panels. </summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            container?.Add(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraBars.Controls
{
    /// <summary> The control that shows a bar. </summary>
    public partial class CustomBarControl : Control
    {
    }
}

namespace DevExpress.XtraBars.Alerter
{
    /// <summary> Shows alert windows. </summary>
    public class AlertControl : Component
    {
    }
}

namespace DevExpress.XtraBars.Customization
{
    /// <summary> The bar manager's customization window. </summary>
    public class CustomizationForm : Form
    {
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary> The ids of the grid's menu items and strings. </summary>
    public enum GridStringId
    {
        MenuColumnSortAscending,
        MenuColumnSortDescending,
        MenuColumnClearSorting,
        MenuColumnColumnCustomization,
        MenuColumnCopy,
        MenuColumnCopyHeader,
        MenuColumnBestFit,
        MenuColumnBestFitAllColumns,
    }
}

namespace DevExpress.XtraTreeList.Localization
{
    /// <summary> The ids of the tree list's menu items and strings. </summary>
    public enum TreeListStringId
    {
        MenuColumnSortAscending,
        MenuColumnSortDescending,
        MenuColumnColumnCustomization,
    }
}

namespace DevExpress.Skins
{
    /// <summary> One element of a skin (its colour). </summary>
    public class SkinElement
    {
        public Color Color { get; set; } = SystemColors.Highlight;
    }

    /// <summary> A skin: its elements by name. </summary>
    public class Skin
    {
        private readonly System.Collections.Generic.Dictionary<string, SkinElement> m_elements =
            new System.Collections.Generic.Dictionary<string, SkinElement>();

        public SkinElement this[string name]
        {
            get
            {
                SkinElement element;
                if (!m_elements.TryGetValue(name, out element))
                    m_elements[name] = element = new SkinElement();
                return element;
            }
        }
    }

    /// <summary> The common skin and its element names. </summary>
    public static class CommonSkins
    {
        public const string SkinHighlightedItem = "HighlightedItem";
        private static readonly Skin s_skin = new Skin();

        public static Skin GetSkin(object lookAndFeel)
        {
            return s_skin;
        }
    }

    /// <summary> A skin element and where it is drawn. </summary>
    public class SkinElementInfo
    {
        public SkinElementInfo(SkinElement element, Rectangle bounds)
        {
            Element = element;
            Bounds = bounds;
        }

        public SkinElement Element { get; private set; }
        public Rectangle Bounds { get; private set; }

        /// <summary> Which image of the element (its state) is drawn. </summary>
        public int ImageIndex { get; set; }
    }

    /// <summary> Paints a skin element: fills its bounds with its colour. </summary>
    public class SkinElementPainter
    {
        public static readonly SkinElementPainter Default = new SkinElementPainter();

        public void Draw(DevExpress.Utils.Drawing.GraphicsCache cache, SkinElementInfo info)
        {
            using (var brush = new SolidBrush(info.Element.Color))
                cache.Graphics.FillRectangle(brush, info.Bounds);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ImageComboBoxEdit
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            RaisePaintEvent(new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics), e);
        }

        /// <summary> Paints the editor; derived editors paint their own content and call this for the default. </summary>
        protected virtual void RaisePaintEvent(DevExpress.Utils.Drawing.GraphicsCache cache, PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
