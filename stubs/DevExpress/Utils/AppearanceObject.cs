// Stand-in for DevExpress.Utils (appearance objects, text options, tool-tip controller): plain
// holders of the colours, font and text options the program sets; the Windows Forms controls of
// the stand-ins read the colours where they can.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum DefaultBoolean { True, False, Default }

    public partial class AppearanceOptions
    {
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    public partial class TextOptions
    {
        private static readonly TextOptions s_defaultNoWrap = new TextOptions { WordWrap = WordWrap.NoWrap };

        public static TextOptions DefaultOptionsNoWrap
        {
            get { return s_defaultNoWrap; }
        }

        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public partial class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceObject(string name) : this()
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The font's height in pixels (of the default font when none is set).</summary>
        public int FontHeight
        {
            get { return (Font ?? Control.DefaultFont).Height; }
        }

        /// <summary>A brush of the back colour; the cache argument is not needed here.</summary>
        public Brush GetBackBrush(object cache)
        {
            return new SolidBrush(BackColor);
        }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        /// <summary>
        /// Only the four colours and the font are copied, so Options and TextOptions keep their own
        /// values. DevExpress's Assign copies those options as well.
        /// </summary>
        public void Assign(AppearanceObject source)
        {
            if (source == null)
                return;
            ForeColor = source.ForeColor;
            BackColor = source.BackColor;
            BackColor2 = source.BackColor2;
            BorderColor = source.BorderColor;
            Font = source.Font;
        }
    }

    public partial class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; private set; }
        public string Text { get; set; }
    }

    public partial class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
        {
            SelectedControl = control;
            ControlMousePosition = position;
        }

        public Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks for the tip of the object under the mouse (GetActiveObjectInfo) and shows it in a tool tip.</summary>
    public partial class ToolTipController : Component
    {
        private readonly ToolTip m_toolTip = new ToolTip();

        public ToolTipController()
        {
            Appearance = new AppearanceObject();
            AppearanceTitle = new AppearanceObject();
        }

        public ToolTipController(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceTitle { get; private set; }
        public bool ShowShadow { get; set; }

        /// <summary>
        /// Both arguments are ignored, so no super tip is attached to the control. In DevExpress,
        /// the control then shows the given super tip.
        /// </summary>
        public void SetSuperTip(Control control, object superTip)
        {
        }

        /// <summary>Raises GetActiveObjectInfo for the point of the control and shows the tip it gives.</summary>
        public ToolTipControlInfo ShowFor(Control control, Point position)
        {
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
            ToolTipControllerGetActiveObjectInfoEventHandler handler = GetActiveObjectInfo;
            if (handler != null)
                handler(this, args);
            if (args.Info != null)
                m_toolTip.SetToolTip(control, args.Info.Text);
            return args.Info;
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Hot, Pressed, Disabled, Selected }
}
