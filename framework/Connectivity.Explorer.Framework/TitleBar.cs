using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The bar at the top of a master view: the location's icon and title, and the controls a
    /// view places on it (quick find, filter).
    /// </summary>
    public class TitleBar : UserControl
    {
        public enum EControlLocation
        {
            Left,
            Right,
            Last,
        }

        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_title = new Label();
        private readonly FlowLayoutPanel m_controls = new FlowLayoutPanel();
        private readonly ToolTip m_toolTip = new ToolTip();
        private Func<Image> m_imageFunc;

        public TitleBar()
        {
            Height = 28;
            Dock = DockStyle.Top;
            m_picture.Dock = DockStyle.Left;
            m_picture.Width = 24;
            m_picture.SizeMode = PictureBoxSizeMode.CenterImage;
            m_title.Dock = DockStyle.Fill;
            m_title.TextAlign = ContentAlignment.MiddleLeft;
            m_controls.Dock = DockStyle.Right;
            m_controls.AutoSize = true;
            m_controls.WrapContents = false;
            Controls.Add(m_title);
            Controls.Add(m_controls);
            Controls.Add(m_picture);
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public string ToolTip
        {
            get { return m_toolTip.GetToolTip(m_title); }
            set { m_toolTip.SetToolTip(m_title, value); }
        }

        /// <summary> Whether the view the bar heads has the focus. </summary>
        public bool Active { get; set; }

        /// <summary> Gives the icon shown before the title; null for none. </summary>
        public Func<Image> ImageFunc
        {
            get { return m_imageFunc; }
            set
            {
                m_imageFunc = value;
                m_picture.Image = value != null ? value() : null;
            }
        }

        /// <summary> Places a control on the bar: first (Left) or last (Right, Last) of its controls. </summary>
        public void InsertControl(Control control, EControlLocation location)
        {
            m_controls.Controls.Add(control);
            if (location == EControlLocation.Left)
                m_controls.Controls.SetChildIndex(control, 0);
        }
    }
}
