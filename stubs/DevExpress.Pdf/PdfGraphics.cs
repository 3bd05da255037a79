// Stand-in for DevExpress.Pdf's PdfGraphics: text drawn (with translations and rotations) in
// page units of the given resolution, kept as a list of operations that AddToPageForeground puts
// on a page; the processor draws them over the page when it prints.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Pdf
{
    public class PdfGraphics : IDisposable
    {
        internal class Operation
        {
            public string Text;
            public Font Font;
            public Color Color;
            public PointF Location;
            public Matrix Transform;
            public float DpiX;
            public float DpiY;
        }

        private readonly List<Operation> m_operations = new List<Operation>();
        private readonly Matrix m_transform = new Matrix();

        internal PdfGraphics() { }

        public void TranslateTransform(float dx, float dy)
        {
            m_transform.Translate(dx, dy);
        }

        public void RotateTransform(float degree)
        {
            m_transform.Rotate(degree);
        }

        public void DrawString(string text, Font font, Brush brush, PointF location)
        {
            SolidBrush solid = brush as SolidBrush;
            m_operations.Add(new Operation { Text = text, Font = (Font)font.Clone(), Color = solid == null ? Color.Black : solid.Color, Location = location, Transform = m_transform.Clone() });
        }

        public void DrawString(string text, Font font, Brush brush, Point location)
        {
            DrawString(text, font, brush, (PointF)location);
        }

        /// <summary> The size of the text in units of the given resolution (dots per inch). </summary>
        public SizeF MeasureString(string text, Font font, PdfStringFormat format, double dpiX, double dpiY)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                bitmap.SetResolution((float)dpiX, (float)dpiY);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    return graphics.MeasureString(text, font);
                }
            }
        }

        /// <summary> Puts what was drawn on the page, in units of the given resolution. </summary>
        public void AddToPageForeground(PdfPage page, double dpiX, double dpiY)
        {
            foreach (Operation operation in m_operations)
            {
                operation.DpiX = (float)dpiX;
                operation.DpiY = (float)dpiY;
                page.Foreground.Add(operation);
            }
            m_operations.Clear();
        }

        public void Dispose()
        {
            m_transform.Dispose();
        }
    }
}
