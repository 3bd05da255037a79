/*
 * Dialog for creating or editing a change order link property definition, built on the general
 * ConfigurePropertyDialog. The constructor hands the model to the base dialog and then removes its
 * mapping tab. The base dialog gets its local view model from createLocalViewModel, which returns
 * the nested view model. That view model's Caption override chooses the title from the model's
 * edit mode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Common.Utils;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Admin;
using Connectivity.Explorer.Foundation.Admin.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Application.VaultBase;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public class ChangeOrderConfigurePropertyDialog : ConfigurePropertyDialog
    {
        private System.ComponentModel.IContainer components;

        public ChangeOrderConfigurePropertyDialog( ChangeOrderPropertyDefinitionViewModel model )
            : base( model )
        {
            // The base constructor runs before this body, so this call acts on the dialog after
            // the base class has set it up from the model.
            RemoveMappingTab();
        }
        
        protected override ConfigurePropertyDialog.ViewModel createLocalViewModel()
        {
            // Wraps the base's m_viewModel in the nested class so that the dialog reads its
            // caption from the Caption override below.
            return new ChangeOrderConfigurePropertyDlgViewModel( m_viewModel );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose call, not on finalization,
            // as in the standard dispose pattern.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderConfigurePropertyDialog));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ChangeOrderConfigurePropertyDialog";
            this.ResumeLayout(false);

        }

		#endregion

        /// <summary>
        /// Keeps all of the base view model's behavior and only changes the caption text.
        /// </summary>
        protected class ChangeOrderConfigurePropertyDlgViewModel : ConfigurePropertyDialog.ViewModel
        {
            public ChangeOrderConfigurePropertyDlgViewModel(PropertyDefinitionViewModel propViewModel) : base(propViewModel)
            {
            }

           public override string Caption
            {
                get {

                    // Only Mode.New gets the "new" caption; every other edit mode falls through to
                    // the "edit" caption.
                    if (m_propViewModel.EditMode == PropertyDefinitionViewModel.Mode.New)
                    {
                        return Resource.newChangeOrderLinkCaption;
                    }

                    return Resource.editChangeOrderLinkCaption;
                }
            }
        }
    }
}
