/*
 * Builds a color palette control. Init fills each cell of m_colorPanel with a swatch button
 * coloured from a 5-by-8 table. Clicking a swatch makes its color current, raises OnColorChanged
 * and copies the color onto m_moreColorBtn2. The grid's CellPaint handler draws a red and blue
 * frame around any cell whose swatch matches the current color. Hovering shrinks a swatch so a
 * blue edge shows around it; the more-colors button draws its own frame and text and changes back
 * color on hover.
 */
using Connectivity.EDMDwfWrapper.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrushesClass = System.Drawing.Brushes;
using Pens = System.Drawing.Pens;

namespace Connectivity.EDMDwfWrapper
{
    /// <summary>
    /// A Custom UserControl for Color Palet with 3 sections
    /// </summary>
    public partial class ColorContainer : UserControl
    {
        /// <summary>
        /// An Event to handle color changed in any of the color individual color panel
        /// </summary>
        public event EventHandler<FillColorEventArgs> OnColorChanged;

        /// <summary>
        /// An Event to handle more colors show
        /// </summary>
        public event EventHandler<FillColorEventArgs> OnMoreColorClick;

        /// <summary>
        /// Every swatch button Init creates, added row by row.
        /// </summary>
        List<Button> m_colorButtons = new List<Button>();
        /// <summary>
        /// Indexed [row, column]; SetColors fills all 40 entries before Init reads them.
        /// </summary>
        Color[,] m_colorList = new Color[5, 8];
        /// <summary>
        /// Black until a swatch is clicked or CurrentColor is assigned; CustomDrawCell compares
        /// each swatch against it.
        /// </summary>
        Color m_currentColor = Color.Black;
        /// <summary>
        /// Holds the panel that wraps the last clicked swatch.
        /// </summary>
        Panel m_selectedPanel = null;

        /// <summary>
        /// CTOR. Initializes the UI
        /// </summary>
        public ColorContainer()
        {
            // Must come first, because Init adds controls to m_colorPanel, which
            // InitializeComponent creates and sizes from resources.
            InitializeComponent();
            Init();
        }
        /// <summary>
        /// Sets the current color to be show in the palete
        /// </summary>
        public Color CurrentColor
        {
            get
            {
                return m_currentColor;
            }
            // Assigning does not repaint the grid, so the highlight frame moves only when
            // m_colorPanel next raises CellPaint.
            set
            {
                m_currentColor = value;
            }
        }

        /// <summary>
        /// Sets all the colors for the 3 sections of the palet
        /// </summary>
        private void Init()
        {
            SetColors();
            // Row and column counts come from the panel's resources. They must not exceed 5 and 8,
            // or the m_colorList lookup below throws IndexOutOfRangeException.
            for (int r = 0; r < m_colorPanel.RowCount; r++)
            {
                for (int c = 0; c < m_colorPanel.ColumnCount; c++)
                {
                    Panel panel = new Panel();
                    m_colorPanel.Controls.Add(panel, c, r);

                    panel.Dock = DockStyle.Fill;
                    panel.Margin = new Padding(2);
                    // The docked button normally hides this blue; it shows as a 2-pixel edge only
                    // while button_MouseMove has shrunk the button.
                    panel.BackColor = Color.Blue;

                    Button button = new Button();
                    panel.Controls.Add(button);

                    button.BackColor = m_colorList[r, c];
                    button.Dock = DockStyle.Fill;
                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderColor = SystemColors.ControlDark;
                    button.Click += new System.EventHandler(button_Click);
                    button.MouseMove += new System.Windows.Forms.MouseEventHandler(button_MouseMove);
                    button.MouseLeave += new System.EventHandler(button_MouseLeave);
                    m_colorButtons.Add(button);
                }
            }
        }

