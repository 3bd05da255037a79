using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> As the two-argument form, under the connection (the services already work on the signed-in one); a file stands for its version. </summary>
        public static PropertyValues GetPropertyValuesWrapper(Connection connection, List<IEntity> entities, List<PropertyDefinition> propertyDefinitions)
        {
            return GetPropertyValuesWrapper(entities.Select(e => e is File ? (IEntity)((File)e).FileVersion : e).ToList(), propertyDefinitions);
        }
    }
}
