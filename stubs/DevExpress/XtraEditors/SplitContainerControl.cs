// Stand-in for DevExpress.XtraEditors.SplitContainerControl and XtraScrollableControl: two panels
// side by side (Horizontal) or one above the other, the first one SplitterPosition pixels wide
// or high, and a scrolling panel.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2,
    }

    /// <summary> A panel that scrolls when its controls do not fit. </summary>
    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    public class SplitGroupPanel : XtraScrollableControl, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterWidth = 4;
        private bool m_horizontal = true;
        private int m_splitterPosition = 100;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        public SplitGroupPanel Panel1 { get; private set; }

        public SplitGroupPanel Panel2 { get; private set; }

        /// <summary> True: the panels lie side by side; false: one above the other. </summary>
        public bool Horizontal
        {
            get { return m_horizontal; }
            set { m_horizontal = value; PerformLayout(); }
        }

        /// <summary> The width (or height) of the first panel. </summary>
        public int SplitterPosition
        {
            get { return m_splitterPosition; }
            set
            {
                if (m_splitterPosition == value)
                    return;
                m_splitterPosition = Math.Max(0, value);
                PerformLayout();
                if (SplitterMoved != null)
                    SplitterMoved(this, EventArgs.Empty);
            }
        }

        /// <summary> Which panel keeps its size when the container is resized. </summary>
        public SplitFixedPanel FixedPanel { get; set; } = SplitFixedPanel.Panel1;

        public event EventHandler SplitterMoved;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int total = m_horizontal ? ClientSize.Width : ClientSize.Height;
            int first = Math.Min(m_splitterPosition, Math.Max(0, total - SplitterWidth));
            int second = Math.Max(0, total - first - SplitterWidth);
            if (m_horizontal)
            {
                Panel1.SetBounds(0, 0, first, ClientSize.Height);
                Panel2.SetBounds(first + SplitterWidth, 0, second, ClientSize.Height);
            }
            else
            {
                Panel1.SetBounds(0, 0, ClientSize.Width, first);
                Panel2.SetBounds(0, first + SplitterWidth, ClientSize.Width, second);
            }
        }
    }
}
