/*
 * Holds the diagram's graphic objects and renders them into a cached bitmap that Draw paints onto
 * a Graphics and that hit tests map back to state IDs. Setting HighlightedStateID or CanvasSize
 * rebuilds the bitmap; adding, removing or clearing objects does not, so the cache reflects them
 * only after one of those setters runs or at the first Draw. Draw records where the bitmap went,
 * and PointWithinState relies on that offset.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class WorkflowStateDiagram
	{
		#region Members

		private static WorkflowStateDiagram m_instance = new WorkflowStateDiagram();
		private Bitmap m_image;
		protected Point m_position;
		/// <summary>
		/// -999 matches no state unless one is given that ID.
		/// </summary>
		private long m_highlightedStateID = -999;

		private List<GraphicObject> m_graphicObjectList = new List<GraphicObject>();
		private long m_IDCounter = -1;
		private Size m_canvasSize = new Size(600, 600);

		#endregion // Members

		#region Properties

		public static WorkflowStateDiagram Instance
		{
			get { return m_instance; }
		}

		public long HighlightedStateID
		{
			set
			{
				m_highlightedStateID = value;
				CreateImage();
			}
		}

		public Size CanvasSize
		{
			get { return m_canvasSize; }
			set
			{
				m_canvasSize = value;
				CreateImage();
			}
		}
		#endregion // Properties

		#region Constructors
		public WorkflowStateDiagram()
		{
		}
		#endregion // Constructors

		#region Methods

		public void AddGraphicObject(GraphicObject g, Point worldPosition)
		{
			g.WorldPosition = worldPosition;
			// Post-increment from -1, so IDs run -1, 0, 1 and so on.
			g.ID = m_IDCounter++;

			m_graphicObjectList.Add(g);
		}

		public void RemoveGraphicObject(GraphicObject g)
		{
			m_graphicObjectList.Remove(g);
		}

		public void ClearGraphicObjects()
		{
			m_graphicObjectList.Clear();
		}

		public void Draw(Graphics g, int x_pos, int y_pos)
		{
			if (m_image == null)
				CreateImage();

			g.DrawImage(m_image, x_pos, y_pos);
			// Saved for PointWithinState; before any Draw it is (0,0).
			m_position = new Point(x_pos, y_pos);
		}


		private void CreateImage()
		{
			m_image = new Bitmap(m_canvasSize.Width, m_canvasSize.Height);
			Graphics g = Graphics.FromImage((Image)m_image);
			g.FillRectangle(new SolidBrush(Color.White), 0, 0, m_canvasSize.Width, m_canvasSize.Height);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;

			foreach (GraphicObject graphicObject in m_graphicObjectList)
			{
				StateGraphicObject o = graphicObject as StateGraphicObject;

				// The highlighted state is drawn with a yellow fill that is put back right after,
				// so its own colour isn't changed.
				if (o != null && o.StateID == this.m_highlightedStateID)
				{
					Color oldColor = o.FillColor;
					o.FillColor = Color.Yellow;

					o.Draw(g, o.WorldPosition.X, o.WorldPosition.Y);

					o.FillColor = oldColor;
				}
				else
					graphicObject.Draw(g, graphicObject.WorldPosition.X, graphicObject.WorldPosition.Y);
			}

			g.Dispose();
		}

		public bool PointWithinState(out long id, Point p)
		{
			//take into account image draw offset
			Point localPoint = new Point(p.X - m_position.X, p.Y - m_position.Y);

			foreach (GraphicObject graphicObject in m_graphicObjectList)
			{
				StateGraphicObject o = graphicObject as StateGraphicObject;

				if (o != null)
				{
					// Edges count as inside, and the first matching state in list order wins; a
					// state with zero Width or Height only matches on that exact line.
					if (localPoint.X >= (o.WorldPosition.X) &&
						localPoint.X <= (o.WorldPosition.X + o.Width))
					{

						if (localPoint.Y >= (o.WorldPosition.Y) &&
							localPoint.Y <= (o.WorldPosition.Y + o.Height))
						{
							id = o.StateID;
							return true;
						}
					}
				}
			}

			id = -1;
			return false;
		}

		#endregion //Methods
	}
}
