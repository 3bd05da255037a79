// Stand-in for the spreadsheet host's interop (Microsoft.Office.Interop.Excel). The real one drives
// the spreadsheet program; no such program runs here, so the application keeps its workbooks'
// cells in memory and SaveAs writes them as a spreadsheet XML file (one row element per row).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps each workbook's cells in memory: Range.Value2 fills the worksheet's sorted row and
    /// column maps, and Workbook.SaveAs writes them out as XML; no spreadsheet program is started.
    /// </summary>
    public interface _Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        void Quit();
    }

    public partial class ApplicationClass : _Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();

        public Workbooks Workbooks { get { return m_workbooks; } }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
            m_workbooks.Clear();
        }
    }

    public partial class Workbooks : List<_Workbook>
    {
        public _Workbook Add(object template = null)
        {
            Workbook workbook = new Workbook();
            base.Add(workbook);
            return workbook;
        }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        object ActiveSheet { get; }
        void SaveAs(object fileName);
        void Close(object saveChanges = null);
    }

    public partial class Workbook : _Workbook
    {
        private readonly Sheets m_sheets = new Sheets();

        public Workbook()
        {
            m_sheets.Add(new Worksheet { Name = "Sheet1" });
        }

        public Sheets Worksheets { get { return m_sheets; } }
        public object ActiveSheet { get { return m_sheets[1]; } }

        public void SaveAs(object fileName)
        {
            XmlDocument document = new XmlDocument();
            XmlElement workbook = document.CreateElement("Workbook");
            document.AppendChild(workbook);
            foreach (Worksheet sheet in m_sheets.All)
            {
                XmlElement sheetElement = document.CreateElement("Worksheet");
                sheetElement.SetAttribute("Name", sheet.Name);
                workbook.AppendChild(sheetElement);
                foreach (KeyValuePair<int, SortedDictionary<int, object>> row in sheet.Rows)
                {
                    XmlElement rowElement = document.CreateElement("Row");
                    rowElement.SetAttribute("Index", row.Key.ToString());
                    sheetElement.AppendChild(rowElement);
                    foreach (KeyValuePair<int, object> cell in row.Value)
                    {
                        XmlElement cellElement = document.CreateElement("Cell");
                        cellElement.SetAttribute("Index", cell.Key.ToString());
                        cellElement.InnerText = Convert.ToString(cell.Value);
                        rowElement.AppendChild(cellElement);
                    }
                }
            }
            document.Save(Convert.ToString(fileName));
        }

        /// <summary>
        /// This does nothing in this stub, so the workbook stays in the Workbooks list. The real
        /// Close removes it.
        /// </summary>
        public void Close(object saveChanges = null)
        {
        }
    }

    public partial class Sheets
    {
        private readonly List<Worksheet> m_sheets = new List<Worksheet>();

        internal IEnumerable<Worksheet> All { get { return m_sheets; } }

        public int Count { get { return m_sheets.Count; } }

        /// <summary>Sheets are numbered from 1.</summary>
        public object this[object index]
        {
            // Only numeric indexes work here: a sheet name such as "Sheet1" makes Convert.ToInt32
            // throw, while the real Sheets accepts names.
            get { return m_sheets[Convert.ToInt32(index) - 1]; }
        }

        internal void Add(Worksheet sheet)
        {
            m_sheets.Add(sheet);
        }
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range get_Range(object cell1, object cell2);
    }

    public partial class Worksheet : _Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public string Name { get; set; }

        public Range get_Range(object cell1, object cell2)
        {
            return new Range(this, Convert.ToString(cell1), Convert.ToString(cell2 ?? cell1));
        }

        internal void Set(int row, int column, object value)
        {
            SortedDictionary<int, object> cells;
            if (!Rows.TryGetValue(row, out cells))
                Rows[row] = cells = new SortedDictionary<int, object>();
            cells[column] = value;
        }
    }

    /// <summary>A block of cells from one reference ("B3") to another ("D3").</summary>
    public partial class Range
    {
        private readonly Worksheet m_sheet;
        private readonly int m_row1, m_column1, m_row2, m_column2;

        internal Range(Worksheet sheet, string from, string to)
        {
            m_sheet = sheet;
            Parse(from, out m_row1, out m_column1);
            Parse(to, out m_row2, out m_column2);
        }

        private static void Parse(string reference, out int row, out int column)
        {
            // This takes a single cell only, so a range text such as "B3:D3" passed as cell1
            // throws here, unlike the real get_Range.
            Match match = Regex.Match(reference ?? string.Empty, "^([A-Za-z]+)([0-9]+)$");
            if (!match.Success)
                throw new ArgumentException("Not a cell reference: " + reference);
            column = match.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + (c - 'A' + 1));
            row = int.Parse(match.Groups[2].Value);
        }

        /// <summary>Sets the cells row by row from an array of values (one value fills every cell).</summary>
        public object Value2
        {
            set
            {
                object[] values = value is Array ? ((Array)value).Cast<object>().ToArray() : null;
                int i = 0;
                for (int row = m_row1; row <= m_row2; row++)
                {
                    for (int column = m_column1; column <= m_column2; column++)
                        m_sheet.Set(row, column, values == null ? value : (i < values.Length ? values[i++] : null));
                }
            }
        }
    }
}
