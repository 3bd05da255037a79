// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.LogWriterFactory (Enterprise
// Library 6): builds a LogWriter from the "loggingConfiguration" section of a configuration source.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriterFactory
    {
        private readonly IConfigurationSource m_source;

        /// <summary>
        /// Enterprise Library also offers a parameterless constructor that reads the application's
        /// configuration; this stub must be given its source.
        /// </summary>
        public LogWriterFactory(IConfigurationSource configurationSource)
        {
            m_source = configurationSource;
        }

        public LogWriter Create()
        {
            var section = m_source.GetSection(LoggingSettings.SectionName);
            if (section == null)
                throw new ConfigurationErrorsException("The configuration section '" + LoggingSettings.SectionName + "' was not found.");
            return new LoggingSettings(section).BuildLogWriter();
        }
    }
}
