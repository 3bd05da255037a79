/*
 * A user control for picking a fill colour. It combines a ColorContainer, two toggle buttons for
 * "no border" and "no fill", and a row of transparency swatches that Init builds from the columns
 * of m_transparencyColorPanel. Choosing a colour in the container, or clicking a swatch, raises
 * OnFillColor with that colour and this.Parent. After a container choice, the swatches are
 * recoloured to match. Clicking a toggle flips its flag and raises OnFillColor with the button's
 * Tag and a 0/1 value. The labelled controls and the panel cells are painted through
 * ColorContainer's custom drawing methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.EDMDwfWrapper.Properties;

namespace Connectivity.EDMDwfWrapper
{
    public partial class FillColorControl : UserControl 
    {
        /// <summary>
        /// Swatch buttons in column order, so a button's list index equals its column, which sets
        /// its alpha.
        /// </summary>
        private List<Button> m_transparencyBtnList = new List<Button>();
        /// <summary>
        /// Toggle states start false, so the first click on either button reports 1 and the second
        /// reports 0.
        /// </summary>
        private bool m_noBorder = false;
        private bool m_noFill = false;
        /// <summary>
        /// Maps each custom-painted control to its resource text; OnControlPaint draws nothing for
        /// a control that is not a key here.
        /// </summary>
        private Dictionary<Control, string> m_mapControlToText = null;

        public event EventHandler<FillColorEventArgs> OnFillColor;        
        public event EventHandler<FillColorEventArgs> OnMoreColorClick;
      

        /// <summary>
        /// InitializeComponent must run first because Init reads the panel's ColumnCount and the
        /// container's CurrentColor.
        /// </summary>
        public FillColorControl()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            for (int i = 0; i < m_transparencyColorPanel.ColumnCount  ; i++)
            {
                Panel target = new Panel();
                m_transparencyColorPanel.Controls.Add(target, i, 0);
                target.Dock = DockStyle.Fill;
                target.Margin = new Padding(2);

                Button btn = new Button();
                target.Controls.Add(btn);
                btn.Dock = DockStyle.Fill;
                btn.FlatStyle = FlatStyle.Flat;
                btn.Margin = new Padding(0);
                // Alpha falls by 32 per column from left to right; with 8 columns, column 0 gets
                // 224 and column 7 gets 0 (fully transparent). More than 8 columns would give
                // alpha above 255, which Color.FromArgb rejects.
                btn.BackColor = Color.FromArgb(32 * (m_transparencyColorPanel.ColumnCount - i-1), m_colorContainer.CurrentColor);                                                
                btn.FlatAppearance.BorderColor = SystemColors.ControlDark;                                
                btn.Click += OnButtonItemClick;
                btn.MouseMove += button_MouseMove;
                btn.MouseLeave += button_MouseLeave;
                m_transparencyBtnList.Add(btn);
            }

            m_colorContainer.OnColorChanged += new EventHandler<FillColorEventArgs>(m_colorContainer_onSelectedColorChanged);
            m_colorContainer.OnMoreColorClick +=m_colorContainer_OnMoreColorClick;

            m_mapControlToText = new Dictionary<Control, string>();
            m_mapControlToText.Add(m_noBorderBtn, Resources.NoBorderBtnText);
            m_mapControlToText.Add(m_noFillBtn, Resources.NoFillBtnText);            
            m_mapControlToText.Add(m_transparencyLabel, Resources.TransparencyText);
         }

       
       
        /// <summary>
        /// Reapplies the same alpha sequence as Init to the container's current colour, keeping
        /// each swatch's transparency step and changing only its RGB.
        /// </summary>
        private void BuildTranspancyColors()
        {
            Color bColor = m_colorContainer.CurrentColor;
            int index = 0;
            foreach (Button btn in m_transparencyBtnList)
            {
                btn.BackColor = Color.FromArgb(32 * (m_transparencyBtnList.Count - index -1), bColor);
                index++;
            }
        }

        #region -------------------------- Events ------------------------------
        /// <summary>
        /// Undoes the hover layout from button_MouseMove by docking the button to fill its panel
        /// again.
        /// </summary>
        private void button_MouseLeave(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            Panel target = btn.Parent as Panel;
            if (target != null && btn.Dock == DockStyle.None)
                btn.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// On the first move over a filled swatch, undocks it and shrinks it by 2 pixels on each
        /// side inside its panel, then draws a 4-pixel blue frame in the freed margin. The Dock
        /// check stops this from repeating on every move until MouseLeave restores Fill.
        /// </summary>
        private void button_MouseMove(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;
            Panel target = btn.Parent as Panel;
            if (target != null && btn.Dock == DockStyle.Fill)
            {
                Graphics g = target.CreateGraphics();
                Size size = btn.Size;
                btn.Dock = DockStyle.None;
                btn.Location = new Point(2, 2);
                btn.Size = new Size(size.Width - 4, size.Height - 4);

                g.DrawRectangle(new Pen(Color.Blue, 4), new Rectangle(0, 0, target.Width, target.Height));
                // Keeps the flat button's hover colour equal to its swatch colour, so hovering
                // shows the frame without changing the swatch.
                btn.FlatAppearance.MouseOverBackColor = btn.BackColor;
            }      
        }
       
        /// <summary>
        /// Forwards the chosen colour with this.Parent, then recolours the swatches so they follow
        /// the new colour.
        /// </summary>
        private void m_colorContainer_onSelectedColorChanged(object sender, FillColorEventArgs e)
        {
            if (OnFillColor != null)
                OnFillColor(sender, new FillColorEventArgs(e.SelectedColor, this.Parent));
            BuildTranspancyColors();
        }

        private void m_colorContainer_OnMoreColorClick(object sender, FillColorEventArgs e)
        {
            if (OnMoreColorClick != null)
                OnMoreColorClick(sender, new FillColorEventArgs(e.SelectedColor, this.Parent));
            BuildTranspancyColors();
        }

        /// <summary>
        /// A toggleFlag of -1 marks a swatch click. For example, the first click on m_noBorderBtn
        /// sets m_noBorder true and sends "NOBORDER" with 1. A swatch sends its ARGB colour and
        /// becomes the container's current colour. With no OnFillColor subscriber, nothing happens,
        /// and the toggles do not flip.
        /// </summary>
        private void OnButtonItemClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;            
            if (OnFillColor != null && btn != null)
            {
                int toggleFlag = -1;
                if (btn == m_noBorderBtn)
                {
                    m_noBorder = !m_noBorder;
                    toggleFlag = Convert.ToInt32(m_noBorder);
                }
                else if (btn == m_noFillBtn)
                {
                    m_noFill = !m_noFill;
                    toggleFlag = Convert.ToInt32(m_noFill);
                }
                if (toggleFlag != -1)
                    OnFillColor(sender, new FillColorEventArgs(btn.Tag as String, this.Parent, toggleFlag));
                else
                {
                    OnFillColor(sender, new FillColorEventArgs(btn.BackColor, this.Parent));
                    m_colorContainer.CurrentColor = btn.BackColor;
                }
            }
        }       
        #endregion
        /// <summary>
        /// Highlights a toggle button by having the container repaint its background in RoyalBlue;
        /// MouseLeave resets it to LightGray.
        /// </summary>
        private void OnButtonMouseMove(object sender, MouseEventArgs e)
        {
            m_colorContainer.CustomDrawControlBackColor(sender, Color.RoyalBlue);
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            m_colorContainer.CustomDrawControlBackColor(sender, Color.LightGray);
        }

        private void OnControlPaint(object sender, PaintEventArgs e)
        {
            Control target = sender as Control;
            if (m_mapControlToText.ContainsKey(target))
                m_colorContainer.CustomDrawControl(sender, e, m_mapControlToText[target]);
        }

        /// <summary>
        /// Each cell's control is passed to the container, which paints the cell using the cell
        /// bounds and graphics.
        /// </summary>
        private void m_transparencyColorPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            Control target = m_transparencyColorPanel.GetControlFromPosition(e.Column, e.Row);
            m_colorContainer.CustomDrawCell(target, e.CellBounds, e.Graphics);            
        }
        
    }
}
