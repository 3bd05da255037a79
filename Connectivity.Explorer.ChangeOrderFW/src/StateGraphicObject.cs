/*
 * Draws a workflow state as a gradient-filled, outlined shape with its label centred inside, and
 * keeps the box size the diagram hit-tests against. Constructors store the outline and derive
 * Width and Height from it; Draw fills and strokes the outline, then centres the text between
 * points 0 and 2, first rewriting a spaced label once into stacked, padded lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class StateGraphicObject : GraphicObject
	{
		
		#region Properties
		private int m_width;
		/// <summary>
		/// Horizontal distance from point 0 to point 2, set only when the outline has at least five
		/// points; otherwise zero.
		/// </summary>
		public int Width
		{
			get { return this.m_width; }
		}

		private int m_height;
		public int Height
		{
			get { return this.m_height; }
		}
		#endregion //Properties

		private long m_stateID = -1;

		protected SizeF m_textDimensions = SizeF.Empty;



		public StateGraphicObject()
		{
			this.FillColor = Color.CornflowerBlue;
			this.DrawColor = Color.Black;
			this.FontSize = 10;
		}

		public StateGraphicObject(long stateID)
			: this()
		{
			this.m_stateID = stateID;
		}

		public StateGraphicObject(Point[] points, Point textPosition, long stateID)
			: this(stateID)
		{
			this.m_pointList.AddRange(points);

			// Points 0 and 2 are taken as opposite corners: for
			// (0,0),(100,0),(100,40),(0,40),(0,0) this gives Width 100 and Height 40.
			if (this.m_pointList.Count >= 5)
			{
				this.m_width = this.m_pointList[2].X - this.m_pointList[0].X;
				this.m_height = this.m_pointList[2].Y - this.m_pointList[0].Y;
			}

			this.m_textPosition = textPosition;
		}


		public StateGraphicObject(List<Point> points, Point textPosition, long stateID)
			: this(stateID)
		{
			this.m_pointList = new List<Point>(points);

			if (this.m_pointList.Count >= 5)
			{
				this.m_width = this.m_pointList[2].X - this.m_pointList[0].X;
				this.m_height = this.m_pointList[2].Y - this.m_pointList[0].Y;
			}

			this.m_textPosition = textPosition;
		}

		public StateGraphicObject(List<Point> points, long stateID, string text)
			: this(stateID)
		{
			this.m_pointList = new List<Point>(points);

			if (this.m_pointList.Count >= 5)
			{
				this.m_width = this.m_pointList[2].X - this.m_pointList[0].X;
				this.m_height = this.m_pointList[2].Y - this.m_pointList[0].Y;
			}

			this.Text = text;
		}

		public long StateID
		{
			get { return this.m_stateID; }
			set { this.m_stateID = value; }
		}


		public override void Draw(System.Drawing.Graphics g, int x, int y)
		{
			if (m_pointList.Count == 0)
				return;

			// Reversed at the end so the shared Graphics stays correct for the next object drawn.
			g.TranslateTransform(x, y);

			//draw box
			GraphicsPath path = new GraphicsPath();	

			path.AddLines(m_pointList.ToArray());

			//solid model fill
			Brush b = new SolidBrush(Color.FromArgb(100, this.m_fillColor));



			//gradient fill
			LinearGradientBrush lgb = new LinearGradientBrush(new PointF(0, 0), new PointF(150, 50), this.m_fillColor, Color.White);
			// White peaks 40 percent of the way from (0,0) to (150,50), fading back to the fill
			// colour at both ends.
			lgb.SetSigmaBellShape(0.4f, 0.4f);
			g.FillPath(lgb, path);

			Pen p = new Pen(this.m_drawColor);
			p.Width = SystemInformation.BorderSize.Width*3;
			g.DrawPath(p, path);

			//draw text
			Font f = new Font(this.m_fontName, this.m_fontSize);
			b = new SolidBrush(Color.Black);

			// Runs only once, because FormatText rewrites Text and a second pass would treat its
			// padding spaces as word breaks.
			if (this.m_textDimensions == SizeF.Empty)
				this.FormatText(g, f);

			SizeF stringSize = g.MeasureString(Text, f);

			CharacterRange[] textRanges = new CharacterRange[1];
			textRanges[0] = new CharacterRange(0, m_text.Length);
			StringFormat strFormat = new StringFormat();
			strFormat.SetMeasurableCharacterRanges(textRanges);
			
			RectangleF rectF = new RectangleF(0, 0, 100, 100);
			Region[] stringRegions = g.MeasureCharacterRanges(Text, f, rectF, strFormat);
			// Width is replaced by the character-range bounds plus one pixel; height stays as
			// MeasureString gave it.
			stringSize.Width = stringRegions[0].GetBounds(g).Right + 1;

			// Uses point 2 as the corner opposite point 0, or the last point when there are fewer
			// than three.
			int opposite = Math.Min(2, this.m_pointList.Count - 1);
			// Integer halving: with point 0 at (0,0), point 2 at (100,40) and text 60 by 14, the
			// text starts at x 20, y 13.
			float y_offset = ((this.m_pointList[opposite].Y - this.m_pointList[0].Y) / 2) + this.m_pointList[0].Y - (stringSize.Height / 2);
			float x_offset = ((this.m_pointList[opposite].X - this.m_pointList[0].X) / 2) + this.m_pointList[0].X - (stringSize.Width / 2);

			g.DrawString(m_text, f, b, x_offset, y_offset);

			g.TranslateTransform(-x, -y);
		}

		private void FormatText(Graphics g, Font font)
		{
			int firstWordBreak;
			int numOfSpaces;
			int widthDifference;
			string secondRealWord;
			string firstRealWord;
			SizeF secondWordSize;
			SizeF firstWordSize;
			SizeF spaceSize;
			SizeF textDimensions;

			firstWordBreak = Text.IndexOf(" ");
			if (firstWordBreak != -1)
			{
				Text = Text.Replace(" ", Environment.NewLine);

				secondRealWord = Text.Substring(0, firstWordBreak);
				firstRealWord = Text.Substring(firstWordBreak + Environment.NewLine.Length);
				// Compares character counts, not widths: "Work In" becomes "Work", newline, "In";
				// if those measure 36 and 14 with a 4-wide space, (36-14)/2 = 11 and 11/4 = 2
				// spaces go after the newline to centre "In".
				if (firstRealWord.Length <= secondRealWord.Length)
				{
					textDimensions = g.MeasureString(secondRealWord, font);
					firstWordSize = g.MeasureString(firstRealWord, font);
					spaceSize = g.MeasureString(" ", font);
					widthDifference = (int)(textDimensions.Width - firstWordSize.Width) / 2;
					numOfSpaces = widthDifference / (int)spaceSize.Width;
					while (numOfSpaces > 0)
					{
						Text = Text.Insert(firstWordBreak + Environment.NewLine.Length, " ");
						numOfSpaces--;
					}
				}
				else
				{
					textDimensions = g.MeasureString(firstRealWord, font);
					secondWordSize = g.MeasureString(secondRealWord, font);
					spaceSize = g.MeasureString(" ", font);
					widthDifference = (int)(textDimensions.Width - secondWordSize.Width) / 2;
					numOfSpaces = widthDifference / (int)spaceSize.Width;
					while (numOfSpaces > 0)
					{
						Text = Text.Insert(0, " ");
						numOfSpaces--;
					}
				}
			}
			else
				textDimensions = g.MeasureString(Text, font);

			m_textDimensions = textDimensions;
		}
	}
}
