// Stand-in for DevExpress.XtraPrinting's printing system and component link (the report renderer
// is not rebuilt): a link's document is the picture of its control, printed one page through
// System.Drawing.Printing; only the members the program calls.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    /// <summary>Holds the document a link made, and prints, previews or sets up its page.</summary>
    public class PrintingSystem
    {
        private readonly PrintDocument m_document = new PrintDocument();
        private Bitmap m_picture;

        public PrintingSystem()
        {
            m_document.PrintPage += OnPrintPage;
        }

        /// <summary>Whether Print first asks for the printer.</summary>
        public bool ShowDialog { get; set; }

        /// <summary>Whether printing shows its progress.</summary>
        public bool ShowPrintStatusDialog { get; set; }

        /// <summary>The graphics that bricks are drawn on between Begin and End.</summary>
        public BrickGraphics Graph { get; } = new BrickGraphics();

        /// <summary>Starts a new document drawn through Graph.</summary>
        public void Begin()
        {
            Graph.Clear();
        }

        /// <summary>Makes the document from what was drawn through Graph.</summary>
        public void End()
        {
            SetDocument(Graph.CreatePicture());
        }

        internal void SetDocument(Bitmap picture)
        {
            if (m_picture != null)
                m_picture.Dispose();
            m_picture = picture;
        }

        public void Print()
        {
            if (ShowDialog)
            {
                using (PrintDialog dialog = new PrintDialog { Document = m_document })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                }
            }
            m_document.PrintController = ShowPrintStatusDialog
                ? (PrintController)new PrintControllerWithStatusDialog(new StandardPrintController())
                : new StandardPrintController();
            m_document.Print();
        }

        public void PageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog { Document = m_document })
                dialog.ShowDialog();
        }

        public Form PreviewFormEx
        {
            get { return new PrintPreviewDialog { Document = m_document }; }
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            if (m_picture == null)
                return;
            Rectangle bounds = e.MarginBounds;
            float scale = System.Math.Min(1f, System.Math.Min((float)bounds.Width / m_picture.Width, (float)bounds.Height / m_picture.Height));
            e.Graphics.DrawImage(m_picture, bounds.Left, bounds.Top, m_picture.Width * scale, m_picture.Height * scale);
            e.HasMorePages = false;
        }
    }

    /// <summary>Makes a printing system's document from a control.</summary>
    public class PrintableComponentLink
    {
        public IComponent Component { get; set; }

        public void CreateDocument(PrintingSystem printingSystem)
        {
            Control control = Component as Control;
            Bitmap picture = null;
            if (control != null && control.Width > 0 && control.Height > 0)
            {
                picture = new Bitmap(control.Width, control.Height);
                control.DrawToBitmap(picture, new Rectangle(Point.Empty, control.Size));
            }
            printingSystem.SetDocument(picture);
        }
    }
}
