using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Writes the vault's property values into a file and checks it in as a new version (with
    /// <see cref="CheckInComment"/>). The properties written are those given. A file property is
    /// written by the file's CAD host, and none is installed on this machine, so each given
    /// property is reported as not written and no new version is made; with none given nothing
    /// changes.
    /// </summary>
    public class UpdateFileProperties : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly Dictionary<PropertyDefinition, object> m_properties;
        private readonly bool m_breakLink;

        public UpdateFileProperties(Connection connection, global::Connectivity.Services.Document.File file, Dictionary<PropertyDefinition, object> properties, bool breakLink)
        {
            m_connection = connection;
            m_file = file;
            m_properties = properties;
            m_breakLink = breakLink;
        }

        public string CheckInComment { get; set; }

        public UpdatePropertiesResults Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new UpdatePropertiesResults(m_properties.Keys.Select(p => new UpdatePropertiesResults.PropertyResult(
                false, string.Format("{0}: no CAD host is installed to write it into {1}", p.SystemName, m_file.Name))).ToList(), null);
        }

        /// <summary> The outcome of each property, and the new version when one was checked in. </summary>
        public class UpdatePropertiesResults
        {
            public UpdatePropertiesResults(List<PropertyResult> updates, FileVersion updatedFileVersion)
            {
                Updates = updates;
                UpdatedFileVersion = updatedFileVersion;
            }

            public List<PropertyResult> Updates { get; private set; }

            public FileVersion UpdatedFileVersion { get; private set; }

            public class PropertyResult
            {
                public PropertyResult(bool success, string info)
                {
                    Success = success;
                    Info = info;
                }

                public bool Success { get; private set; }

                public string Info { get; private set; }
            }
        }
    }
}
