/*
 * Gives an admin view model access to lifecycle definitions and to how they are assigned to entity
 * categories. The constructor loads the entity classes that support both categories and
 * lifecycles, and caches each class's available categories in a dictionary. Later category lookups
 * read that cache and never refresh it. Definition lists, assignments and category associations
 * are fetched on each call through the request wrappers or the repository.
 * UpdateLifecycleDefinitionsOnCategory compares the requested assignment with the stored one and
 * submits only when they differ. Two comparers order definitions by display name and treat
 * definitions as equal when their ids match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Common.Util;
using Connectivity.Request.Foundation.Currency;

using Connectivity.Explorer.DocumentPS.Objects;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class AdminLifecycleDefinition
    {
        private List<EntityClass> m_entityClasses;
        public LifecycleDefinition NoneDefinition
        {
            get
            {
                return LifecycleDefinition.NoneDefinition;
            }
        }

        public List<LifecycleDefinition> AllLifecycleDefinitions
        {
            get
            {
                // Fetched and sorted by display name on every get, so each read issues the request
                // again and returns a new list.
                var definitions = DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();
                definitions.Sort(new LCDefNameComparer());
                return definitions;
            }
        }

        private readonly LifecycleRepository m_repository = new LifecycleRepository();
        private Dictionary<string, List<EntityCategory>> m_entityToCategoriesDict = new Dictionary<string, List<EntityCategory>>();

        public AdminLifecycleDefinition()
        {
            InitEntityClassesAndCategories();
        }

        private void InitEntityClassesAndCategories()
        {
            var entityClasses = FoundationRequestWrapper.GetEntityClassesThatSupportCategories();
            // Keeps only the classes whose SupportsLifecycle is true. The categories dictionary
            // below is keyed by these classes' ids and no others.
            m_entityClasses = entityClasses.FindAll(c => c.SupportsLifecycle);

            foreach (var ec in m_entityClasses)
            {
                List<EntityCategory> ecs = FoundationRequestWrapper.GetAvailableCategories(ec.Id);
                // Dictionary.Add throws ArgumentException if two classes share an Id.
                m_entityToCategoriesDict.Add(ec.Id, ecs);
            }
        }

        public IEnumerable<EntityClass> GetEntityClassesSupportingLifecycles()
        {
            return m_entityClasses;
        }

        public IEnumerable<EntityCategory> GetEntityClassCategories(EntityClass entityClass)
        {
            // Throws KeyNotFoundException for a class that was filtered out or was not returned at
            // construction.
            return m_entityToCategoriesDict[entityClass.Id];
        }


        public void DeleteLifecycleDefinition(LifecycleDefinition lcDef)
        {
            DocumentPSRequestWrappers.DeleteFileLifecycleDefinition(lcDef);
        }

        public void UpdateLifecycleDefinitionsOnCategory(EntityCategory category,
            List<LifecycleDefinition> assignedDefinitions, LifecycleDefinition defaultDefinition)
        {
            // The previous assignment comes from the repository, while the previous default comes
            // from the request wrapper.
            var dataStorePreviouslyAssignedDefinitions = m_repository.GetAssignedLifecycleOfCategory(category);
            var dataStorePreviouslyDefaultDefinition = DocumentPSRequestWrappers.GetDefaultLifecycleDefinitionOfCategory(category);

            // The default definitions are compared with the != operator, and the lists are
            // compared by id. When neither differs, no request is sent.
            if (dataStorePreviouslyDefaultDefinition != defaultDefinition ||
                !IsTwoDefinitionListEquals(dataStorePreviouslyAssignedDefinitions, assignedDefinitions))
            {
                SubmitAssignedDefinitionToServer(category, assignedDefinitions, defaultDefinition);
            }
        }

        private bool IsTwoDefinitionListEquals(List<LifecycleDefinition> defListFirst, List<LifecycleDefinition> defListSecond)
        {
            // The comparer passed here makes two definitions equal when their Id values match.
            return Connectivity.Request.Common.Util.List.Equals(defListFirst, defListSecond, true, new LifecycleDefinitionComparer());
        }

        private void SubmitAssignedDefinitionToServer(EntityCategory category, 
            List<LifecycleDefinition> assignedDefinitions, LifecycleDefinition defaultDefinition)
        {
            // With a null list nothing is sent, even when only the default definition differs.
            if (assignedDefinitions == null)
                return;

            DocumentPSRequestWrappers.AssignLifecycleDefinitionsToCategory(assignedDefinitions, defaultDefinition, category);
        }

        public List<LifecycleDefinition> GetLifecycleDefsOfAllCategoriesInEntityClass(EntityClass entityClass)
        {
            // Collects the assigned definitions of every cached category in the class. Distinct
            // here uses the type's default equality, not LifecycleDefinitionComparer.
            return GetEntityClassCategories(entityClass)
                .SelectMany(c => GetAssignedLifecycleDefsOfCategory(c)).Distinct().ToList();
        }

        public List<LifecycleDefinition> GetAssignedLifecycleDefsOfCategory(EntityCategory category)
        {
            return m_repository.GetAssignedLifecycleOfCategory(category);
        }

        public List<EntityCategory> GetAssignedAsDefaultCategories(LifecycleDefinition definition)
        {
            // Both this method and GetAssignedCategories issue the same associations request, and
            // each keeps a different list from the result.
            return DocumentPSRequestWrappers.GetCategoriesAssociatedWithLifecycle(definition).DefaultAssociatedCategories;
        }

        public List<EntityCategory> GetAssignedCategories(LifecycleDefinition definition)
        {
            return DocumentPSRequestWrappers.GetCategoriesAssociatedWithLifecycle(definition).AllAssociatedCategories;
        }

        public LCDefinitionInfoWrapper GetLifecycleDefinitionInfo(LifecycleDefinition lifecycleDefinition)
        {
            return m_repository.GetLifecycleDefinitionInfo(lifecycleDefinition);
        }
    }

    internal class LCDefNameComparer : IComparer<LifecycleDefinition>
    {
        public int Compare(LifecycleDefinition lcDef1, LifecycleDefinition lcDef2)
        {
            // Culture-sensitive comparison of display names, used by List.Sort in
            // AllLifecycleDefinitions.
            return lcDef1.DisplayName.CompareTo(lcDef2.DisplayName);
        }
    }

    class LifecycleDefinitionComparer : IEqualityComparer<LifecycleDefinition>
    {
        public bool Equals(LifecycleDefinition x, LifecycleDefinition y)
        {
            // Equals and GetHashCode both depend only on Id, which keeps them consistent as
            // IEqualityComparer requires.
            return x.Id == y.Id;
        }

        public int GetHashCode(LifecycleDefinition obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
