/*
 * Shows the lifecycle definitions assigned to entity categories, filtered by a category picker
 * added to the tool strip at run time. On Load the control fetches the entity classes that support
 * lifecycles and caches each class's categories by Id. It then builds the picker from the classes
 * listed in SupportedEntityClasses and pre-selects SelectedEntityClass. Each picker change stores
 * the chosen category or class, rebinds the grid to the matching definitions from
 * LifecycleRepository and raises SelectedDefinitionChanged, which also fires whenever the focused
 * grid row moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;

using Connectivity.Common;

using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Request.Foundation.Currency;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Document;
using DevExpress.XtraGrid.Views.Grid;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;


namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class CategoryDefinitionControl : UserControl
    {
        public delegate void OnSelectedDefinitionChanged(SelectedDefinitionChangedEventArgs args);

        /// <summary>
        /// Raised with the focused grid row's definition, which is null when no LifecycleDefinition
        /// row is focused.
        /// </summary>
        public event OnSelectedDefinitionChanged SelectedDefinitionChanged;

        private readonly LifecycleRepository m_repository = new LifecycleRepository();

        private CategoryComboBox m_categoryComboBox;
        /// <summary>
        /// Keyed by EntityClass.Id and filled once, in InitEntityClassesAndCategories; every lookup
        /// through GetEntityClassCategories depends on it.
        /// </summary>
        private Dictionary<string, List<EntityCategory>> m_entityToCategoriesDict = new Dictionary<string, List<EntityCategory>>();
        /// <summary>
        /// Together with m_selectedCategoryClass this holds the picker's choice: a non-null class
        /// means all of that class's categories, otherwise this single category is used.
        /// </summary>
        private EntityCategory m_selectedCategory = null;
        private EntityClass m_selectedCategoryClass = null;

        /// <summary>
        /// SupportedEntityClasses starts empty, so callers must fill it before Load or the picker
        /// shows only the "all definitions" item.
        /// </summary>
        public CategoryDefinitionControl()
        {
            InitializeComponent();

            SupportedEntityClasses = new List<EntityClass>();

            m_toolStrip.Renderer = new Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils.ThemedToolStripRendererWithoutBorder();
        }

        /// <summary>
        /// The picker is created here rather than in the designer and hosted in the tool strip
        /// through a ToolStripControlHost.
        /// </summary>
        private void PopulateCategoryComboBox()
        {
            m_categoryComboBox = new ThemedCategoryComboBox();
            m_categoryComboBox.SelectedIndexChanged += new EventHandler(m_categoryComboBox_SelectedIndexChanged);
            ToolStripControlHost host = new ToolStripControlHost(m_categoryComboBox);
            m_toolStrip.Items.Add(host);
            int selectedIndex = m_categoryComboBox.AddStringCategoryItem(Resource.Category_AllLifecycleDefs);
            // Index 0 holds the "all definitions" item, so the first class starts at 1. Each class
            // takes one entry plus one per category: a class with 2 categories sits at 1 and the
            // next class at 4.
            int tmpIndex = 1;

            foreach (var entityClass in AllEntityClasses.OrderBy(c => c.DisplayName))
            {
                if (SupportedEntityClasses.Contains(entityClass))
                {
                    var entityClassCategories = GetEntityClassCategories(entityClass).OrderBy(c => c.Name);
                    m_categoryComboBox.AddClassWithChildCategories(entityClass, entityClassCategories);
                    // Only a class match moves the pre-selection, so SelectedEntityClass picks a
                    // class entry and never one of its categories; with no match the "all" item at
                    // index 0 stays selected.
                    if (SelectedEntityClass != null && SelectedEntityClass == entityClass)
                    {
                        selectedIndex = tmpIndex;
                    }
                    tmpIndex += entityClassCategories.Count() + 1;
                }
            }

            // Through the SelectedIndexChanged handler wired above, this assignment is what first
            // fills the grid.
            m_categoryComboBox.SelectedIndex = selectedIndex;
        }

        private List<EntityClass> AllEntityClasses { get; set; }

        public EntityClass SelectedEntityClass { get; set; }

        public List<EntityClass> SupportedEntityClasses { get; set; }

        /// <summary>
        /// The class must be one loaded by InitEntityClassesAndCategories; the dictionary indexer
        /// throws KeyNotFoundException for any other Id.
        /// </summary>
        private IEnumerable<EntityCategory> GetEntityClassCategories(EntityClass entityClass)
        {
            return m_entityToCategoriesDict[entityClass.Id];
        }    

        private void InitEntityClassesAndCategories()
        {
            List<EntityClass> entityClasses = FoundationRequestWrapper.GetEntityClassesThatSupportCategories();
            // Only classes that support both categories and lifecycles are kept, so only they can
            // appear in the picker.
            AllEntityClasses = entityClasses.FindAll(c => c.SupportsLifecycle);

            foreach (EntityClass entityClass in AllEntityClasses)
            {
                List<EntityCategory> entityCategories = FoundationRequestWrapper.GetAvailableCategories(entityClass.Id);
                // Dictionary.Add throws on a repeated Id, so this loading runs once, from Load.
                m_entityToCategoriesDict.Add(entityClass.Id, entityCategories);
            }
        }

        private void CategoryDefinitionControl_Load(object sender, EventArgs e)
        {
            // Skipping in the designer keeps the server requests below from running at design
            // time.
            if (DesignMode)
                return;

            m_definitionGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(m_definitionGridView_FocusedRowChanged);

            InitEntityClassesAndCategories();
            PopulateCategoryComboBox();
        }

        private void FireSelectedDefinitionChangedEvent()
        {
            LifecycleDefinition definition = m_definitionGridView.GetRow(m_definitionGridView.FocusedRowHandle) as LifecycleDefinition;
            if (SelectedDefinitionChanged != null)
            {
                SelectedDefinitionChanged(new SelectedDefinitionChangedEventArgs(definition));
            }
        }

        void m_definitionGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            FireSelectedDefinitionChangedEvent();
        } 

        public List<LifecycleDefinition> GetAssignedLifecycleDefsOfCategory(EntityCategory category)
        {
            return m_repository.GetAssignedLifecycleOfCategory(category);
        }

        /// <summary>
        /// Definitions assigned to several categories of the class appear once, as Distinct
        /// compares them with LifecycleDefinition's equality.
        /// </summary>
        public List<LifecycleDefinition> GetLifecycleDefsOfAllCategoriesInEntityClass(EntityClass entityClass)
        {
            return GetEntityClassCategories(entityClass).SelectMany(c => GetAssignedLifecycleDefsOfCategory(c)).Distinct().ToList();
        }

        private List<LifecycleDefinition> GetDefsForCurrentCategorySelection()
        {
            if (m_selectedCategoryClass == null)
            {
                return GetAssignedLifecycleDefsOfCategory(m_selectedCategory);
            }
            else
            {
                return GetLifecycleDefsOfAllCategoriesInEntityClass(m_selectedCategoryClass);
            }
        }

        private void InitializeGrid()
        {          
            // Field names bind the columns to the DisplayName and Description properties of the
            // LifecycleDefinition rows.
            m_nameColumn.FieldName = "DisplayName";

            m_nameColumn.OptionsFilter.AllowFilter = false;
            m_nameColumn.Caption = Resource.definitionInfoControlColumnCaptionName;            
            
            m_descriptionColumn.FieldName = "Description";

            m_descriptionColumn.OptionsFilter.AllowFilter = false;
            m_descriptionColumn.Caption = Resource.definitionInfoControlColumnCaptionDescription;

            // A new list is bound on every call, so the grid always reflects the repository's
            // current assignments.
            m_definitionGridControl.DataSource = GetDefsForCurrentCategorySelection();

            // Raised explicitly because rebinding may leave the focused row handle unchanged, in
            // which case FocusedRowChanged would not report the new row.
            FireSelectedDefinitionChangedEvent();
        }

        private void RefreshGrid()
        {
            InitializeGrid();
            m_definitionGridView.BeginUpdate();
            m_definitionGridControl.RefreshDataSource();
            m_definitionGridView.EndUpdate(); 
        }

        /// <summary>
        /// Reads both selection properties before refreshing, since
        /// GetDefsForCurrentCategorySelection decides between category and class from them.
        /// </summary>
        void m_categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedCategory = m_categoryComboBox.SelectedCategory;
            m_selectedCategoryClass = m_categoryComboBox.SelectedCategoryClass;
            RefreshGrid();
        }
    }
}
