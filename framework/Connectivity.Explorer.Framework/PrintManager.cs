using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The one printing system and link the explorer's grids are printed, previewed and set up through.
    /// </summary>
    public class PrintManager
    {
        private static PrintManager s_instance;

        private readonly PrintingSystem m_printingSystem = new PrintingSystem();
        private readonly PrintableComponentLink m_link = new PrintableComponentLink();

        private PrintManager()
        {
        }

        public static PrintManager Instance
        {
            get { return s_instance ?? (s_instance = new PrintManager()); }
        }

        public PrintingSystem PrintingSystem
        {
            get { return m_printingSystem; }
        }

        public PrintableComponentLink Link
        {
            get { return m_link; }
        }

        /// <summary> Shows the preview of a component's document. </summary>
        public void PrintPreview(IComponent component)
        {
            m_link.Component = component;
            m_link.CreateDocument(m_printingSystem);
            using (Form preview = m_printingSystem.PreviewFormEx)
                preview.ShowDialog();
        }
    }
}