        /// <summary>
        /// Fills the table row by row with the first index as row, matching the [r, c] lookup in
        /// Init.
        /// </summary>
        private void SetColors()
        {
            // First row
            m_colorList[0, 0] = Color.FromArgb(0, 0, 0);
            m_colorList[0, 1] = Color.FromArgb(165, 42, 0);
            m_colorList[0, 2] = Color.FromArgb(0, 64, 64);
            m_colorList[0, 3] = Color.FromArgb(0, 85, 0);
            m_colorList[0, 4] = Color.FromArgb(0, 0, 94);
            m_colorList[0, 5] = Color.FromArgb(0, 0, 139);
            m_colorList[0, 6] = Color.FromArgb(75, 0, 130);
            m_colorList[0, 7] = Color.FromArgb(40, 40, 40);

            //Second row
            m_colorList[1, 0] = Color.FromArgb(139, 0, 0);
            m_colorList[1, 1] = Color.FromArgb(255, 104, 32);
            m_colorList[1, 2] = Color.FromArgb(139, 139, 0);
            m_colorList[1, 3] = Color.FromArgb(0, 147, 0);
            m_colorList[1, 4] = Color.FromArgb(56, 142, 142);
            m_colorList[1, 5] = Color.FromArgb(0, 0, 255);
            m_colorList[1, 6] = Color.FromArgb(123, 123, 192);
            m_colorList[1, 7] = Color.FromArgb(102, 102, 102);

            //Third row
            m_colorList[2, 0] = Color.FromArgb(255, 0, 0);
            m_colorList[2, 1] = Color.FromArgb(255, 173, 91);
            m_colorList[2, 2] = Color.FromArgb(50, 205, 50);
            m_colorList[2, 3] = Color.FromArgb(60, 197, 113);
            m_colorList[2, 4] = Color.FromArgb(127, 255, 212);
            m_colorList[2, 5] = Color.FromArgb(125, 158, 192);
            m_colorList[2, 6] = Color.FromArgb(128, 0, 128);
            m_colorList[2, 7] = Color.FromArgb(127, 127, 127);

            // Fourth row
            m_colorList[3, 0] = Color.FromArgb(255, 192, 203);
            m_colorList[3, 1] = Color.FromArgb(255, 215, 0);
            m_colorList[3, 2] = Color.FromArgb(255, 255, 0);
            m_colorList[3, 3] = Color.FromArgb(0, 255, 255);
            m_colorList[3, 4] = Color.FromArgb(64, 224, 205);
            m_colorList[3, 5] = Color.FromArgb(192, 255, 255);
            m_colorList[3, 6] = Color.FromArgb(72, 0, 72);
            m_colorList[3, 7] = Color.FromArgb(192, 192, 192);


            // Fifth row
            m_colorList[4, 0] = Color.FromArgb(255, 228, 225);
            m_colorList[4, 1] = Color.FromArgb(210, 180, 140);
            m_colorList[4, 2] = Color.FromArgb(255, 255, 224);
            m_colorList[4, 3] = Color.FromArgb(152, 251, 152);
            m_colorList[4, 4] = Color.FromArgb(175, 238, 238);
            m_colorList[4, 5] = Color.FromArgb(104, 131, 139); ;
            m_colorList[4, 6] = Color.FromArgb(230, 230, 250);
            m_colorList[4, 7] = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Use this method to configure and draw a cell in a table, when CellPaint event occurs
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bounds"></param>
        /// <param name="g"></param>
        public void CustomDrawCell(Control control, Rectangle bounds, Graphics g)
        {
            // GetControlFromPosition returns null for a cell with no control, so empty cells draw
            // nothing.
            if (control == null)
                return;

            Panel panel = control as Panel;
            if (panel != null && panel.Controls.Count > 0)
            {
                Button button = panel.Controls[0] as Button;
                if (button == null)
                    return;

                // Alpha matches if the swatch is opaque, whatever the current color's alpha. For
                // example, a current color of ARGB (128, 255, 0, 0) still highlights the opaque
                // (255, 255, 0, 0) swatch, because only R, G and B must then be equal.
                if(button.BackColor.A == 255 || button.BackColor.A == m_currentColor.A)
                {
                    if(button.BackColor.R == m_currentColor.R)
                    {
                        if(button.BackColor.G == m_currentColor.G)
                        {
                            if(button.BackColor.B == m_currentColor.B)
                            {
                                // DrawRectangle covers width + 1 pixels. In a 30-by-20 cell at (0,
                                // 0), the red frame spans pixels 0 to 29 and the blue frame spans
                                // 1 to 28, so both stay inside the cell.
                                Rectangle rect_1 = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
                                Rectangle rect_2 = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1); 

                                g.DrawRectangle(new Pen(BrushesClass.Blue), rect_1); // drawing rectangle 
                                g.DrawRectangle(new Pen(BrushesClass.Red), rect_2); // drawing rectangle 
                                return;
                            }
                        }
                    }
                }
                // Cells that don't match get a 1-pixel ControlDark border back.
                button.FlatAppearance.BorderColor = SystemColors.ControlDark;
                button.FlatAppearance.BorderSize = 1;
            }
        }

