/*
 * Supplies transmittal report providers by name, along with the providers that export the report.
 * TransmittalReportService is a name-to-type registry that creates a fresh provider for each
 * request. TransmittalReportProvider decides from configuration whether to build a report and
 * exports it as a PDF. PackAndGoTransmittalReportProvider reuses that export but takes the on/off
 * switch and the template from its embedded control instead of from configuration.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS
{
    class TransmittalReportService : Connectivity.Explorer.Document.ITransmittalReportService
    {
        public void Register(string serviceName, Type providerType)
        {
            // Null names or types are ignored silently, and registering an existing name replaces
            // the earlier type.
            if (serviceName == null || providerType == null)
            {
                return;
            }
            m_typeToProviderType[serviceName] = providerType;
        }

        public Connectivity.Explorer.Document.ITransmittalReportProvider GetProvider(string serviceName)
        {
            if (serviceName == null || !m_typeToProviderType.ContainsKey(serviceName))
            {
                return null;
            }

            // Each call builds a new instance, which needs a public parameterless constructor. A
            // registered type that does not implement the provider interface gives null through
            // the as cast.
            return Activator.CreateInstance(m_typeToProviderType[serviceName]) as Connectivity.Explorer.Document.ITransmittalReportProvider;
        }

        private Dictionary<string, Type> m_typeToProviderType = new Dictionary<string, Type>();
    }

    class TransmittalReportProvider : Connectivity.Explorer.Document.ITransmittalReportProvider
    {
        public string Export(List<Connectivity.Explorer.Framework.IExplorerObject> explorerObjects, List<string> sources, string action, string destination, string filesCountAndSize, string exportToFilePath)
        {
            // When the report is switched off, nothing is written and the empty string is
            // returned. Otherwise the result is whatever ExportPDF returns, and on this path
            // sources must not be null.
            if (!AppendReportToPackage)
                return String.Empty;
            else
                return (new Connectivity.Explorer.DocumentPS.FileTransmittalReport(explorerObjects, SelectedTemplatePath, sources.ToArray(), action, destination, filesCountAndSize)).ExportPDF(exportToFilePath);
        }

        public string GetFilePath(Connectivity.Services.Document.File file)
        {
            return TransmittalReportUtils.GetFilePath(file);
        }

        protected virtual TemplatePath SelectedTemplatePath
        {
            get
            {
                return TransmittalReportUtils.GetDefaultTemplatePath();
            }
        }
        protected virtual bool AppendReportToPackage
        {
            get
            {

                // Only a setting of exactly "1" enables the report. A missing setting, "0" or any
                // other text such as "true" all give false, so the initial values here never
                // decide the result.
                string appendReportSwithValue = "1";
                bool append = true;

                appendReportSwithValue = System.Configuration.ConfigurationManager.AppSettings["AppendReportToPackage"];
                if (appendReportSwithValue == null)
                    append = false;
                else if (appendReportSwithValue == "0")
                    append = false;
                else if (appendReportSwithValue == "1")
                    append = true;
                else
                    append = false;

                return append;

            }
        }

    }

    class PackAndGoTransmittalReportProvider : TransmittalReportProvider, Connectivity.Explorer.Document.IPackAndGoTransmittalReportProvider
    {
        /// <summary>
        /// Each provider instance creates its own control. Export reads the user's current choices
        /// from it through the overridden properties below.
        /// </summary>
        TransmittalReportControl m_control = new TransmittalReportControl();

        public System.Windows.Forms.Control TransmittalReportControl
        {
            get
            {
                return m_control;
            }
        }

        public bool ValidateSelectedTemplate()
        {
            return m_control.ValidateSelectedTemplate();
        }
        protected override bool AppendReportToPackage
        {
            get
            {
                return m_control.AppendReportToPackage;
            }
        }
        protected override TemplatePath SelectedTemplatePath
        {
            get
            {
                return m_control.SelectedTemplatePath;
            }
        }        
    }
}
