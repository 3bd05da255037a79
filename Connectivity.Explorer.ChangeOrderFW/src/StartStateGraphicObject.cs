/*
 * Draws a start state as a gradient-filled, outlined ellipse with its label centred inside. Draw
 * shifts the origin by the given offset, paints in local coordinates from m_startPoint, and then
 * shifts the origin back. On the first draw, FormatText breaks the label at spaces and pads the
 * shorter first part with leading spaces so the two parts look centred. It then caches a measured
 * size in m_textDimensions, which later draws reuse for centring.
 */
using System;
using System.Drawing;
using System.CodeDom.Compiler;
using System.Windows.Forms;


namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Implements a state graphic that represents a start state
    /// </summary>
    public class StartStateGraphicObject : StateGraphicObject
    {
        #region example data

        /// <summary>
        /// Top-left corner and size of the ellipse in local coordinates, before Draw applies its x
        /// and y offset.
        /// </summary>
        protected Point m_startPoint;
        protected int m_width;
        protected int m_height;
        #endregion

        #region constructor
        /// <summary>
        /// Initialize a new instance.
        /// </summary>
        /// <param name="startPoint">The upper left point that should be used to start drawing this state image</param>
        /// <param name="textPosition">The offset of the text drawn in the middle of the ellipse</param>
        public StartStateGraphicObject(Point startPoint, Point textPosition,
                                           int width, int height, string text)
        {
            // textPosition is an extra offset added to the centred text position, not an absolute
            // point.
            m_startPoint = startPoint;
            m_width = width;
            m_height = height;
            Text = text;

            m_textPosition = textPosition;
        }
        #endregion

        #region IDrawable Members
        public override void Draw(Graphics g, int x, int y)
        {
            // Every coordinate below is local; the matching negative translate at the end restores
            // the Graphics state for later drawing.
            g.TranslateTransform(x, y);


            Brush brush = new SolidBrush(Color.FromArgb(100, m_fillColor));

            // The gradient runs from the fill colour to white between local points (0,0) and
            // (150,50); the sigma bell shape with focus 0.4 gives the shine effect.
            System.Drawing.Drawing2D.LinearGradientBrush shiney = new System.Drawing.Drawing2D.LinearGradientBrush(new PointF(0, 0), new PointF(150, 50), m_fillColor, Color.White);
            shiney.SetSigmaBellShape(0.4f, 0.4f);

            g.FillEllipse(shiney, m_startPoint.X, m_startPoint.Y, m_width, m_height);

            Pen pen = new Pen(m_drawColor);
            // The outline is three times the system border width.
            pen.Width = SystemInformation.BorderSize.Width * 3;
            g.DrawEllipse(pen, m_startPoint.X, m_startPoint.Y, m_width, m_height);

            Font font = new Font(m_fontName, m_fontSize);

            brush.Dispose();
            brush = new SolidBrush(Color.Black);

            // An empty size means the text has not yet been formatted; FormatText rewrites Text
            // and sets the size, so it runs only on the first draw.
            if (m_textDimensions == SizeF.Empty)
                FormatText(g, font);

            // Centres the text in the ellipse plus the offset; for example, start (10,10), size
            // 100x40, text 60x14 and offset (0,0) give x = 10+50-30 = 30 and y = 10+20-7+1 = 24,
            // where m_height / 2 is integer division.
            float drawHeight = m_textPosition.Y + m_startPoint.Y + (m_height / 2) - (m_textDimensions.Height / 2) + 1;
            float drawWidth = m_textPosition.X + m_startPoint.X + (m_width / 2) - (m_textDimensions.Width / 2);

            g.DrawString(m_text, font, brush, drawWidth, drawHeight);

            g.TranslateTransform(-x, -y);
            brush.Dispose();
        }

        /// <summary>
        /// Replaces every space with a newline and splits the text at the first break. It pads
        /// whichever part is shorter in characters with leading spaces. For example, "New Request"
        /// measuring 24 and 60 wide with a 4-wide space gives (60-24)/2 = 18 and 18/4 = 4 spaces
        /// before "New".
        /// </summary>
        private void FormatText(Graphics g, Font font)
        {
            int spaceIndex, spacesToInsert;
            SizeF sizeA;

            // If there are multiple words split the first one onto a second line
            if ((spaceIndex = this.Text.IndexOf(" ")) != -1)
            {
                this.Text = this.Text.Replace(" ", Environment.NewLine);
                string partA = this.Text.Substring(0, spaceIndex);
                string partB = this.Text.Substring(spaceIndex + Environment.NewLine.Length);

                // Indent the longer string to center the text
                SizeF sizeB, spaceSize;
                float difference;
                if (partB.Length <= partA.Length)
                {
                    sizeA = g.MeasureString(partA, font);
                    sizeB = g.MeasureString(partB, font);
                    spaceSize = g.MeasureString(" ", font);

                    difference = (int)(sizeA.Width - sizeB.Width) / 2;
                    // Both values are truncated to int, so a gap narrower than one space inserts
                    // nothing.
                    spacesToInsert = (int)difference / (int)spaceSize.Width;
                    while (spacesToInsert > 0)
                    {
                        // Inserting just after the first newline indents the second part.
                        this.Text = this.Text.Insert(spaceIndex + Environment.NewLine.Length, " ");
                        --spacesToInsert;
                    }
                }
                else
                {
                    sizeA = g.MeasureString(partB, font);
                    sizeB = g.MeasureString(partA, font);
                    spaceSize = g.MeasureString(" ", font);

                    difference = (int)(sizeA.Width - sizeB.Width) / 2;
                    spacesToInsert = (int)difference / (int)spaceSize.Width;
                    while (spacesToInsert > 0)
                    {
                        this.Text = this.Text.Insert(0, " ");
                        --spacesToInsert;
                    }
                }
            }
            else
                sizeA = g.MeasureString(this.Text, font);

            // The stored size is that of the longer part (or of the whole text if there was no
            // space) and is used for centring in Draw.
            m_textDimensions = sizeA;
        }
        #endregion
    }
}
