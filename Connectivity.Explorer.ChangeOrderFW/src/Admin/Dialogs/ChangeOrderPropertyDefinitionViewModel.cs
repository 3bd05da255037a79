/*
 * Edits property definitions for change order association properties. The parameterless
 * constructor prepares a new definition associated with the "CO_ITEM_ROW" entity class, and the
 * other constructor wraps an existing definition. SaveChanges sends an add request or an edit
 * request depending on EditMode. The overrides offer no further associations or entity class
 * mappings and report no support for category constraints or basic search, no duplicate display
 * names and no reindex.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Foundation.Admin.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests.AssociationProperties;
using Connectivity.Request.Runtime;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public class ChangeOrderPropertyDefinitionViewModel : PropertyDefinitionViewModel
    {
        public ChangeOrderPropertyDefinitionViewModel()
        {
            // The entity class is looked up through the current connection's configuration
            // manager.
            EntityClass ecoItem = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass("CO_ITEM_ROW");
            AddEntityClassAssociation(ecoItem);
        }

        public ChangeOrderPropertyDefinitionViewModel(PropertyDefinition propDef) : base(propDef)
        {
        }

        public override Dictionary<EntityClass, List<EntityCategory>> GetAvailableAssociations()
        {
            // A new empty dictionary is returned, so no associations beyond the one set in the
            // constructor are offered.
            var availableAssociations = new Dictionary<EntityClass, List<EntityCategory>>();
            return availableAssociations;
        }

        public override void SaveChanges()
        {
            // Mode.New sends an add request; every other mode sends an edit request. Both are
            // built from GetInternalPropDef and run through the shared request executor.
            if (EditMode == Mode.New)
            {
                var request = new AddAssociationPropertyDefinition(ConnectionManager.Instance.Connection,
                    GetInternalPropDef());
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            }
            else
            {
                var request = new EditAssociationPropertyDefinition(ConnectionManager.Instance.Connection,
                    GetInternalPropDef());
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            }
        }

        public override Configuration FeatureConfiguration
        {
            get
            {
                // Built on first access and cached. Initial values and lists of values are
                // enabled; constraints and equivalence are off, and content source mappings are
                // not required.
                if (m_featureConfiguration == null)
                {
                    m_featureConfiguration = new Configuration();
                    m_featureConfiguration.PropertyConfig.ContentSourceMappingsRequired = false;
                    m_featureConfiguration.PropertyConfig.SupportsConstraints = false;
                    m_featureConfiguration.PropertyConfig.SupportsEquivalence = false;
                    m_featureConfiguration.PropertyConfig.SupportsInitialValue = true;
                    m_featureConfiguration.PropertyConfig.SupportsListOfValues = true;
                }

                return m_featureConfiguration;
            }
        }

        public override bool CanMapPropertyDefinitionToEntityClass(EntityClass eclass)
        {
            return false;
        }

        public override bool SupportCategoryConstraints
        {
            get { return false; }
        }

        public override bool SupportsBasicSearch => false;

        protected override bool isDuplicatePropertyDefinitionDisplayName(PropertyDefinition propDef, string displayName)
        {
            // Always false, so no display name is treated as a duplicate for these definitions.
            return false;
        }

        public override bool ReindexRequired => false;
    }
}
