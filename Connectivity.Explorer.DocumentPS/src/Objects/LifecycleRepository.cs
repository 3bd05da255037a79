/*
 * Looks up the lifecycle definitions assigned to a category through the request wrappers, falling
 * back to every lifecycle definition when no category is resolved. It also caches one
 * LCDefinitionInfoWrapper per lifecycle definition Id, so repeated lookups for the same Id return
 * the same wrapper instance.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using LifecycleDefinition = Connectivity.Request.Foundation.Currency.LifecycleDefinition;

namespace Connectivity.Explorer.DocumentPS.Objects
{
    public class LifecycleRepository
    {
        /// <summary>
        /// Cache keyed by lifecycle definition Id; entries are only ever added, never refreshed or
        /// removed.
        /// </summary>
        private readonly Dictionary<long, LCDefinitionInfoWrapper> m_lifecycleDefinitionInfoWrapperDict = new Dictionary<long, LCDefinitionInfoWrapper>();

        public List<LifecycleDefinition> GetAssignedLifecycleOfCategory(EntityCategory category)
        {
            // A null category, including one that the Id overload could not find, yields all
            // lifecycle definitions instead of an empty list.
            if (category == null)
            {
                return DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();
            }

            return DocumentPSRequestWrappers.GetAssignedLifecycleDefinitionsOfCategory(category);
        }

        public List<LifecycleDefinition> GetAssignedLifecycleOfCategory(long categoryId)
        {
            // Find returns null when no available category has this Id, which sends the call down
            // the all-definitions branch.
            var category = FoundationRequestWrapper.GetAvailableCategories(null, true).Find(cat => cat.ID == categoryId);
            return GetAssignedLifecycleOfCategory(category);
        }

        public LCDefinitionInfoWrapper GetLifecycleDefinitionInfo(LifecycleDefinition lifecycleDefinition)
        {
            // The first definition seen for an Id decides the wrapper, so a later call with a
            // different object of the same Id gets the earlier wrapper.
            if (!m_lifecycleDefinitionInfoWrapperDict.ContainsKey(lifecycleDefinition.Id))
            {
                m_lifecycleDefinitionInfoWrapperDict.Add(lifecycleDefinition.Id, new LCDefinitionInfoWrapper(lifecycleDefinition));
            }
            return m_lifecycleDefinitionInfoWrapperDict[lifecycleDefinition.Id];
        }
    }
}
