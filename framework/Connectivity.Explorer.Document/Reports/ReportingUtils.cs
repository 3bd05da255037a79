using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Connectivity.Explorer.Document
{
    /// <summary> Picks, checks and opens report templates (.rdlc), and remembers the template last opened for each report. </summary>
    public class ReportingUtils
    {
        private static readonly ReportingUtils s_instance = new ReportingUtils();
        private readonly Dictionary<string, string> m_lastOpened = new Dictionary<string, string>();

        public static ReportingUtils Instance
        {
            get { return s_instance; }
        }

        /// <summary> The template (its vault or disk path) last opened for the report; empty when none. </summary>
        public string GetLastOpenedTemplate(string context)
        {
            string path;
            return context != null && m_lastOpened.TryGetValue(context, out path) ? path : string.Empty;
        }

        /// <summary> Asks for a template file on disk; null when cancelled. </summary>
        public string SelectReportTemplate()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Resource.ReportRdlcText + "|" + Resource.ReportRdlcFilter, CheckFileExists = true })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        public bool EnsureTemplateExists(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        /// <summary> Loads the template from its local copy and remembers its logical path for the report; null when it is no XML. </summary>
        public XmlDocument OpenReportTemplate(string physicalPath, string logicalPath, string context, System.Type rowType, bool remember)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(physicalPath);
            }
            catch (XmlException)
            {
                return null;
            }
            if (remember && context != null)
                m_lastOpened[context] = logicalPath;
            return document;
        }
    }
}
