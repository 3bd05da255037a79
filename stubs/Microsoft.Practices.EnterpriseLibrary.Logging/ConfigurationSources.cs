// Stand-in for the configuration sources of Enterprise Library Common
// (Microsoft.Practices.EnterpriseLibrary.Common.Configuration): a section is read as plain XML
// from the application's config file or from a named file.
using System;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        /// <summary>The element of the named section under &lt;configuration&gt;, or null.</summary>
        XmlElement GetSection(string sectionName);
    }

    public class FileConfigurationSource : IConfigurationSource
    {
        private readonly string m_path;

        public FileConfigurationSource(string configurationFilepath)
        {
            if (string.IsNullOrEmpty(configurationFilepath))
                throw new ArgumentException("configurationFilepath");
            m_path = Path.GetFullPath(configurationFilepath);
            if (!File.Exists(m_path))
                throw new FileNotFoundException("Configuration file not found.", m_path);
        }

        public XmlElement GetSection(string sectionName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(m_path);
            return doc.DocumentElement == null ? null : doc.DocumentElement[sectionName];
        }
    }

    public class SystemConfigurationSource : IConfigurationSource
    {
        public XmlElement GetSection(string sectionName)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return null;
            return new FileConfigurationSource(file).GetSection(sectionName);
        }
    }

    public static class ConfigurationSourceFactory
    {
        /// <summary>The application's own configuration file.</summary>
        public static IConfigurationSource Create()
        {
            return new SystemConfigurationSource();
        }
    }
}
