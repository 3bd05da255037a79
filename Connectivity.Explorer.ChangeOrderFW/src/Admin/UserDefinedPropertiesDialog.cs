/*
 * Admin dialog that lists association property definitions in a grid driven by a GridDriver. On
 * Load it creates the driver with a provider that trims the columns, resets the property
 * definition cache, fetches every association property definition and fills the grid. From then on
 * the grid changes only through request currency change events: additions, updates and removals
 * are turned into driver calls, each followed by one Apply. New, Edit and Delete open
 * ChangeOrderConfigurePropertyDialog or send a delete request, but none of them edits the grid
 * rows directly. Edit and Delete are enabled only while at least one row is selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Common.Utils;
using Connectivity.Common.Windows;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Common;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Admin;
using Connectivity.Explorer.Foundation.Admin.Utils;
using Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.AssociationProperties;
using Connectivity.Application.VaultBase;


namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class UserDefinedPropertiesDialog : XtraExplorerDialog
	{
		private System.ComponentModel.Container components;
		private SimpleButton m_closeButton;
		private Label label1;
		private DevExpress.XtraGrid.GridControl m_propertiesGridControl;
		private GridView m_propertiesGridView;
		private SimpleButton m_deleteButton;
		private SimpleButton m_newButton;
		private SimpleButton m_helpButton;
		private SimpleButton m_editButton;
		/// <summary>
		/// Created in the Load handler, not in the constructor, so it is null until Load has run.
		/// The button-state update and the selection property both dereference it.
		/// </summary>
		private GridDriver m_driver;
        private SimpleButton m_usageCountsButton;
        /// <summary>
        /// Shared by the grid driver context and the usage-count button, so counts it loads appear
        /// in the same grid.
        /// </summary>
        private AssociationPropertyDefinitionPropertyProvider m_provider =
            new AssociationPropertyDefinitionPropertyProvider();
        /// <summary>
        /// Passed to the GridDriver constructor as its context name.
        /// </summary>
        private readonly string m_contextName = "ChangeOrderItemLinkPropDef Admin";
        
        public UserDefinedPropertiesDialog()
		{
			InitializeComponent();

            // Called after InitializeComponent so that the theme reaches every control already
            // added to the form.
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm( this );
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefinedPropertiesDialog));
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.m_propertiesGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_propertiesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_deleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_newButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_editButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_usageCountsButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_closeButton, ((bool)(resources.GetObject("m_closeButton.ShowHelp"))));
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // m_propertiesGridControl
            // 
            resources.ApplyResources(this.m_propertiesGridControl, "m_propertiesGridControl");
            this.m_propertiesGridControl.MainView = this.m_propertiesGridView;
            this.m_propertiesGridControl.Name = "m_propertiesGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_propertiesGridControl, ((bool)(resources.GetObject("m_propertiesGridControl.ShowHelp"))));
            this.m_propertiesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_propertiesGridView});
            // 
            // m_propertiesGridView
            // 
            this.m_propertiesGridView.GridControl = this.m_propertiesGridControl;
            resources.ApplyResources(this.m_propertiesGridView, "m_propertiesGridView");
            this.m_propertiesGridView.Name = "m_propertiesGridView";
            this.m_propertiesGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_propertiesGridView.OptionsFilter.AllowFilterEditor = false;
            this.m_propertiesGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_propertiesGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_propertiesGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_propertiesGridView.OptionsNavigation.UseTabKey = false;
            this.m_propertiesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_propertiesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_propertiesGridView.OptionsView.ShowGroupPanel = false;
            this.m_propertiesGridView.DoubleClick += new System.EventHandler(this.m_propertiesGridView_DoubleClick);
            // 
            // m_deleteButton
            // 
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_deleteButton, ((bool)(resources.GetObject("m_deleteButton.ShowHelp"))));
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // m_newButton
            // 
            resources.ApplyResources(this.m_newButton, "m_newButton");
            this.m_newButton.Name = "m_newButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_newButton, ((bool)(resources.GetObject("m_newButton.ShowHelp"))));
            this.m_newButton.Click += new System.EventHandler(this.m_newButton_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_editButton
            // 
            resources.ApplyResources(this.m_editButton, "m_editButton");
            this.m_editButton.Name = "m_editButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_editButton, ((bool)(resources.GetObject("m_editButton.ShowHelp"))));
            this.m_editButton.Click += new System.EventHandler(this.m_editButton_Click);
            // 
            // m_usageCountsButton
            // 
            resources.ApplyResources(this.m_usageCountsButton, "m_usageCountsButton");
            this.m_usageCountsButton.Name = "m_usageCountsButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_usageCountsButton, ((bool)(resources.GetObject("m_usageCountsButton.ShowHelp"))));
            this.m_usageCountsButton.Click += new System.EventHandler(this.m_usageCountsButton_Click);
            // 
            // UserDefinedPropertiesDialog
            // 
            this.AcceptButton = this.m_closeButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_usageCountsButton);
            this.Controls.Add(this.m_editButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_propertiesGridControl);
            this.Controls.Add(this.m_deleteButton);
            this.Controls.Add(this.m_newButton);
            this.Controls.Add(this.m_helpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_pscouserdefinedpropsref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "UserDefinedPropertiesDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.UserDefinedPropertiesDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertiesGridView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Event Handlers

        /// <summary>
        /// Sets up the grid, loads the data and subscribes to events, in that order. The grid is
        /// filled before the event subscriptions are made.
        /// </summary>
        private void UserDefinedPropertiesDialog_Load(object sender, EventArgs e)
        {
            // Exits in the designer, because the steps below send requests over the live
            // connection.
            if (DesignMode) return;

            // init the driver
            m_driver = new GridDriver( m_propertiesGridControl, m_contextName );
            m_driver.UseThreading = false;
            m_driver.SetContext( m_provider, string.Empty, true );

            // reset the property definition cache
            ResetPropertyDefinitionCache tmp = new ResetPropertyDefinitionCache( 
				                                 ConnectionManager.Instance.Connection,
				                                 true );
            RequestRuntimeManager.Instance.RequestExecutor.Execute( tmp );

            // get all property definitions
            GetAssociationPropertyDefinitions reqPropDef =
                new GetAssociationPropertyDefinitions( ConnectionManager.Instance.Connection );
            RequestRuntimeManager.Instance.RequestExecutor.Execute( reqPropDef );

            // Every fetched definition is wrapped in an explorer object, and the full list is
            // built before the grid is cleared. Clear, add and Apply then replace the contents in
            // a single pass.
            List<Explorer.Foundation.Admin.Utils.PropertyDefinitionExplorerObject> objects =
                new List<Connectivity.Explorer.Foundation.Admin.Utils.PropertyDefinitionExplorerObject>();
            foreach( PropertyDefinition propDef in reqPropDef.Result )
            {
                objects.Add( new Connectivity.Explorer.Foundation.Admin.Utils.PropertyDefinitionExplorerObject( propDef ) );
            }

            // init the grid
            m_driver.ClearObjects();
            m_driver.AddObjects( objects );
            m_driver.Apply();

            // allow currency updates
            HandleDestroyed += new EventHandler( UserDefinedPropertiesDialog_HandleDestroyed );
            // The event is static, so it holds a reference to this dialog until the handler is
            // removed on HandleDestroyed. The removal works with a new delegate instance because
            // delegates compare equal by target and method.
            CommonRequestEventsManager.RequestCurrencyChanges +=
                new EventHandler<RequestCurrencyChangeListEventArgs>( CommonRequestEventsManager_RequestCurrencyChanges );

            // init the driver event handlers
            m_driver.FocusChanged += new GridDriver.FocusChangedHandler( m_driver_FocusChanged );

            // No row is selected yet at this point, so Edit and Delete normally start out
            // disabled.
            updateButtonStates();	
        }

        /// <summary>
        /// Balances the subscription made in Load, so that currency changes stop reaching a dialog
        /// whose handle has been destroyed.
        /// </summary>
        private void UserDefinedPropertiesDialog_HandleDestroyed( object sender, EventArgs e )
        {
			CommonRequestEventsManager.RequestCurrencyChanges -=
				new EventHandler<RequestCurrencyChangeListEventArgs>( CommonRequestEventsManager_RequestCurrencyChanges );
        }

        /// <summary>
        /// Handles additions, then updates, then removals, keeping only PropertyDefinition objects
        /// and ignoring every other changed type. A category with no matching objects is skipped,
        /// so it causes no Apply. For example, a change list holding one added definition and one
        /// unrelated object calls only addNewPropertyDefinitions, with a single item.
        /// </summary>
        private void CommonRequestEventsManager_RequestCurrencyChanges( 
            object sender, RequestCurrencyChangeListEventArgs e )
        {
            // handle additions
            List<PropertyDefinition> newPropDefs = new List<PropertyDefinition>();
            foreach (RequestCurrencyChangeList.AddContext add in e.RequestCurrencyChangeList.Additions)
            {
                if (add.Object is PropertyDefinition)
                {
                    newPropDefs.Add(add.Object as PropertyDefinition);
                }
            }
            if (newPropDefs.Count > 0)
            {
                addNewPropertyDefinitions(newPropDefs);
            }

            // handle updates
            List<PropertyDefinition> updPropDefs = new List<PropertyDefinition>();
            foreach (RequestCurrencyChangeList.UpdateContext update in e.RequestCurrencyChangeList.Updates)
            {
                if (update.Object is PropertyDefinition)
                {
                    updPropDefs.Add(update.Object as PropertyDefinition);
                }
            }
            if (updPropDefs.Count > 0)
            {
                updatePropertyDefinitions(updPropDefs);
            }

            // handle removals
            List<PropertyDefinition> delPropDefs = new List<PropertyDefinition>();
            foreach( RequestCurrencyChangeList.RemoveContext remove in e.RequestCurrencyChangeList.Removals )
            {
                if (remove.Object is PropertyDefinition)
                {
                    delPropDefs.Add(remove.Object as PropertyDefinition);
                }
            }
            if (delPropDefs.Count > 0)
            {
                removePropertyDefinitions(delPropDefs);
            }

            // Runs at the end because any of the three steps may have changed the selection.
            updateButtonStates();
        } 

        /// <summary>
        /// Opens the dialog on an empty view model and ignores its result; this handler saves
        /// nothing. A created definition reaches the grid only through the currency-change
        /// additions.
        /// </summary>
        private void m_newButton_Click( object sender, EventArgs e )
        {
            var propDefViewModel = new ChangeOrderPropertyDefinitionViewModel();
            var dialog = new ChangeOrderConfigurePropertyDialog(propDefViewModel);
            dialog.ShowDialog();
        }        

		private void m_deleteButton_Click( object sender, EventArgs e )
        {
            // cache selections
            List<PropertyDefinition> selection = this.SelectedPropertyDefinitions;
			if( selection.Count == 0 ) return;

            // confirm delete
            string msg = Resource.IDS_DELETEPROPERTY_MESSAGE_INFO_Singular;
			DialogResult result = Library.ShowMessage( msg, Resource.IDS_DELETEPROPERTY_MESSAGE_TITLE, ButtonConfiguration.YesNo );
			if( result != DialogResult.Yes ) return;

            // delete the selected property definitions
            try
            {
                DeletePropertyDefinitionRequest request =
                    new DeletePropertyDefinitionRequest( ConnectionManager.Instance.Connection, selection );
                RequestRuntimeManager.Instance.RequestExecutor.Execute( request );
                // A failure shows the restrictions dialog only when at least one restriction is
                // returned; a failure with none shows nothing. On success the handler leaves the
                // grid alone, and rows disappear only through currency removals.
                if( !request.Result.Success )
                {
                    // cannot delete, display list of restrictions
                    if( request.Result.Restrictions != null &&
                        request.Result.Restrictions.Count > 0 )
                    {
                        ArrayList reasons = new ArrayList();
                        foreach( Connectivity.Request.Common.Currency.RequestStringInformation info
                            in request.Result.Restrictions )
                        {
                            // Each restriction becomes a pair made of its short message and its
                            // long message.
                            reasons.Add( new RestrictionsDialog.RestrictionReasonPair( info.ShortMsg, info.LongMsg ) );
                        }
                        RestrictionsDialog dlg = new RestrictionsDialog( reasons );
                        dlg.SetMessagesExplicit( Connectivity.Explorer.Foundation.Resource.DeletePropDefRestrictionsTitle,
                                                 Connectivity.Explorer.Foundation.Resource.DeletePropDefRestrictionsInfo,
                                                 null, null );
                        dlg.ItemsDisplay = true;
                        dlg.ShowDetails = true;
                        dlg.ShowDialog();
                    }
                }
            }
            catch( Exception ex )
            {
                // A thrown request error is shown and the dialog stays open.
                Library.ShowError( ex );
            }
		}

		/// <summary>
		/// Acts only on a left-button double-click whose hit test lands in a row. Clicks on headers
		/// or empty grid space are ignored. It then reuses the Edit handler.
		/// </summary>
		private void m_propertiesGridView_DoubleClick( object sender, EventArgs e )
		{
			// The event arrives as plain EventArgs; the cast gives null if it is not mouse data,
			// and that case returns early.
			MouseEventArgs args = e as MouseEventArgs;
			if( args == null || args.Button != MouseButtons.Left )
			{
				return;
			}

			GridHitInfo ghi = m_propertiesGridView.CalcHitInfo( args.X, args.Y );
			if( ghi != null && ghi.InRow )
			{
				this.m_editButton_Click( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Edits only the first selected definition, even when several rows are selected. Changes
		/// are saved only when the dialog returns OK, and a save error is shown instead of thrown.
		/// </summary>
		private void m_editButton_Click( object sender, EventArgs e )
		{
            // cache selection
            List<PropertyDefinition> selection = this.SelectedPropertyDefinitions;
            if( selection.Count == 0 ) return;

            ChangeOrderPropertyDefinitionViewModel model = new ChangeOrderPropertyDefinitionViewModel( selection[0] );
            DialogResult result = new ChangeOrderConfigurePropertyDialog( model ).ShowDialog();
            if( result == DialogResult.OK )
            {
                try
                {
                    model.SaveChanges();
                }
                catch( Exception ex )
                {
                    Library.ShowError( ex );
                }
            }
		}

		/// <summary>
		/// Both the Enter and Escape keys reach this handler, because the button is the form's
		/// AcceptButton and also its CancelButton.
		/// </summary>
		private void m_closeButton_Click( object sender, EventArgs e )
		{
            this.DialogResult = DialogResult.OK;
        }

        private void m_helpButton_Click( object sender, EventArgs e )
        {
            ShowHelp();
        }
        
        /// <summary>
        /// Usage counts are fetched only when requested. The provider reloads its map under a wait
        /// cursor, and then only the "Usage" column, which the grid state places last, is redrawn.
        /// </summary>
        private void m_usageCountsButton_Click( object sender, EventArgs e )
        {
            using( new CurrentCursorChanger( Cursors.WaitCursor ) )
            {
                m_provider.ShowUsageCount();
                m_driver.ForceColumnRefresh( "Usage" );
            }
        }
        
        private void m_driver_FocusChanged( GridDriver sender, object o )
        {
            updateButtonStates();
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Requires m_driver to exist, so it must not run before Load.
        /// </summary>
        private void updateButtonStates()
        {
            // enable edit and delete when at least one row is selected
            bool enabled = (this.SelectedPropertyDefinitions.Count > 0);
            this.m_editButton.Enabled = enabled;
            this.m_deleteButton.Enabled = enabled;
        }

        /// <summary>
        /// Callers pass a non-empty list; an empty one would index at -1 and throw. After a single
        /// Apply, the last definition in the list is selected through a new wrapper object rather
        /// than the instance just added.
        /// </summary>
        private void addNewPropertyDefinitions( List<PropertyDefinition> propDefs )
        {
            foreach( PropertyDefinition propDef in propDefs )
            {
                PropertyDefinitionExplorerObject obj = new PropertyDefinitionExplorerObject( propDef );
                m_driver.AddObject( obj );
            }
            m_driver.Apply();

            PropertyDefinitionExplorerObject propDefObj = new PropertyDefinitionExplorerObject(propDefs[propDefs.Count - 1]);
            m_driver.SetSelection(propDefObj, null);
        }

        /// <summary>
        /// Selection is locked while rows are deleted and the focused row is selected again before
        /// unlocking. Apply runs only after the unlock. Each row is deleted through a new wrapper
        /// built from its definition.
        /// </summary>
        private void removePropertyDefinitions( List<PropertyDefinition> propDefs )
        {
            // don't auto-focus after a delete
            m_driver.LockSelection();
            foreach( PropertyDefinition propDef in propDefs )
            {
                PropertyDefinitionExplorerObject obj = new PropertyDefinitionExplorerObject( propDef );
                m_driver.DeleteObject( obj );
            }

            // refocus on the last selected row after deletions have been finalized
            IExplorerObject focusedObj = m_driver.GetFocusedObject();
            if( focusedObj != null )
            {
                m_driver.SetSelection( focusedObj, null );
            }
            m_driver.UnlockSelection();
            
            // finalize the deletions
            m_driver.Apply();
        }

        /// <summary>
        /// Replaces each row through a new wrapper, then finalizes all of them with one Apply.
        /// </summary>
        private void updatePropertyDefinitions( List<PropertyDefinition> propDefs )
        {
            foreach( PropertyDefinition propDef in propDefs )
            {
                PropertyDefinitionExplorerObject obj = new PropertyDefinitionExplorerObject( propDef );
                m_driver.UpdateObject( obj );
            }

            // finalize the updates
            m_driver.Apply();
        }


        /// <summary>
        /// Builds a new list on every read. The foreach casts each selected object to
        /// PropertyDefinitionExplorerObject, so an object of any other type would throw
        /// InvalidCastException. Callers treat a count of zero as no selection.
        /// </summary>
        private List<PropertyDefinition> SelectedPropertyDefinitions
        {
            get
            {
                IList<IExplorerObject> selection;
                m_driver.GetSelectedObjects( out selection );
                List<PropertyDefinition> objects = new List<PropertyDefinition>();
                foreach( PropertyDefinitionExplorerObject obj in selection )
                {
                    objects.Add( obj.Definition );
                }
                return objects;
            }
        }

        #endregion

		/// <summary>
		/// Grid provider that hides associated categories, removes four definitions from the column
		/// map, supplies a custom grid state and fills usage counts on demand.
		/// </summary>
		private class AssociationPropertyDefinitionPropertyProvider : PropertyDefinitionPropertyProvider
		{
            public AssociationPropertyDefinitionPropertyProvider() : base()
            {
                this.ShowAssociatedCategories = false;
            }

            /// <summary>
            /// The removals happen before the grid sees the map, so these four never become
            /// columns.
            /// </summary>
            public override PropertyDefinitionDictionary LoadDefinitions()
            {
                PropertyDefinitionDictionary map = base.LoadDefinitions();

				map.Remove( "SystemName" );
                map.Remove("AssociatedEntities");   // this definition will not be associated with any entity
                map.Remove("BasicSearch");          // this is a reserved definition
                map.Remove("PropertyType");

				return map;
			}

			public override Type GetPersistentGridStateType( string context )
			{
				return typeof( AssociationPropertyDefinitionGridState );
			}

            /// <summary>
            /// Rebuilds the count map from scratch on every call, keyed by each definition's
            /// SystemName. If two definitions share a SystemName, the one enumerated last wins.
            /// </summary>
            public override void ShowUsageCount()
            {
                m_usageCountMap = new Dictionary<string, long>();

                Dictionary<PropertyDefinition, long> map =
                    FoundationRequestWrapper.GetAssociationPropertyDefinitionUsageCounts( "CO_ITEM_ROW" );
                
                foreach (var keyStringLong in map)
                {
                    m_usageCountMap[ keyStringLong.Key.SystemName ] = keyStringLong.Value;
                }
            }
		}

		/// <summary>
		/// Default layout: once the columns are cleared and the base reset has run, four columns
		/// are added in a fixed order with automatic resizing. "Usage" is the column refreshed by
		/// the usage-count button.
		/// </summary>
		private class AssociationPropertyDefinitionGridState : GridState
		{
			public override void Reset()
			{
				this.Columns.Clear();
				base.Reset();
                base.Columns.Add( "DisplayName" );
                base.Columns.Add( "DataType" );
                base.Columns.Add( "State" );
                base.Columns.Add( "Usage" );
                base.AutoColumnResize = true;
			}
		}
	}
}
