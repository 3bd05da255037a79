using System;
using System.Drawing;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using DevExpress.Utils;

namespace Connectivity.Explorer.Document
{
    /// <summary> The property set of one entity class: the server's property definitions of that class, values shown as they are. </summary>
    public abstract class EntityClassPropertyProvider : PropertyProvider, PropertyProvider.IPropertyDefinitionProvider
    {
        private readonly string m_entityClassId;

        protected EntityClassPropertyProvider(string name, Type explorerObjectType, string entityClassId)
            : base(explorerObjectType)
        {
            Name = name;
            DefinitionProvider = this;
            m_entityClassId = entityClassId;
        }

        /// <summary> The entity class's property definitions of the server. </summary>
        public virtual PropertyDefinitionDictionary LoadDefinitions()
        {
            GetPropertyDefinitions request = new GetPropertyDefinitions(VaultUtils.Connection, m_entityClassId);
            request.Execute(new RequestContext());
            return request.Result;
        }

        public virtual Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            return null;
        }

        public virtual void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
        }

        public override Type GetPersistentGridStateType(string context)
        {
            return null;
        }

        public virtual string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return strCurrentValue;
        }

        public virtual string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
        {
            return strDisplayValue;
        }
    }
}
