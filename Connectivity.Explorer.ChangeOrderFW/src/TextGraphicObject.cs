/*
 * Draws a bare black label at its text position, offset by x and y, with no shape; having no
 * outline, its Width and Height stay zero and its StateID stays -1.
 */
using System.Drawing;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class TextGraphicObject : StateGraphicObject
	{
		#region Constructors

		public TextGraphicObject(Point textPosition, string text)
		{
			this.Text = text;
			m_textPosition = textPosition;
		}

		#endregion // Constructors

		#region Public Overrides

		public override void Draw(Graphics g, int x, int y)
		{
			g.TranslateTransform(x, y);

			Font f = new Font(m_fontName, m_fontSize);
			Brush b = new SolidBrush(System.Drawing.Color.Black);

			g.DrawString(m_text, f, b, m_textPosition.X, m_textPosition.Y);

			g.TranslateTransform(-x, -y);
			b.Dispose();
		}

		#endregion // Public Overrides
	}
}
