/*
 * Abstract base for overlay shapes that stores the points, colours, font, text and positions a
 * subclass needs, leaving the painting itself to Draw.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Explorer.ChangeOrderFW
{
    //abstract class of overlay graphicsobjects
    public abstract class GraphicObject
    {
        protected List<Point> m_pointList;             //list of points defining object
        protected string m_fontName;
        protected int m_fontSize;
        protected Color m_drawColor;
        protected Color m_fillColor;
        protected Color m_textColor;
        protected string m_text;
        protected Point m_textPosition;
        protected Point m_worldPosition;
        /// <summary>
        /// Starts at -1 until a caller assigns an id.
        /// </summary>
        protected long m_ID;

        public abstract void Draw(Graphics ge, int x, int y); //abstract draw function

        /// <summary>
        /// Sets the defaults: every colour red, Tahoma at size 10, placeholder text "text", an
        /// empty point list and TextPosition at (0, 0). WorldPosition is not set here, so it holds
        /// the default Point, also (0, 0).
        /// </summary>
        public GraphicObject()
        {
            m_pointList = new List<Point>();
            m_drawColor = Color.Red;
            m_fillColor = Color.Red;
            m_textColor = Color.Red;
            m_fontName = "Tahoma";
            m_fontSize = 10;
            m_text = "text";
            m_textPosition = new Point();
            m_ID = -1;
        }

        /// <summary>
        /// The setter replaces the list reference itself, so callers can share or swap the list; a
        /// null assignment is stored as given.
        /// </summary>
        public List<Point> PointList
        {
            get { return m_pointList; }
            set { m_pointList = value; }
        }
        public Color DrawColor
        {
            get { return m_drawColor; }
            set { m_drawColor = value; }
        }
        public Color FillColor
        {
            get { return m_fillColor; }
            set { m_fillColor = value; }
        }
        public Color TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }
        public string FontName
        {
            get { return m_fontName; }
            set { m_fontName = value; }
        }
        public int FontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }
        public long ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        public Point TextPosition
        {
            get { return m_textPosition; }
            set { m_textPosition = value; }
        }
        public Point WorldPosition
        {
            get { return m_worldPosition; }
            set { m_worldPosition = value; }
        }


    }
}
