/*
 * Draws a transition as an arrowed line through its points with a label at its text position, both
 * offset by the x and y passed to Draw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class TransitionGraphicObject : GraphicObject
	{

		public TransitionGraphicObject()
		{
			this.m_textColor = Color.Black;
			this.m_drawColor = Color.CornflowerBlue;
		}

		public TransitionGraphicObject(Point[] points, Point textPosition)
			: this()
		{
			this.m_pointList.AddRange(points);

			this.m_textPosition = textPosition;
		}

		public TransitionGraphicObject(List<Point> points, Point textPosition, string text)
			: this()
		{
			this.m_pointList = new List<Point>(points);

			this.m_textPosition = textPosition;
			this.Text = text;
		}

		public override void Draw(System.Drawing.Graphics g, int x, int y)
		{
			// Without points neither the line nor the label is drawn.
			if (m_pointList.Count == 0)
				return;

			g.TranslateTransform(x, y);

			//draw line
			GraphicsPath path = new GraphicsPath();

			path.AddLines(m_pointList.ToArray());

			// A filled 5 by 5 head; the cap scales with the pen, which is twice the system border
			// width.
			AdjustableArrowCap arrow = new AdjustableArrowCap(5, 5, true);

			Pen p = new Pen(this.m_drawColor);
			p.Width = SystemInformation.BorderSize.Width * 2;
			p.CustomEndCap = arrow;

			g.DrawPath(p, path);

			//draw text
			Font f = new Font(this.m_fontName, this.m_fontSize);
			Brush b = new SolidBrush(m_textColor);

			g.DrawString(m_text, f, b, m_textPosition.X, m_textPosition.Y);

			// Undoes the shift so later objects drawn on the same Graphics keep their own
			// positions.
			g.TranslateTransform(-x, -y);
		}
	}
}
