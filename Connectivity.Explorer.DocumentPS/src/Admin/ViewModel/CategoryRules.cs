/*
 * Holds the category assignment rules of one entity class in memory while a dialog edits them,
 * then writes them back to the server. InitializeRulesData must run first: it loads the rule set
 * configuration, the available categories and the current default category, and it clears the
 * dirty flag. Each edit method changes the in-memory rule list and sets IsDirty. The last list
 * entry is a rule needed only by the dialog. New rules are inserted before it, and UpdateRules
 * removes it before sending. UpdateRules also switches the default category when it has changed,
 * and restores the previous configuration if the server update throws.
 */
using System;
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Requests.Categories;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class CategoryRules
    {
        private CategoryRuleSetCfg m_categoryRuleSetCfg = new CategoryRuleSetCfg();
        private List<EntityCategory> m_availableCategoriesList = new List<EntityCategory>();
        /// <summary>
        /// Set by every edit method. Cleared by InitializeRulesData and after a successful
        /// UpdateRules.
        /// </summary>
        private bool m_isDataModelDirty;
        private EntityClass m_selectedEntityClass;
        /// <summary>
        /// The default category as last loaded or saved. UpdateRules compares against it to decide
        /// whether to send SetDefaultCategory.
        /// </summary>
        private EntityCategory m_originalDefaultCategory;

        //Model Exposing
        public List<CategoryRuleSet> CategoryRuleSets
        {
            get { return m_categoryRuleSetCfg.CateRuleSets; }
        }

        public bool ApplyToNewEntity
        {
            get { return m_categoryRuleSetCfg.ApplyToNewEntity; }
            set { m_categoryRuleSetCfg.ApplyToNewEntity = value; }
        }

        public List<EntityCategory> AvailableCategoriesList
        {
            get { return m_availableCategoriesList; }
        }

        public bool IsDirty
        {
            get { return m_isDataModelDirty; }
            set { m_isDataModelDirty = value; }
        }

        public EntityCategory OriginalDefaultCategory
        {
            get { return m_originalDefaultCategory; }
        }

        public void InitializeRulesData(EntityClass eclass)
        {
            m_isDataModelDirty = false;
            m_selectedEntityClass = eclass;
            m_categoryRuleSetCfg = FoundationRequestWrapper.GetCategoryRuleSetCfg(eclass.Id);
            m_availableCategoriesList = FoundationRequestWrapper.GetAvailableCategories(eclass.Id, true);
            // Find returns null when no category is flagged as default, and a null here keeps
            // UpdateRules from changing the default.
            m_originalDefaultCategory = m_availableCategoriesList.Find(c => c.IsDefault);
        }

        public void DeleteRule(int index)
        {
            // RemoveAt throws ArgumentOutOfRangeException for an index outside the list.
            m_categoryRuleSetCfg.CateRuleSets.RemoveAt(index);
            m_isDataModelDirty = true;
        }

        public void InsertNewRule(CategoryRuleSet cateRuleSet)
        {
            // Inserts just before the last entry, so the dialog-only rule stays at the end. With 3
            // rules, the new one lands at index 2 and the list grows to 4. On an empty list Count
            // - 1 is -1, and Insert throws.
            m_categoryRuleSetCfg.CateRuleSets.Insert(m_categoryRuleSetCfg.CateRuleSets.Count - 1, cateRuleSet);
            m_isDataModelDirty = true;
        }

        public void InsertCopiedRule(CategoryRuleSet cateRuleSet, int index)
        {
            // Places the copy directly after its source rule.
            m_categoryRuleSetCfg.CateRuleSets.Insert(index + 1, cateRuleSet);
            m_isDataModelDirty = true;
        }

        public void MoveUpRule(int index)
        {
            // Callers must pass an index of at least 1, because index 0 would reinsert at -1 and
            // throw.
            var temp = GetCategoryRuleSetByIndex(index);
            m_categoryRuleSetCfg.CateRuleSets.RemoveAt(index);
            m_categoryRuleSetCfg.CateRuleSets.Insert(index - 1, temp);
            m_isDataModelDirty = true;
        }

        public void MoveDownRule(int index)
        {
            // After removal the list is one shorter. With 4 rules, index 2 is removed and
            // reinserted at 3, the last slot. Index 3 would reinsert at 4, past the end, and
            // throw.
            var temp = GetCategoryRuleSetByIndex(index);
            m_categoryRuleSetCfg.CateRuleSets.RemoveAt(index);
            m_categoryRuleSetCfg.CateRuleSets.Insert(index + 1, temp);
            m_isDataModelDirty = true;
        }

        public void UpdateRules(EntityCategory updatedDefaultCategory)
        {
            // Sends SetDefaultCategory only when both the old and the new default exist and their
            // IDs differ. This request runs separately from the rule update below and is not
            // undone if that update fails.
            if (m_originalDefaultCategory != null && updatedDefaultCategory != null
                                                  && updatedDefaultCategory.ID != m_originalDefaultCategory.ID)
            {
                var request = new SetDefaultCategory(
                                                    ConnectionManager.Instance.Connection,
                                                    updatedDefaultCategory,
                                                    m_originalDefaultCategory);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            }

            // Copies the list but not the rules: the backup holds the same CategoryRuleSet
            // objects, so removing the last entry below leaves the backup whole.
            var oldCategoryRuleSetCfg = new CategoryRuleSetCfg();
            oldCategoryRuleSetCfg.ApplyToNewEntity = m_categoryRuleSetCfg.ApplyToNewEntity;
            oldCategoryRuleSetCfg.CateRuleSets = new List<CategoryRuleSet>();
            for (int i = 0; i < m_categoryRuleSetCfg.CateRuleSets.Count; i++)
            {
                oldCategoryRuleSetCfg.CateRuleSets.Add(m_categoryRuleSetCfg.CateRuleSets[i]);
            }

            // Drops the trailing dialog-only rule from the live list before sending.
            if (m_categoryRuleSetCfg.CateRuleSets.Count >= 1)
            {
                m_categoryRuleSetCfg.CateRuleSets.RemoveAt(m_categoryRuleSetCfg.CateRuleSets.Count - 1);
                // get rid of the fake rule which is necessary in this dialog only
            }

            try
            {
                // On success, the configuration returned by the server replaces the local one.
                m_categoryRuleSetCfg = FoundationRequestWrapper.UpdateCategoryRuleSetCfg(
                    m_selectedEntityClass.Id, m_categoryRuleSetCfg);
            }
            catch (Exception)
            {
                // Restore the oldCategoryRuleSetCfg if server side failed to complete the changes
                m_categoryRuleSetCfg = oldCategoryRuleSetCfg;
                // Rethrows after restoring, so the lines below do not run: IsDirty and the
                // original default stay as they were.
                throw;
            }

            m_isDataModelDirty = false;
            // Recorded only after success, so later calls compare against the saved default.
            m_originalDefaultCategory = updatedDefaultCategory;
        }

        public EntityCategory GetEntityCategoryById(long cateId)
        {
            return m_availableCategoriesList.Find(cate => cate.ID == cateId);
        }

        public CategoryRuleSet GetCategoryRuleSetByIndex(int index)
        {
            return m_categoryRuleSetCfg.CateRuleSets[index];
        }

        public CategoryRuleSet CreateNewCategoryRuleSet(CommandName type, CategoryRuleSet refCateRuleSet = null)
        {
            string newRuleName = Resource.AssignmentRule_DefaultNewRuleName;
            // For Copy, refCateRuleSet must be non-null, because its RuleName is used to build the
            // new name.
            if (type == CommandName.Copy) newRuleName = string.Format(Resource.AssignmentRule_DefaultCopyRuleName, refCateRuleSet.RuleName);

            // All current rule names, including the dialog-only rule's name, are passed to the
            // helper that picks the initial name.
            newRuleName = CategoryUtils.GetInitialName(newRuleName, GetAllRuleNames());
            // Truncates to 255 characters: a 300-character name keeps only its first 255.
            if (newRuleName.Length > 255)
            {
                newRuleName = newRuleName.Substring(0, 255);
            }
            // Without a reference rule, the new rule is based on the last entry, which is the
            // dialog-only rule.
            if (refCateRuleSet == null) refCateRuleSet = m_categoryRuleSetCfg.CateRuleSets[m_categoryRuleSetCfg.CateRuleSets.Count - 1];

            // Reuses the reference rule's conditions object and description under the new name.
            // The category fields are copied from the reference rule too.
            var rs = new RuleSet(refCateRuleSet.RuleSet.Conditions, newRuleName, refCateRuleSet.RuleSet.Description);
            return new CategoryRuleSet(refCateRuleSet.CategoryId, rs, refCateRuleSet.CategoryName, refCateRuleSet.CategoryColor, refCateRuleSet.CategoryEnabled);
        }

        public List<string> GetAllRuleNames()
        {
            var ruleNames = new List<string>();
            m_categoryRuleSetCfg.CateRuleSets.ForEach(rs => ruleNames.Add(rs.RuleName));
            return ruleNames;
        }
    }
}
