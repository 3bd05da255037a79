using System.Collections.Generic;
using System.Drawing.Printing;

namespace PrintUtil
{
    /// <summary> An installed printer and the papers it takes. </summary>
    public class Printer
    {
        private readonly string m_name;

        public Printer(string name)
        {
            m_name = name;
        }

        public string name()
        {
            return m_name;
        }

        public List<Paper> papers()
        {
            List<Paper> result = new List<Paper>();
            PrinterSettings settings = new PrinterSettings { PrinterName = m_name };
            foreach (PaperSize size in settings.PaperSizes)
                result.Add(new Paper(size.PaperName, size.RawKind));
            return result;
        }
    }
}
