using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.DocumentPS.Requests.Folder
{
    using Folder = Connectivity.Services.Document.Folder;

    /// <summary>
    /// Sets property values of a folder; the result is the outcome of each given property. The
    /// document server holds no property values of folders (see UpdateFolderPropertyDefinitions),
    /// so each property is reported as not written.
    /// </summary>
    public class UpdateFolderProperties : CommonRequest<List<UpdateFolderProperties.PropertyResult>>
    {
        private readonly Connection m_connection;
        private readonly Folder m_folder;
        private readonly Dictionary<PropertyDefinition, object> m_changes;

        public UpdateFolderProperties(Connection connection, Folder folder, Dictionary<PropertyDefinition, object> changes)
        {
            m_connection = connection;
            m_folder = folder;
            m_changes = changes ?? new Dictionary<PropertyDefinition, object>();
        }

        public override void Execute(RequestContext context)
        {
            // No call of the document server sets a folder's property values.
            const string reason = "Folder property values are not held by the document server.";
            Result = m_changes.Select(c => new PropertyResult(c.Key, false, reason, null, c.Value)).ToList();
        }

        /// <summary> The outcome of one property. </summary>
        public class PropertyResult
        {
            public PropertyResult(PropertyDefinition propDef, bool success, string info, object oldValue, object newValue)
            {
                PropDef = propDef;
                Success = success;
                Info = info;
                OldValue = oldValue;
                NewValue = newValue;
            }

            public PropertyDefinition PropDef { get; private set; }
            public bool Success { get; private set; }
            public string Info { get; private set; }
            public object OldValue { get; private set; }
            public object NewValue { get; private set; }
        }
    }
}
