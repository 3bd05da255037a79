/*
 * Builds the list of file property definitions offered for jobs by starting from the inherited
 * file definitions and pruning them. Depending on the two constructor flags, it drops date-time
 * properties that have dependencies and properties the server reports as user-defined. It always
 * drops four glyph properties by system name. Matching keys are collected in one pass and removed
 * in a second.
 */
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using System.Collections.Generic;

namespace Connectivity.Explorer.DocumentPS
{
    internal class JobFilePropertyProvider : FileObjectTypePropertyProvider
    {
        private bool m_excludeDateTimeOnlyProperties;
        private bool m_excludeUserDefinedProperties;

        public JobFilePropertyProvider(string name, bool excludeDataTimeOnlyProperties, bool excludeUserDefinedProperties)
            : base(name)
        {
            m_excludeDateTimeOnlyProperties = excludeDataTimeOnlyProperties;
            m_excludeUserDefinedProperties = excludeUserDefinedProperties;
        }

        public override PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary fileProperties = base.LoadDefinitions();

            List<string> userDefinedProps = new List<string>();
            if (m_excludeUserDefinedProperties)
            {
                // Asks the server for FILE property definitions limited to user-defined ones, and
                // only when that exclusion is on. The request is executed before Result is read,
                // and only the SystemName of each returned definition is kept for matching.
                GetPropertyDefinitions request = new GetPropertyDefinitions(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, "FILE");
                request.FilterByUserDefinedOnly = true;
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                foreach (PropertyDefinition def in request.Result.Values)
                {
                    userDefinedProps.Add(def.SystemName);
                }
            }

            // Individual properties can't be excluded through the retriever structure, so the
            // glyph properties the system currently exposes are listed here.
            #region Extraneous props to remove
            List<string> propsToRemove = new List<string>();
            propsToRemove.Add("CategoryGlyph");
            propsToRemove.Add("CategoryGlyph(Ver)");
            propsToRemove.Add("StateGlyph");
            propsToRemove.Add("StateGlyph(Ver)");
            #endregion

            List<string> propsToRemoveKeys = new List<string>();
            foreach (KeyValuePair<string, PropertyDefinition> keyValuePair in fileProperties)
            {
                PropertyDefinition propDef = keyValuePair.Value;
                // The branches are exclusive, so a key is queued at most once even if it meets
                // several rules. A date-time property is removed only when it has at least one
                // dependency.
                if (m_excludeDateTimeOnlyProperties && propDef.DataType == PropertyDefinition.EDataType.eDateTime && propDef.Dependencies.Count > 0)
                {
                    propsToRemoveKeys.Add(keyValuePair.Key);
                }
                else if (m_excludeUserDefinedProperties && userDefinedProps.Contains(propDef.SystemName))
                {
                    propsToRemoveKeys.Add(keyValuePair.Key);
                }
                else if (propsToRemove.Contains(propDef.SystemName))
                {
                    propsToRemoveKeys.Add(keyValuePair.Key);
                }
            }

            // Removal is deferred to this second loop so the dictionary is not changed while it is
            // being enumerated above.
            foreach (string propKey in propsToRemoveKeys)
            {
                fileProperties.Remove(propKey);
            }

            return fileProperties;
        }
    }
}
