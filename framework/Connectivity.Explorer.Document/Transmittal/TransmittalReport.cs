using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Reporting.WinForms;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A transmittal report: a report template (RDLC) with its parameters and a data table of the
    /// files sent. Exporting builds the report and writes it to a PDF file: the parameters, then
    /// one line per row. (No report renderer is at hand, so the template's layout is not drawn.)
    /// </summary>
    public abstract class TransmittalReport
    {
        /// <summary> The loaded template. </summary>
        protected XmlDocument TemplateDoc { get; set; }

        /// <summary> The rows of the report. </summary>
        protected DataTable ReportDataTable { get; set; }

        /// <summary> The report file's name. </summary>
        protected string FileName { get; set; }

        /// <summary> Where the report is written; set by <see cref="ConstructReport"/>. </summary>
        public string ReportFilePath { get; private set; }

        /// <summary> Loads the template and the data; the base names the report file in the folder. </summary>
        protected virtual void ConstructReport(string reportFilePath)
        {
            ReportFilePath = Path.Combine(reportFilePath, FileName ?? "Transmittal.pdf");
        }

        /// <summary> The values of the template's parameters. </summary>
        public abstract List<ReportParameter> SetParameters(ReportParameterInfoCollection reportParams);

        /// <summary> Builds the report and writes it into the folder; the path of the file written. </summary>
        public string ExportPDF(string exportToFilePath)
        {
            ConstructReport(exportToFilePath);
            List<ReportParameter> parameters = SetParameters(new ReportParameterInfoCollection(ReadParameterNames(TemplateDoc)
                .Select(n => new ReportParameterInfo(n)).ToList()));
            List<string> lines = new List<string>();
            foreach (ReportParameter parameter in parameters)
                lines.Add(parameter.Name + ": " + string.Join(", ", parameter.Values.Cast<string>()));
            if (ReportDataTable != null)
            {
                lines.Add(string.Join(" | ", ReportDataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in ReportDataTable.Rows)
                    lines.Add(string.Join(" | ", row.ItemArray.Select(v => Convert.ToString(v))));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ReportFilePath));
            File.WriteAllBytes(ReportFilePath, WritePdf(lines));
            return ReportFilePath;
        }

        /// <summary> The names of the parameters the template declares. </summary>
        public static List<string> ReadParameterNames(XmlDocument template)
        {
            if (template == null)
                return new List<string>();
            return template.GetElementsByTagName("ReportParameter").Cast<XmlElement>()
                .Select(e => e.GetAttribute("Name")).Where(n => n.Length > 0).ToList();
        }

        /// <summary> A one-page-per-50-lines PDF of the lines in a standard font. </summary>
        private static byte[] WritePdf(List<string> lines)
        {
            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(1, lines.Count); i += 50)
                pages.Add(lines.Skip(i).Take(50).ToList());
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            foreach (List<string> page in pages)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL\n");
                foreach (string line in page)
                    content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            Encoding encoding = Encoding.GetEncoding(1252);
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(encoding.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = encoding.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return encoding.GetBytes(pdf.ToString());
        }
    }
}
