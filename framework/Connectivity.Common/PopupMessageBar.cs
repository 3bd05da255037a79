using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>
    /// A bar docked at the top of a dialog or control that shows a message with an icon and,
    /// optionally, a close button. With ResizeParent the parent grows by the bar's height while
    /// it shows, so the rest of the layout keeps its size.
    /// </summary>
    public class PopupMessageBar : UserControl
    {
        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_label = new Label();
        private readonly Button m_closeButton = new Button();
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;

        public PopupMessageBar()
        {
            Dock = DockStyle.Top;
            Height = 26;
            Visible = false;
            ResizeParent = true;

            m_picture.Dock = DockStyle.Left;
            m_picture.Width = 22;
            m_picture.SizeMode = PictureBoxSizeMode.CenterImage;
            m_closeButton.Dock = DockStyle.Right;
            m_closeButton.Width = 22;
            m_closeButton.Text = "x";
            m_closeButton.FlatStyle = FlatStyle.Flat;
            m_closeButton.Click += (sender, e) => Hide();
            m_label.Dock = DockStyle.Fill;
            m_label.TextAlign = ContentAlignment.MiddleLeft;
            m_label.Click += (sender, e) => OnClick(e);

            Controls.Add(m_label);
            Controls.Add(m_picture);
            Controls.Add(m_closeButton);
        }

        public string Message
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        public Image Image
        {
            get { return m_picture.Image; }
            set { m_picture.Image = value; }
        }

        public string ToolTip
        {
            get { return m_toolTipText; }
            set
            {
                m_toolTipText = value;
                m_toolTip.SetToolTip(m_label, value);
            }
        }

        public bool AllowCloseButton
        {
            get { return m_closeButton.Visible; }
            set { m_closeButton.Visible = value; }
        }

        /// <summary>Whether the parent grows by the bar's height while the bar shows.</summary>
        public bool ResizeParent { get; set; }

        private bool m_parentGrown;

        // Only the bar's own Show/Hide come here (not a change of its parent's visibility).
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (ResizeParent && Parent != null && value != m_parentGrown)
            {
                Parent.Height += value ? Height : -Height;
                m_parentGrown = value;
            }
        }
    }

    /// <summary>The message bar in the look of the current theme; it can dock itself into its parent.</summary>
    public class PopupMessageBarThemed : PopupMessageBar
    {
        private readonly Button m_button = new Button { Dock = DockStyle.Right, AutoSize = true, FlatStyle = FlatStyle.Flat, Visible = false };

        public PopupMessageBarThemed()
        {
            m_button.Click += (sender, e) => ButtonClick?.Invoke(this, e);
            Controls.Add(m_button);
        }

        public PopupMessageBarThemed(Control parent)
            : this()
        {
            parent.Controls.Add(this);
        }

        /// <summary> Raised when the bar's button is clicked. </summary>
        public event EventHandler ButtonClick;

        /// <summary> The text of the bar's button; the button shows while it has a text. </summary>
        public string ButtonText
        {
            get { return m_button.Text; }
            set { m_button.Text = value; m_button.Visible = !string.IsNullOrEmpty(value); }
        }

        /// <summary> The bar's colours in its normal state. </summary>
        public Color DefaultStateBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public Color DefaultStateForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }
}
