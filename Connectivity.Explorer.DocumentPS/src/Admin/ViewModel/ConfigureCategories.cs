/*
 * Holds the view model for administering the categories of one entity class.
 * InitializeCategoriesData loads the categories of that class from the server and wraps each one
 * in an EntityCategoryWrapper. The Update*Selected* methods record the focused category and
 * rebuild the lifecycle, revision or property list shown for it. The add, copy, update, delete and
 * set-default methods each execute a request first, then mirror the result in the local list and
 * re-sort it unless OuterSort is set. InitializeCategoriesData must run before any method that
 * reads or changes the category list, because that list stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.Categories;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document.Objects;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    /// <summary>
    /// Wraps a category so that it can be displayed and sorted.
    /// </summary>
    public class EntityCategoryWrapper : IComparable<EntityCategoryWrapper>, IComparable
    {
        public EntityCategoryWrapper(EntityCategory source)
        {
            // The wrapper builds a new EntityCategory from source rather than holding source
            // itself, so the setters below act on that new instance.
            VDFEntityCategory = new EntityCategory(source);
        }

        public EntityCategory VDFEntityCategory
        {
            get;
            set;
        }

        public string ColorString
        {
            get
            {
                // The colour becomes its ARGB integer written in decimal. That value is signed, so
                // a fully opaque colour, whose alpha byte is 255, produces a negative string.
                return VDFEntityCategory.Color.ToArgb().ToString();
            }
        }

        public bool IsDefault
        {
            get { return VDFEntityCategory.IsDefault; }
            set { VDFEntityCategory.IsDefault = value; }
        }

        public string Name
        {
            get { return VDFEntityCategory.Name; }
            set { VDFEntityCategory.Name = value; }
        }


        public string Description
        {
            get { return VDFEntityCategory.Description; }
            set { VDFEntityCategory.Description = value; }
        }

        public override int GetHashCode()
        {
            // Hashing on ID gives two wrappers of the same category the same hash code.
            return VDFEntityCategory.ID.GetHashCode();
        }

        #region IComparable<EntityCategory> Members

        public int CompareTo(EntityCategoryWrapper other)
        {
            // List.Sort in SortCategoryListByCategoryName relies on this method, so the ordering
            // is whatever EntityCategory.CompareTo defines. A null other throws here.
            return VDFEntityCategory.CompareTo(other.VDFEntityCategory);
        }

        #endregion

        public override string ToString()
        {
            return VDFEntityCategory.ToString();
        }

        #region IComparable Members

        /// <summary>
        /// The non-generic overload unwraps a wrapper before passing it to the category's
        /// CompareTo.
        /// </summary>
        public int CompareTo(object obj)
        {
            EntityCategoryWrapper other = obj as EntityCategoryWrapper;
            // When obj is not a wrapper, for example a bare EntityCategory, it is handed to the
            // category's CompareTo unchanged.
            return VDFEntityCategory.CompareTo(other != null ? (object)other.VDFEntityCategory : obj);
        }

        #endregion
    }

    /// <summary>
    /// category configuration Model
    /// </summary>
    public class ConfigureCategories
    {
        #region Fields

        /// <summary>
        /// Set by InitializeCategoriesData and passed to AddCategory requests as the class of each
        /// new category.
        /// </summary>
        private EntityClass m_selectedEntityClass;
        private List<EntityCategoryWrapper> m_categoryList;
        /// <summary>
        /// Shared by every Update*Selected* method. The most recent call decides which category
        /// CopyCategory copies from and which one UpdateCategory refreshes.
        /// </summary>
        private EntityCategory m_currentSelectedCategory;


        private List<Behavior> m_lifecycleList;
        private List<Behavior> m_revisionList;
        private List<PropertyDefinitionWrapper> m_propertyList;

        /// <summary>
        /// When true, SortCategoryListByCategoryName does nothing, so the caller controls the
        /// order. Newly added or copied categories then stay at index 0.
        /// </summary>
        private bool m_outerSort;

        #endregion

        #region Properties

        /// <summary>
        /// Current EntityClass
        /// </summary>
        public EntityClass SelectedEntityClass
        {
            get { return m_selectedEntityClass; }
        }
		
		public EntityCategory SelectedCategory
        {
            get { return m_currentSelectedCategory; }
        }

        public List<EntityCategoryWrapper> CategoryList
        {
            get { return m_categoryList; }
        }

        public List<Behavior> SupportedRevisions
        {
            get { return m_revisionList; }
        }

        public List<PropertyDefinitionWrapper> SupportedProperties
        {
            get { return m_propertyList; }
        }

        public List<Behavior> SupportedLifecycles
        {
            get { return m_lifecycleList; }
        }

        public bool OuterSort
        {
            get { return m_outerSort; }
            set { m_outerSort = value; }
        }
        #endregion

        #region Public

        // Initialize the categories data for the selected entity class
        public void InitializeCategoriesData(EntityClass eClass)
        {
            m_selectedEntityClass = eClass;

            m_categoryList = new List<EntityCategoryWrapper>();

            // The request returns associations for all entity classes. Only the entry for eClass
            // is kept, and the list stays empty if the result has no such key.
            GetAvailableEntityAndCategoryAssociations request = new GetAvailableEntityAndCategoryAssociations(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request); //CVDFWS Call 

            if (request.Result.ContainsKey(eClass))
            {
                foreach (EntityCategory c in request.Result[eClass])
                {
                    m_categoryList.Add(new EntityCategoryWrapper(c));
                }
            }

            SortCategoryListByCategoryName();
        }

        // Update current category supported lifecycles
        public void UpdateSelectedCategoryLifecycles(EntityCategory focusCat)
        {
            // This assignment runs even when focusCat is null, so a null focus also clears the
            // selection used by CopyCategory and UpdateCategory.
            m_currentSelectedCategory = focusCat;

            // A new list is created on every call, so a null or unassigned category leaves an
            // empty list instead of the previous category's lifecycles.
            m_lifecycleList = new List<Behavior>();
            if (m_currentSelectedCategory != null)
            {
                List<LifecycleDefinition> lifecycles = DocumentPSRequestWrappers.GetAssignedLifecycleDefinitionsOfCategory(m_currentSelectedCategory);
                if (lifecycles != null && lifecycles.Count > 0)
                {
                    // The default is fetched once and matched with Equals. For example, lifecycles
                    // A and B with default B give the Behaviors A (IsDefault false) and B
                    // (IsDefault true).
                    LifecycleDefinition defaultLifecycle = DocumentPSRequestWrappers.GetDefaultLifecycleDefinitionOfCategory(m_currentSelectedCategory);

                    foreach (LifecycleDefinition lifecycle in lifecycles)
                    {
                        Behavior supportedLifecycle = new Behavior();
                        supportedLifecycle.DisplayName = lifecycle.DisplayName;
                        supportedLifecycle.Description = lifecycle.Description;

                        if (lifecycle.Equals(defaultLifecycle))
                            supportedLifecycle.IsDefault = true;
                        else
                            supportedLifecycle.IsDefault = false;

                        m_lifecycleList.Add(supportedLifecycle);
                    }
                }
            }
        }

        // Update current category supported revisions
        public void UpdateSelectedCategoryRevisions(EntityCategory focusCat)
        {
            m_currentSelectedCategory = focusCat;

            m_revisionList = new List<Behavior>();
            if (m_currentSelectedCategory != null)
            {
                List<RevisionScheme> revisions = Explorer.Foundation.FoundationRequestWrapper.GetAssignedRevisionsOfCategory(m_currentSelectedCategory);
                if (revisions != null && revisions.Count > 0)
                {
                    // The same pattern as the lifecycles. Each assigned revision scheme becomes a
                    // Behavior, and the one equal to the default is flagged.
                    RevisionScheme defaultRevision = Explorer.Foundation.FoundationRequestWrapper.GetDefaultRevisionOfCategory(m_currentSelectedCategory);

                    foreach (RevisionScheme revision in revisions)
                    {
                        Behavior supportedLifecycle = new Behavior();
                        supportedLifecycle.DisplayName = revision.Name;
                        supportedLifecycle.Description = revision.Description;

                        if (revision.Equals(defaultRevision))
                            supportedLifecycle.IsDefault = true;
                        else
                            supportedLifecycle.IsDefault = false;

                        m_revisionList.Add(supportedLifecycle);
                    }
                }
            }
        }

        // Update current category supported properties
        public void UpdateSelectedCategoryProperties(EntityCategory focusCat)
        {
            m_currentSelectedCategory = focusCat;

            m_propertyList = new List<PropertyDefinitionWrapper>();
            if (m_currentSelectedCategory != null)
            {
                // This request is limited to the focused category through CategoryFilter and
                // excludes internal definitions.
                GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection);
                request.FilterByActive = false;
                request.OmitInternalPropdefs = true;
                request.CategoryFilter = m_currentSelectedCategory;
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                if (request.Result != null)
                {
                    foreach (PropertyDefinition def in request.Result.Values)
                    {
                        m_propertyList.Add(new PropertyDefinitionWrapper(def));
                    }
                    // The list is sorted by display name with string.CompareTo, which compares by
                    // the current culture.
                    m_propertyList.Sort((x, y) => x.DisplayName.CompareTo(y.DisplayName));
                }
            }
        }

        // Sets the selected category to be default in the list of all categories.
        public void SetDefaultCategory(int index)
        {
            // An out-of-range index is silently ignored.
            if (index < 0 || index >= m_categoryList.Count)
                return;

            EntityCategory newCategory = m_categoryList[index].VDFEntityCategory;

            // No request is sent when the category is already the default or is disabled.
            if (newCategory.IsDefault)
                return;

            if (!newCategory.IsEnabled)
                return;

            // Find returns null when no category is default, and oldCategory is then null.
            EntityCategoryWrapper oldWrapper = m_categoryList.Find(c => c.IsDefault == true);
            EntityCategory oldCategory = oldWrapper != null ? oldWrapper.VDFEntityCategory : null;
            // The server receives both the new and the previous default. Local flags change only
            // after Execute returns, so if Execute throws, the list keeps its old default.
            SetDefaultCategory request = new SetDefaultCategory(ConnectionManager.Instance.Connection, newCategory, oldCategory);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            if (oldCategory != null)
                oldCategory.IsDefault = false;

            newCategory.IsDefault = true;
        }

        // Adds a new category with Create Category Wizard.
        public long AddCategory(EntityCategory cate)
        {
            AddCategory request = new AddCategory(ConnectionManager.Instance.Connection,
                                                    m_selectedEntityClass,
                                                    cate.Name,
                                                    cate.Color,
                                                    cate.Description,
                                                    cate.IsDefault,
                                                    cate.IsEnabled);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            EntityCategory added = request.Result;
            // Inserting at the front and then sorting leaves the new entry at index 0 when
            // OuterSort is true.
            m_categoryList.Insert(0, new EntityCategoryWrapper(added));

            SortCategoryListByCategoryName();
            // The returned ID comes from the server's result, not from the cate argument.
            return added.ID;
        }

        /// <summary>
        /// Delete a category from the list of all categories
        /// </summary>
        /// <param name="index"> the index of the category within the category list</param>
        /// <param name="restrictions">the list of restrictions in case the categoryis deleted</param>
        /// <returns></returns>
        public bool DeleteCategory(int index, out List<Restriction> restrictions)
        {
            restrictions = null;
            // An out-of-range index returns false with restrictions null.
            if (index < 0 || index > m_categoryList.Count - 1)
            {
                return false;
            }

            EntityCategory cate = m_categoryList[index].VDFEntityCategory;
            DeleteCategory request = new DeleteCategory(ConnectionManager.Instance.Connection, cate);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            // Restrictions take priority. When there are any, they are returned, the local list is
            // left untouched and the result is false.
            if (request.Result.Restrictions.Count > 0)
            {
                restrictions = request.Result.Restrictions;
                return false;
            }

            // A failed delete with no restrictions also returns false, with restrictions still
            // null.
            if(request.Result.Success)
            {
                m_categoryList.RemoveAt(index);
                return true;
            }

            return false;
        }

        // Update category
        public void UpdateCategory(int index, EntityCategory cate)
        {
            if (index < 0 || index > m_categoryList.Count - 1)
            {
                return;
            }

            UpdateCategory request = new UpdateCategory(ConnectionManager.Instance.Connection, cate);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            EntityCategory updated = request.Result;
            // The index refers to the position before the re-sort below, so the updated entry may
            // move afterwards.
            m_categoryList[index] = new EntityCategoryWrapper(updated);

            // A category must already be selected, because a null m_currentSelectedCategory throws
            // here.
            if (m_currentSelectedCategory.ID == updated.ID)
            {
                m_currentSelectedCategory = updated;
            }

            SortCategoryListByCategoryName();
        }

        public long CopyCategory(EntityCategory cate)
        {
            // The source of the copy is the currently selected category. cate supplies only the
            // target class, name, colour, description and enabled flag; its IsDefault is not sent.
            CopyCategory request = new CopyCategory(ConnectionManager.Instance.Connection, m_currentSelectedCategory,
                                        cate.AssociatedEntityClass, cate.Name, cate.Color, cate.Description, cate.IsEnabled);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            m_categoryList.Insert(0, new EntityCategoryWrapper(request.Result));

            SortCategoryListByCategoryName();
            return request.Result.ID;
        }

        public List<string> GetAllCategoryNameList()
        {
            List<string> cateNames = new List<string>();
            // Names come out in the list's current order, which is sorted unless OuterSort is set.
            m_categoryList.ForEach(c => cateNames.Add(c.Name));
            return cateNames;
        }

        #endregion

        #region Private

        private void SortCategoryListByCategoryName()
        {
            if (!m_outerSort)
            {
                // List.Sort with no comparer uses EntityCategoryWrapper's IComparable, which
                // defers to EntityCategory.CompareTo.
                m_categoryList.Sort();
            }
        }

        #endregion
    }

    /// <summary>
    /// Item/document property definition
    /// </summary>
    public class PropertyDefinitionWrapper
    {
        private PropertyDefinition m_property;
        /// <summary>
        /// Built once in the constructor and used only to supply DefaultValue's display text.
        /// </summary>
        private Explorer.Foundation.Admin.Utils.PropertyDefinitionViewModel m_viewModel;
        public PropertyDefinitionWrapper(PropertyDefinition property)
        {
            m_property = property;
            m_viewModel = new Explorer.Foundation.Admin.Utils.PropertyDefinitionViewModel(m_property);
        }

        public string Name
        {
            // Name returns the definition's DisplayName, just as DisplayName does.
            get { return m_property.DisplayName; }
        }

        public string DisplayName
        {
            get { return m_property.DisplayName; }
        }		
		
        public string DataType
        {
            // PropertyUtils turns the definition's DataType into the text shown in the data type
            // column.
            get { return Connectivity.Request.Foundation.Shared.PropertyUtils.GetPropertyDataTypeName(m_property.DataType); }
        }

        public string DefaultValue
        {
            get { return m_viewModel.DefaultValueDisplayString; }
        }
    }

    /// <summary>
    /// A plain row type shared by the lifecycle and revision lists. IsDefault marks the entry that
    /// matched the category's default.
    /// </summary>
    public sealed class Behavior
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
    }
}
