/*
 * Supplies the list of allowed connector names for shared data and for project sync.
 * GetWhiteListConnectors in the abstract base asks the subclass for names from the application
 * configuration first. It uses the subclass's hard-coded defaults only when that configuration
 * section is absent. Each subclass reads its own section name.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace Connectivity.Explorer.ConnectedDrive
{
    public class SharedDataWhiteListConfiguration : WhiteListConfiguration
    {
        protected override IEnumerable<string> GetDefaultConnectors()
        {
            return new List<string>
            {
               "Autodesk.DataSourceType.Fusion",
               "Autodesk.DataSourceType.BIMDocs",
               "Autodesk.DataSourceType.Drive",
            };
        }

        protected override IEnumerable<string> GetAvailableConnectorsFromConfig()
        {
            var connectors = new List<string>();

            // The section must be readable as a NameValueCollection; otherwise the cast yields
            // null and the defaults are used.
            var config = ConfigurationManager.GetSection("autodeskDriveConfig/availableSharedDataConnectors") as NameValueCollection;
            if (config != null)
            {
                // Only the values are collected and the keys are ignored, so a section with
                // entries a=X and b=Y yields X, Y.
                foreach (var key in config.AllKeys)
                {
                    connectors.Add(config[key]);
                }
                return connectors;
            }

            // Returning null rather than an empty list is what tells the base class to fall back
            // to the defaults.
            return null;
        }
    }

    public class ProjectSyncWhiteListConfiguration : WhiteListConfiguration
    {
        protected override IEnumerable<string> GetDefaultConnectors()
        {
            return new List<string>
            {
               "Autodesk.DataSourceType.Fusion",
               "Autodesk.DataSourceType.BIMDocs"
            };
        }

        protected override IEnumerable<string> GetAvailableConnectorsFromConfig()
        {
            var connectors = new List<string>();

            var config = ConfigurationManager.GetSection("autodeskDriveConfig/availableProjectSyncConnectors") as NameValueCollection;
            if (config != null)
            {
                foreach (var key in config.AllKeys)
                {
                    connectors.Add(config[key]);
                }
                return connectors;
            }

            return null;
        }
    }

    public abstract class WhiteListConfiguration
    {
        protected abstract IEnumerable<string> GetDefaultConnectors();
        protected abstract IEnumerable<string> GetAvailableConnectorsFromConfig();

        public IEnumerable<string> GetWhiteListConnectors()
        {
            // A section that is present but has no entries gives an empty list, and that empty
            // list is returned instead of the defaults.
            return GetAvailableConnectorsFromConfig() ?? GetDefaultConnectors();
        }
    }
}