        /// <summary>
        /// To custom draw a control. Use it to draw More colors Button
        /// </summary>
        public void CustomDrawControl(object sender, PaintEventArgs e, String text)
        {
            Control ctrl = sender as Control;
            // Draws a 2-pixel royal blue frame, inset 2 pixels from each edge of the control.
            e.Graphics.DrawRectangle(new Pen(Color.RoyalBlue, 2), new Rectangle(2, 2, ctrl.Width - 4, ctrl.Height - 4));
            
            // Uses the font family of this control, not of the button being painted.
            Font fnt = new Font(Font.FontFamily, 10.25f, FontStyle.Bold);
            SizeF txtSize = e.Graphics.MeasureString(text, fnt);
            // Centres the text. For a 100-pixel-wide button and 60-pixel-wide text, x = 20. The
            // text is also lifted by 1 pixel.
            float x = (float)((ctrl.Bounds.Width - txtSize.Width) / 2);
            float y = (float)((ctrl.Bounds.Height - txtSize.Height) / 2) - 1;
            // Setting the foreground to the background hides the button's own text, so only the
            // blue string drawn next is visible.
            ctrl.ForeColor = ctrl.BackColor;
            e.Graphics.DrawString(text, fnt, BrushesClass.Blue, new PointF(x, y));
        }

        /// <summary>
        /// To custom draw a control back color
        /// </summary>
        public void CustomDrawControlBackColor(object sender, Color color)
        {
            // Does nothing when sender is not a Control.
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                ctrl.BackColor = color;
            }
        }

        private void button_MouseMove(object sender, MouseEventArgs e)
        {
            Button button = sender as Button;
            // MouseMove fires many times while the mouse is over a button. The Dock check makes
            // the shrink happen once per hover: it undocks the button and leaves a 2-pixel gap on
            // each side.
            if (button != null && button.Dock == DockStyle.Fill)
            {
                Size tempSize = button.Size;
                button.Dock = DockStyle.None;
                button.Location = new Point(2, 2);
                button.Size = new Size(tempSize.Width - 4, tempSize.Height - 4);
            }
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // Docking again lets the layout restore the full cell size, undoing the shrink
                // from button_MouseMove.
                if (button.Dock != DockStyle.Fill)
                {
                    button.Dock = DockStyle.Fill;
                }
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            Button sel = sender as Button;
            // This handler is attached only to swatch buttons, so sender is a Button here.
            m_currentColor = sel.BackColor;

            if(sel.Parent != null)
            {
                m_selectedPanel = sel.Parent as Panel;
            }

            // With no subscriber, the color still becomes current, but m_moreColorBtn2 keeps its
            // old color.
            if (OnColorChanged != null)
            {
                // Passes the clicked swatch as sender, while OnMoreColorButtonClick passes this
                // control.
                OnColorChanged(sender, new FillColorEventArgs(m_currentColor, this.Parent));

                m_moreColorBtn2.BackColor = m_currentColor;
            }            
        }

        private void m_colorPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Maps the cell being painted to the panel placed there by Init, or null if the cell
            // is empty.
            Control control = m_colorPanel.GetControlFromPosition(e.Column, e.Row);
            CustomDrawCell(control, e.CellBounds, e.Graphics);
        }

        private void OnMoreColorButtonClick(object sender, System.EventArgs e)
        {
            if (OnMoreColorClick != null)
            {
                // Passes the current color as it stands; the handlers may replace it through
                // CurrentColor.
                OnMoreColorClick(this, new FillColorEventArgs(m_currentColor, this.Parent));

                // Runs after the handlers return, so a color they assigned through CurrentColor
                // appears on this swatch.
                m_moreColorBtn2.BackColor = m_currentColor;
            }
        }

        private void OnMoreColorPaint(object sender, PaintEventArgs e)
        {
            // Draws the frame and the MoreColorText resource string over the button's own
            // painting.
            CustomDrawControl(sender, e, Resources.MoreColorText);
        }

        private void OnMoreColorMousenMove(object sender, MouseEventArgs e)
        {
            // Royal blue while the mouse is over the button; OnMoreColorMouseLeave sets light gray
            // back, matching the designer's starting color.
            CustomDrawControlBackColor(sender, Color.RoyalBlue);
        }

        private void OnMoreColorMouseLeave(object sender, EventArgs e)
        {
            CustomDrawControlBackColor(sender, Color.LightGray);
        }
    };
}
