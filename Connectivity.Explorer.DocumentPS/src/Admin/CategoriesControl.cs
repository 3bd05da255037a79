using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class CategoriesControl : UserControl, Connectivity.Explorer.Admin.IAdminInitializer
    {
        #region UserControl and IAdminInitializer
        /// <summary>
        /// Constructor
        /// </summary>
        public CategoriesControl()
        {
            InitializeComponent();
            // Set after InitializeComponent so this image replaces whatever ApplyResources
            // assigned to pictureBox1.
            pictureBox1.Image = DocumentPS.DocumentPSImages.GetImage(DocumentPS.DocumentPSImages.ImageIds32.Categories);
        }

        /// <summary>
        /// Init
        /// </summary>
        public bool Initialize(Connectivity.Explorer.Admin.AdminToolRightsTypeEnum rightsType)
        {
            return true;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Category Button Click
        /// </summary>
        private void m_categoryButton_Click(object sender, EventArgs e)
        {
            // Make sure all caches get cleared before calling out to load the configuration.
            DocumentPSRequestWrappers.ClearBehaviorCaches();

            // Create a new dialog to configure categories.
            ConfigureCategoriesForm form = new ConfigureCategoriesForm();
            form.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so it is
            // disposed here once the modal loop returns.
            form.Dispose();
        }

        /// <summary>
        /// Rules Button Click
        /// </summary>
        private void m_ruleButton_Click(object sender, EventArgs e)
        {
            // Make sure all caches get cleared before calling out to load the configuration.
            DocumentPSRequestWrappers.ClearBehaviorCaches();

            // Create a new dialog to confgiure rule bindings.
            CategoryRulesDialog dialog = new CategoryRulesDialog();
            dialog.ShowDialog();
            // Disposed for the same reason as the category dialog.
            dialog.Dispose();
        }
        #endregion
    }
}
