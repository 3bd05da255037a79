/*
 * Serves one entity class's property definitions and values to the explorer grids, acting as both
 * its own definition provider and its own value provider. Definitions come from one server request
 * for the class id. Values come from one batched request over the entities of the objects asked
 * for and all requested definitions, copied into the result by system name. The display hooks pass
 * values through unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using DevExpress.Utils;

namespace Connectivity.Explorer.Document
{
    /// <summary> The property set of one entity class: the server's property definitions of that class, values shown as they are. </summary>
    public abstract class EntityClassPropertyProvider : PropertyProvider, PropertyProvider.IPropertyDefinitionProvider, PropertyProvider.IPropertyValueProvider
    {
        private readonly string m_entityClassId;

        protected EntityClassPropertyProvider(string name, Type explorerObjectType, string entityClassId)
            : base(explorerObjectType)
        {
            Name = name;
            // Registering itself as both providers routes the base class's definition and value
            // lookups back into this class.
            DefinitionProvider = this;
            ValueProvider = this;
            m_entityClassId = entityClassId;
        }

        /// <summary> The server's values of the entities the objects hold. </summary>
        public override PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues result = new PropertyRetrievalValues();
            // Objects that are null or hold no IEntity are dropped; if none remain, an empty
            // result returns without contacting the server.
            List<IExplorerObject> objects = args.RetrievalObjects.Where(o => o != null && o.ContainedObject is IEntity).ToList();
            if (objects.Count == 0)
                return result;
            // One request covers every entity and every definition, so the server is called once
            // however many rows are asked for.
            GetPropertyValues request = new GetPropertyValues(VaultUtils.Connection, objects.Select(o => (IEntity)o.ContainedObject).ToList(), args.Definitions.ToList());
            request.Execute(new RequestContext());
            object value;
            foreach (IExplorerObject explorerObject in objects)
            {
                foreach (PropertyDefinition definition in args.Definitions)
                {
                    // A value is set only when the server result has one for that entity and
                    // definition; otherwise the cell stays unset rather than holding null.
                    if (request.Result.GetValue((IEntity)explorerObject.ContainedObject, definition, out value))
                        result.SetValue(explorerObject, definition.SystemName, value);
                }
            }
            return result;
        }

        PropertyRetrievalValues IPropertyValueProvider.GetPropertyValues(PropertyRetrievalArguments args)
        {
            // Forwards to the overridable method, so a subclass's override also serves interface
            // calls.
            return GetPropertyValues(args);
        }

        void IPropertyValueProvider.GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            // The background form does the whole fetch at once and reports it as a single progress
            // step at 100.
            worker.ReportProgress(100, new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions));
        }

        void IPropertyValueProvider.ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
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
