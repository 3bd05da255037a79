// Stand-in for DevExpress.XtraEditors.SimpleButton's image options: the image is the button's own
// image; the location is held only.
using System.Drawing;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public partial class SimpleButton
    {
        private SimpleButtonImageOptions m_imageOptions;

        public SimpleButtonImageOptions ImageOptions
        {
            get { return m_imageOptions ?? (m_imageOptions = new SimpleButtonImageOptions(this)); }
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly SimpleButton m_button;

        public SimpleButtonImageOptions(SimpleButton button)
        {
            m_button = button;
        }

        public Image Image
        {
            get { return m_button.Image; }
            set { m_button.Image = value; }
        }

        public ImageLocation Location { get; set; }

        /// <summary> The list ImageIndex picks the button's image from. </summary>
        public object ImageList { get; set; }
    }
}
