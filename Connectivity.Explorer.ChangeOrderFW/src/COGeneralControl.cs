/*
 * Shows and edits a change order's general fields in the top half of a split view: number, state,
 * title, description, approval deadline, submitter and submit date. Its user-defined properties
 * are shown in the bottom half. The caller sets ChangeOrder, ExplorerDataModel and Mode, then
 * calls Populate. Populate fills the fields once and loads property definitions and values through
 * RefreshUDPControl; Clear resets its flags so it can run again. Edits to the text boxes and the
 * date picker are written straight into the shared change order and set a dirty flag, which
 * IsDirty combines with the property grid's own flag. On resize the fields are laid out in three
 * columns, and the splitter position is saved to application preferences, with the detail form
 * kept separate from other hosts.
 */
#region "Imports"

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms.Services;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Common;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;

using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Currency;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Connectivity.Explorer.Item;
using Connectivity.Explorer.Document;
using Connectivity.Services.Item;

#endregion //Imports


namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Summary description for COGeneral.
    /// </summary>
    public class COGeneralControl : System.Windows.Forms.UserControl
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public COGeneralControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The resize handler lays out the field columns. It is subscribed only after
            // InitializeComponent has created every control it moves.
            SizeChanged += new EventHandler(COGeneralControl_SizeChanged);

            // Bind the events for the dynamic layout of this control
            m_splitContainer.Paint += new PaintEventHandler(SplitContainer_OnPaint);

            // The designer leaves Category null. This gives the property grid the empty category
            // before any definitions are loaded.
            m_propItemsControl.Category = EntityCategory.EmptyCategory;

            // The theme is applied once now and then again whenever the theme singleton raises
            // OnApplyTheme. Dispose unsubscribes, so that singleton does not hold this control
            // alive.
            OnApplyTheme(this, null);
            WinFormsTheme.Instance.OnApplyTheme += OnApplyTheme;
        }//end constructor COGeneralControl
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// The setter casts to ChangeOrderMgr, so a model of any other type throws
        /// InvalidCastException. RefreshUDPControl uses this manager to fetch stored property
        /// values for change orders that are not new.
        /// </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            get

            {
                return m_CODataMgr;
            }
            set
            {
                m_CODataMgr = (ChangeOrderMgr)value;
            }
        }

        /// <summary>
        /// Write-only. The edit handlers below write into this object and do not check it for null,
        /// so it must be set before Populate and before any field can change.
        /// </summary>
        public Connectivity.Services.ChangeOrder.ChangeOrder ChangeOrder
        {
            set
            {
                m_changeOrder = value;
            }
        }

        /// <summary>
        /// The mode decides whether the property grid is read-only. RefreshUDPControl also reads it
        /// to choose between stored values and defaults.
        /// </summary>
        public ComponentMode Mode
        {
            get
            {
                return m_mode;
            }

            set
            {
                m_mode = value;

                // Five viewing-style modes lock the property grid; every other mode unlocks it.
                // EnableUDPEdit can override this afterwards, and the later call wins.
                if (m_mode == ComponentMode.PREVIEW_MODE ||
                    m_mode == ComponentMode.OPEN_READONLY_MODE ||
                    m_mode == ComponentMode.MARKUP_MODE ||
                    m_mode == ComponentMode.RESPOND_MODE ||
                    m_mode == ComponentMode.ADD_COMMENT_MODE)
                {
                    m_propItemsControl.ReadOnly = true;
                }
                else
                {
                    m_propItemsControl.ReadOnly = false;
                }

                // New and edited change orders allow the number to be changed
                // and a numbering scheme to be selected.

                if (m_mode == ComponentMode.NEW_MODE || m_mode == ComponentMode.EDIT_MODE)
                {
                    // Only these two modes change the number box and the schemes button. Setting
                    // another mode later does not make the box read-only or hide the button again.
                    m_txtNumber.ReadOnly = false;
                    m_schemesBtn.Visible = true;
                }
            }
        }

        /// <summary>
        /// Replacing the grid only swaps the field that every property method uses; the control
        /// placed by the designer stays in its panel.
        /// </summary>
        public PropertiesControl UDPControl
        {
            get { return m_propItemsControl; }
            set { m_propItemsControl = value; }
        }

        /// <summary>
        /// Gives callers direct access to the description editor.
        /// </summary>
        public MemoEdit DescriptionBox
        {
            get { return m_boxDescription; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Populates controls with data from the change order
        /// </summary>
        public void Populate()
        {
            // ensure that this version of populate can only occur once, since it is NOT intended to be used to populate the UI after initial populate.
            if (m_initialized == false)
            {
                // With no change order, nothing is filled and m_initialized stays false, so a
                // later call can still populate.
                if (m_changeOrder != null)
                {
                    // Population descriptions
                    m_txtNumber.Text = m_changeOrder.Number;
                    // A change order with no state name gets a label chosen from its workflow
                    // instead of a real state.
                    if (m_changeOrder.StateName == null)
                    {
                        if (m_changeOrder.Workflow == null)
                        {
                            // If the workflow is missing, the connection's default workflow is
                            // fetched and stored on the change order, so it is not fetched again.
                            m_changeOrder.Workflow = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection);
                        }
                        // The workflow names are hardcoded here
                        if (m_changeOrder.Workflow.Name == "PS6 Change Order" || m_changeOrder.Workflow.Name == "PS6 Change Order Checker" ||
                            m_changeOrder.Workflow.Name == "PS7 Change Order" || m_changeOrder.Workflow.Name == "PS7 Change Order Checker")
                        {
                            // Only the four workflow names listed above show the create-state
                            // label.
                            m_txtState.Text = Resource.IDS_CREATE_STATE;
                        }
                        else
                        {
                            // Any other workflow shows the open-state label.
                            m_txtState.Text = Resource.IDS_OPEN_STATE;
                        }
                    }
                    else
                    {
                        // Once a change order has a state, its display name is shown as it is.
                        m_txtState.Text = m_changeOrder.StateDisplayName;
                    }
                    // Setting Text fires the TextChanged handlers, which write the value back into
                    // the change order and mark the control dirty.
                    m_txtTitle.Text = m_changeOrder.Title;

                    if (m_changeOrder.Description != null)
                    {
                        // Line endings are normalised in two steps. All CRLF pairs become LF
                        // first, then every LF becomes CRLF, so "a\r\nb\nc" becomes "a\r\nb\r\nc".
                        // Expanding LF alone would turn an existing CRLF into "\r\r\n".
                        string description = m_changeOrder.Description.Replace("\r\n", "\n");
                        m_boxDescription.Text = description.Replace("\n", "\r\n");
                    }
                    // if the change order deadline date is past today, we will initialize the control with the expired 
                    // deadline rather than today.  This will make sense to the user since its an existing change
                    // order state.
                    if (m_changeOrder.StateName != null)
                    {
                        // A past deadline becomes the lower limit, so a deadline three days ago
                        // can be kept but not moved earlier. For a change order with no state,
                        // m_minDate keeps whatever InitializeDefaultData set.
                        if (m_changeOrder.ApprovalDeadline < DateTime.Today)
                        {
                            m_minDate = m_changeOrder.ApprovalDeadline;
                        }
                        else
                        {
                            m_minDate = DateTime.Today;
                        }
                    }
                    
                    // Both the read-only text and the picker get the deadline;
                    // EnableDateModification decides which one is visible.
                    m_txtDueDate.Text = m_changeOrder.ApprovalDeadline.ToShortDateString();
                    m_dateTimePicker.DateTime = m_changeOrder.ApprovalDeadline;
                    m_txtSubmitBy.Text = m_changeOrder.SubmittedByUserName;

                    // We will allow the user to view the submitted date
                    if (DateTime.MinValue == m_changeOrder.SubmitEnteredDate.Date)
                    {
                        // A submit date whose date part equals DateTime.MinValue counts as never
                        // submitted and is shown blank.
                        m_txtSubmitDate.Text = String.Empty;
                    }
                    else
                    {
                        m_txtSubmitDate.Text = m_changeOrder.SubmitEnteredDate.ToString();
                    }
                    // The assignments above run the change handlers, which set m_blnDirty.
                    // Resetting it here, after them, keeps a freshly populated control clean;
                    // moving this earlier would report unsaved edits straight away.
                    m_blnDirty = false;

                    // This runs after Mode has been set, because RefreshUDPControl branches on
                    // NEW_MODE.
                    RefreshUDPControl();

                    // Later calls do nothing until Clear resets this flag.
                    m_initialized = true;
                }
            }
            // Logged on every call, even when nothing was populated.
            PerformanceLoggingUtil.LogPerformanceMessage("COGeneralControl_Populate_Finished");

        }//end Populate


        /// <summary>
        /// Is the control "dirty" with respect to the current change order?
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            // returns true if the control has uncommited user edits, or if the UDP values have been changed

            return (m_blnDirty || (m_propItemsControl.IsDirty));
        }

        /// <summary>
        /// Clears the UI and resets the control to be able to repopulate.
        /// </summary>
        public void Clear()
        {
            // Only the flags are reset. The controls keep their text until the next Populate
            // overwrites it.
            m_initialized = false;
            m_blnDirty = false;
        }

        /// <summary>
        /// This call is made after the General Info Control has completed it's "save" operation
        /// This will restore the control to a state of "not dirty"
        /// </summary>
        public void GeneralInfoHasSaved()
        {
            // The property grid's own dirty flag is not touched, so IsDirty can still return true
            // through it.
            m_blnDirty = false;
        }

        /// <summary>
        /// This updates the user defined properties in the current change order object.
        /// </summary>
        public void UpdateUserDefinedProperties()
        {
            // The change order's list is replaced by the grid's items. If the grid has no list,
            // the change order is left with an empty one.
            m_changeOrder.PropertyItems.Clear();

            if (m_propItemsControl.PropertyItems != null)
            {
                foreach (PropertyItem item in m_propItemsControl.PropertyItems)
                {
                    m_changeOrder.PropertyItems.Add(item);
                }
            }
        }//end UpdateUserDefinedProperties

        /// <summary>
        /// This refreshes the list of UDPs and the current UDP values.
        /// </summary>
        public void RefreshUDPControl()
        {
            // Asks for the user-defined definitions of the "CO" entity class. Execute runs the
            // request, and its Result is read straight after.
            GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "CO");
            request.FilterByUserDefinedOnly = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            PropertyDefinitionDictionary propertyDefintions = request.Result;

            // The definition ids limit the value fetch below to these properties.
            List<long> propertyDefIds = new List<long>();
            foreach (PropertyDefinition propDef in propertyDefintions.Values)
            {
                propertyDefIds.Add(propDef.Id);
            }

            // The grid gets its definitions before its items, so it can describe each item.
            m_propItemsControl.PropertyDefinitions = new List<PropertyDefinition>(propertyDefintions.Values);

            // Values are fetched for this one change order only.
            List<long> currencyIds = new List<long>();
            currencyIds.Add(m_changeOrder.Id);

            if (propertyDefintions != null && propertyDefintions.Count != 0)
            {
                if (m_mode != ComponentMode.NEW_MODE)
                {
                    // An existing change order loads its stored values for the user-defined
                    // definitions.
                    m_changeOrder.PropertyItems = m_CODataMgr.GetPropertyItems(currencyIds, propertyDefIds);
                }
                else
                {
                    // A new change order gets one item per non-internal definition, holding that
                    // definition's default. For example, three definitions with one internal give
                    // two items.
                    List<PropertyItem> propItems = new List<PropertyItem>();
                    foreach (PropertyDefinition def in propertyDefintions.Values)
                    {
                        if (!def.IsInternal)
                        {
                            propItems.Add(new PropertyItem(m_changeOrder.Id, def, def.DefaultValue));
                        }
                    }
                    m_changeOrder.PropertyItems = propItems;
                }
            }

            if (propertyDefintions != null)
            {
                // The grid is bound to the change order's own list. When no definitions were
                // returned, whatever list the change order already had is bound unchanged.
                m_propItemsControl.PropertyItems = m_changeOrder.PropertyItems;
            }

        }//end RefreshUDPControl

        /// <summary>
        /// Error Indicator for the control
        /// </summary>
        public bool isError
        {
            get
            {
                // Returns true when the date picker's ErrorText is empty, and false when it holds
                // any text.
                if (m_dateTimePicker.ErrorText == String.Empty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Set the control for performing the initial population
        /// </summary>
        public void InitializeDefaultData()
        {
            // Sets the earliest deadline for a new change order. Populate only replaces this value
            // for change orders that have a state, so call this first.
            m_minDate = DateTime.Today;
        }

        /// <summary>
        /// ChangeOrder number is editable only for new change orders. 
        /// Enable / Disable all the controls/buttons that allow changing of the number
        /// </summary>
        public void EnableNumberChange(bool bEnable)
        {
            // Only the schemes button's visibility changes here; whether the number box is
            // read-only is left alone.
            if (bEnable)
            {
                // Only then Schemes button need to appear
                m_schemesBtn.Visible = true;
            }
            else
            {
                // Disable the schemes button always
                m_schemesBtn.Visible = false;
            }
        }

        /// <summary>
        /// Enable / Disable all the controls/buttons that allow modification of the date.
        /// Only new and edit states permit this change
        /// </summary>
        public void EnableDateModification(bool bEnable)
        {
            // Exactly one of the two deadline controls is visible: the editable picker or the
            // read-only text.
            if (bEnable)
            {
                m_txtDueDate.Visible = false;
                m_dateTimePicker.Visible = true;
            }
            else
            {
                m_txtDueDate.Visible = true;
                m_dateTimePicker.Visible = false;
            }
        }

        /// <summary>
        /// Enable / Disable all the controls/buttons that allow modification of the core attributes
        /// Only new and edit states permit this change
        /// </summary>
        public void EnableCoreAttributesEdit(bool bEnable)
        {
            // The description stays Enabled in both branches; only the ReadOnly flags of title and
            // description change.
            if (bEnable)
            {
                m_txtTitle.ReadOnly = false;
                m_boxDescription.ReadOnly = false;
                m_boxDescription.Enabled = true;
            }
            else
            {
                m_txtTitle.ReadOnly = true;
                m_boxDescription.ReadOnly = true;
                m_boxDescription.Enabled = true;
            }
        }

        /// <summary>
        /// Enable / Disable all the controls/buttons that allow modification of the UDPs
        /// All States other than Assigned, and Pending permit this change
        /// </summary>
        public void EnableUDPEdit(bool bEnable)
        {
            // Overrides the read-only state that the Mode setter chose.
            m_propItemsControl.ReadOnly = !bEnable;
        }

        public void SaveChanges()
        {
            // Acts only when focus is inside the property grid. Call this before reading grid
            // values, so the grid's validation has run.
            if (m_propItemsControl.ContainsFocus)
            {
                if (m_propItemsControl.Parent != null)
                {
                    // Focus to parent so that this control loses focus and all validations happen
                    m_propItemsControl.Parent.Focus();
                }
            }
        }

        #endregion //Methods

        /// <summary>
        /// Applies the current theme colors
        /// </summary>
        private void OnApplyTheme(object sender, EventArgs e)
        {
            // Only the scrollable field area follows the theme's background colour.
            m_ScrollableControl.BackColor = ThemeState.ControlBackgroundColor;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The theme subscription is removed only on an explicit dispose, not during
			// finalisation.
			if (disposing)
			{
				WinFormsTheme.Instance.OnApplyTheme -= OnApplyTheme;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COGeneralControl));
            this.m_splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_ScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.m_txtState = new DevExpress.XtraEditors.TextEdit();
            this.m_txtTitle = new DevExpress.XtraEditors.TextEdit();
            this.m_boxDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_txtNumber = new DevExpress.XtraEditors.TextEdit();
            this.m_schemesBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_txtSubmitBy = new DevExpress.XtraEditors.TextEdit();
            this.m_txtSubmitDate = new DevExpress.XtraEditors.TextEdit();
            this.m_txtDueDate = new DevExpress.XtraEditors.TextEdit();
            this.m_dateTimePicker = new DevExpress.XtraEditors.DateEdit();
            this.m_lblDueDate = new System.Windows.Forms.Label();
            this.m_lblSubBy = new System.Windows.Forms.Label();
            this.m_lblSubDate = new System.Windows.Forms.Label();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_lblNumber = new System.Windows.Forms.Label();
            this.m_lblState = new System.Windows.Forms.Label();
            this.m_PropertiesPanel = new System.Windows.Forms.Panel();
            this.m_propItemsControl = new Connectivity.Explorer.Framework.PropertiesControl();
            this.m_lblProperties = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer.Panel1)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer.Panel2)).BeginInit();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_ScrollableControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_boxDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSubmitBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSubmitDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDueDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties)).BeginInit();
            this.m_PropertiesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Horizontal = false;
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_ScrollableControl);
            resources.ApplyResources(this.m_splitContainer.Panel1, "m_splitContainer.Panel1");
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_PropertiesPanel);
            this.m_splitContainer.Panel2.Controls.Add(this.m_lblProperties);
            resources.ApplyResources(this.m_splitContainer.Panel2, "m_splitContainer.Panel2");
            this.m_splitContainer.SplitterPosition = 270;
            this.m_splitContainer.SplitterMoved += new System.EventHandler(this.splitContainerControl_SplitterMoved);
            // 
            // m_ScrollableControl
            // 
            resources.ApplyResources(this.m_ScrollableControl, "m_ScrollableControl");
            this.m_ScrollableControl.Controls.Add(this.m_txtState);
            this.m_ScrollableControl.Controls.Add(this.m_txtTitle);
            this.m_ScrollableControl.Controls.Add(this.m_boxDescription);
            this.m_ScrollableControl.Controls.Add(this.m_txtNumber);
            this.m_ScrollableControl.Controls.Add(this.m_schemesBtn);
            this.m_ScrollableControl.Controls.Add(this.m_txtSubmitBy);
            this.m_ScrollableControl.Controls.Add(this.m_txtSubmitDate);
            this.m_ScrollableControl.Controls.Add(this.m_txtDueDate);
            this.m_ScrollableControl.Controls.Add(this.m_dateTimePicker);
            this.m_ScrollableControl.Controls.Add(this.m_lblDueDate);
            this.m_ScrollableControl.Controls.Add(this.m_lblSubBy);
            this.m_ScrollableControl.Controls.Add(this.m_lblSubDate);
            this.m_ScrollableControl.Controls.Add(this.m_lblDescription);
            this.m_ScrollableControl.Controls.Add(this.m_lblTitle);
            this.m_ScrollableControl.Controls.Add(this.m_lblNumber);
            this.m_ScrollableControl.Controls.Add(this.m_lblState);
            this.m_ScrollableControl.Name = "m_ScrollableControl";
            this.m_ScrollableControl.TabStop = false;
            // 
            // m_txtState
            // 
            resources.ApplyResources(this.m_txtState, "m_txtState");
            this.m_txtState.Name = "m_txtState";
            this.m_txtState.Properties.ReadOnly = true;
            this.m_txtState.TabStop = false;
            // 
            // m_txtTitle
            // 
            resources.ApplyResources(this.m_txtTitle, "m_txtTitle");
            this.m_txtTitle.Name = "m_txtTitle";
            this.m_txtTitle.Properties.ReadOnly = true;
            this.m_txtTitle.TextChanged += new System.EventHandler(this.m_txtTitle_TextChanged);
            // 
            // m_boxDescription
            // 
            resources.ApplyResources(this.m_boxDescription, "m_boxDescription");
            this.m_boxDescription.Name = "m_boxDescription";
            this.m_boxDescription.Properties.ReadOnly = true;
            this.m_boxDescription.TextChanged += new System.EventHandler(this.m_boxDescription_TextChanged);
            this.m_boxDescription.Enter += new System.EventHandler(this.m_boxDescription_Enter);
            // 
            // m_txtNumber
            // 
            resources.ApplyResources(this.m_txtNumber, "m_txtNumber");
            this.m_txtNumber.Name = "m_txtNumber";
            this.m_txtNumber.Properties.ReadOnly = true;
            this.m_txtNumber.TextChanged += new System.EventHandler(this.m_txtNumber_TextChanged);
            // 
            // m_schemesBtn
            // 
            resources.ApplyResources(this.m_schemesBtn, "m_schemesBtn");
            this.m_schemesBtn.Name = "m_schemesBtn";
            this.m_schemesBtn.Click += new System.EventHandler(this.m_schemesBtn_Click);
            // 
            // m_txtSubmitBy
            // 
            resources.ApplyResources(this.m_txtSubmitBy, "m_txtSubmitBy");
            this.m_txtSubmitBy.Name = "m_txtSubmitBy";
            this.m_txtSubmitBy.Properties.ReadOnly = true;
            this.m_txtSubmitBy.TabStop = false;
            // 
            // m_txtSubmitDate
            // 
            resources.ApplyResources(this.m_txtSubmitDate, "m_txtSubmitDate");
            this.m_txtSubmitDate.Name = "m_txtSubmitDate";
            this.m_txtSubmitDate.Properties.ReadOnly = true;
            this.m_txtSubmitDate.TabStop = false;
            // 
            // m_txtDueDate
            // 
            resources.ApplyResources(this.m_txtDueDate, "m_txtDueDate");
            this.m_txtDueDate.Name = "m_txtDueDate";
            this.m_txtDueDate.Properties.ReadOnly = true;
            this.m_txtDueDate.TabStop = false;
            // 
            // m_dateTimePicker
            // 
            resources.ApplyResources(this.m_dateTimePicker, "m_dateTimePicker");
            this.m_dateTimePicker.Name = "m_dateTimePicker";
            this.m_dateTimePicker.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateTimePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTimePicker.Properties.Buttons"))))});
            this.m_dateTimePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTimePicker.Properties.CalendarTimeProperties.Buttons"))))});
            this.m_dateTimePicker.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.m_dateTimePicker.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_dateTimePicker.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_dateTimePicker.EditValueChanged += new System.EventHandler(this.m_dateTimePicker_EditValueChanged);
            this.m_dateTimePicker.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_dateTimePicker_EditValueChanging);
            // 
            // m_lblDueDate
            // 
            resources.ApplyResources(this.m_lblDueDate, "m_lblDueDate");
            this.m_lblDueDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblDueDate.Name = "m_lblDueDate";
            // 
            // m_lblSubBy
            // 
            resources.ApplyResources(this.m_lblSubBy, "m_lblSubBy");
            this.m_lblSubBy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblSubBy.Name = "m_lblSubBy";
            // 
            // m_lblSubDate
            // 
            resources.ApplyResources(this.m_lblSubDate, "m_lblSubDate");
            this.m_lblSubDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblSubDate.Name = "m_lblSubDate";
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
            this.m_lblTitle.Name = "m_lblTitle";
            // 
            // m_lblNumber
            // 
            this.m_lblNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblNumber, "m_lblNumber");
            this.m_lblNumber.Name = "m_lblNumber";
            // 
            // m_lblState
            // 
            resources.ApplyResources(this.m_lblState, "m_lblState");
            this.m_lblState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblState.Name = "m_lblState";
            // 
            // m_PropertiesPanel
            // 
            resources.ApplyResources(this.m_PropertiesPanel, "m_PropertiesPanel");
            this.m_PropertiesPanel.Controls.Add(this.m_propItemsControl);
            this.m_PropertiesPanel.Name = "m_PropertiesPanel";
            // 
            // m_propItemsControl
            // 
            resources.ApplyResources(this.m_propItemsControl, "m_propItemsControl");
            this.m_propItemsControl.Category = null;
            this.m_propItemsControl.CommandMenu = null;
            this.m_propItemsControl.EnableContextMenu = true;
            this.m_propItemsControl.IsDirty = false;
            this.m_propItemsControl.Name = "m_propItemsControl";
            this.m_propItemsControl.PropertyDefinitions = null;
            this.m_propItemsControl.PropertyItems = null;
            this.m_propItemsControl.ReadOnly = false;
            this.m_propItemsControl.ValidatePolicies = true;
            // 
            // m_lblProperties
            // 
            resources.ApplyResources(this.m_lblProperties, "m_lblProperties");
            this.m_lblProperties.Name = "m_lblProperties";
            // 
            // COGeneralControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_splitContainer);
            this.Name = "COGeneralControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer.Panel1)).EndInit();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer.Panel2)).EndInit();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_ScrollableControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_boxDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSubmitBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSubmitDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDueDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties)).EndInit();
            this.m_PropertiesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        // ChangeOrder Number value has been changed by the user
        private void m_txtNumber_TextChanged(object sender, System.EventArgs e)
        {
            // This also fires on programmatic changes, such as from Populate or the schemes
            // dialog, so those mark the control dirty too.
            m_changeOrder.Number = m_txtNumber.Text;
            m_blnDirty = true;
        }

        /// ChangeOrder Title has been changed by the user
        private void m_txtTitle_TextChanged(object sender, System.EventArgs e)
        {
            // Every title change is copied straight into the change order and marks the control
            // dirty.
            m_changeOrder.Title = m_txtTitle.Text;
            m_blnDirty = true;
        }

        /// ChangeOrder description has been changed by the user
        private void m_boxDescription_TextChanged(object sender, System.EventArgs e)
        {
            // The memo's text, with CRLF line endings, is stored back on the change order.
            m_changeOrder.Description = m_boxDescription.Text;
            m_blnDirty = true;
        }

        /// <summary>
        /// Validates a date before the picker accepts it.
        /// </summary>
        private void m_dateTimePicker_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try   // validate value
            {
                // A NewValue that is not a boxed DateTime, such as null, makes this cast throw,
                // and control goes to the catch.
                DateTime dtDate = (System.DateTime)e.NewValue;
                // Don't allow change order to go to past date from today
                if (dtDate < m_minDate)
                {
                    // With a minimum date of today, choosing yesterday is rejected and the picker
                    // keeps its old value.
                    e.Cancel = true;
                }
            }
            catch // error occured
            {
                // A value that could not be read as a date is allowed through rather than
                // rejected.
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Runs after a value has passed the check above.
        /// </summary>
        private void m_dateTimePicker_EditValueChanged(object sender, System.EventArgs e)
        {
            // We will catch acual changes only. Blank value needs to be caught as well
            if (m_dateTimePicker.DateTime.Date != DateTime.MinValue.Date)
            {
                // A value whose date is DateTime.MinValue's, the picker's empty value, is skipped,
                // so the deadline and dirty flag stay as they were.
                m_changeOrder.ApprovalDeadline = m_dateTimePicker.DateTime;
                m_blnDirty = true;
            }
        }

        /// <summary>
        /// Lets the user choose a change order number from a numbering-scheme dialog.
        /// </summary>
        private void m_schemesBtn_Click(object sender, System.EventArgs e)
        {
            // Just open the Select Numbering Scheme
            NumberingSchemesListDialog nsListDlg = new NumberingSchemesListDialog();
            // Cancelling the dialog leaves the number and the window caption unchanged.
            if (nsListDlg.ShowDialog() == DialogResult.OK)
            {
                // get the change order number from the dialog
                m_txtNumber.Text = nsListDlg.ChangeOrderNumber;
                // Setting the text box above already copied the number through its TextChanged
                // handler; this line sets it directly as well.
                m_changeOrder.Number = nsListDlg.ChangeOrderNumber;
                // The caption is the number alone, or "number - state" once the change order has a
                // state.
                if (m_changeOrder.StateName == null)
                {
                    ParentForm.Text = m_changeOrder.Number;
                }
                else
                {
                    ParentForm.Text = m_changeOrder.Number + " - " + m_changeOrder.StateDisplayName;
                }

            }
        }

        private void m_boxDescription_Enter(object sender, EventArgs e)
        {
            // Places the caret after the existing text when the description is entered.
            m_boxDescription.SelectionStart = m_boxDescription.Text.Length + 1;
        }

        /// <summary>
        /// Saving the splitter position
        /// </summary>
        private void splitContainerControl_SplitterMoved(object sender, EventArgs e)
        {
            // With no host form, nothing is saved. The detail form and all other hosts store their
            // positions under separate keys.
            if (ParentForm != null)
            {
                if (ParentForm is CODetailForm)
                {
                    this.SplitterLocationDialog = m_splitContainer.SplitterPosition;
                }
                else
                {
                    this.SplitterLocationPreview = m_splitContainer.SplitterPosition;
                }
            }
        }


        /// <summary>
        /// Spacing unit, in pixels, used to place the field columns.
        /// </summary>
        private readonly int X_PADDING = 8;

        /// <summary>
        /// Width dynamic layout 
        /// </summary>
        void COGeneralControl_SizeChanged(object sender, EventArgs e)
        {
            // Designer doesn't pick up changes made to this method
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // Prevent reentrance while resizing
            if (b_IsResizing) return;
            // Moving child controls could raise SizeChanged again; this flag makes such nested
            // calls return at once.
            b_IsResizing = true;

            // First section contains 3 columns
            int fieldWidth = (Width - 10 * X_PADDING) / 3;

            // Three columns share the width minus ten padding units. For example, Width 830 gives
            // (830 - 80) / 3 = 250 pixels per field.
            m_lblNumber.Width = fieldWidth;
            m_txtNumber.Width = fieldWidth;
            // The schemes button sits two padding units, 16 pixels, past the right edge of the
            // number box.
            m_schemesBtn.Left = m_txtNumber.Left + fieldWidth + 2 * X_PADDING;

            m_lblDueDate.Width = fieldWidth;

            m_lblSubBy.Width = fieldWidth;
            // Each column starts two padding units to the right of the previous column's right
            // edge.
            m_lblSubBy.Left = m_lblDueDate.Right + 2 * X_PADDING;

            m_lblSubDate.Width = fieldWidth;
            m_lblSubDate.Left = m_lblSubBy.Right + 2 * X_PADDING;

            m_txtDueDate.Width = fieldWidth;
            m_dateTimePicker.Width = fieldWidth;

            m_txtSubmitBy.Width = fieldWidth;
            m_txtSubmitBy.Left = m_lblSubBy.Left;

            m_txtSubmitDate.Width = fieldWidth;
            m_txtSubmitDate.Left = m_lblSubDate.Left;

            // State's label lays behind Number's 
            m_lblState.Width = m_lblSubDate.Width;
            // State takes the third column, on the same row as Number.
            m_lblState.Left = m_lblSubDate.Left;

            m_txtState.Width = m_lblSubDate.Width;
            m_txtState.Left = m_lblSubDate.Left;

            // Title and Description fields have the same length
            m_txtTitle.Width = m_lblSubDate.Right - m_lblNumber.Left;
            // Title spans from the first column's left edge to the third column's right edge, and
            // description matches that width.
            m_boxDescription.Width = m_txtTitle.Width;

            // Cleared here so the next resize is handled.
            b_IsResizing = false;
        }


#region Saving parameters
        /// <summary>
        /// Preference category and keys. Changing them stops previously saved splitter positions
        /// from being read.
        /// </summary>
        private const string CATEGORY = "Change Order General Control Options";
        private const string SPLITTER_LOCATION_PREVIEW = "Preview Splitter Location";
        private const string SPLITTER_LOCATION_DIALOG = "Dialog Splitter Location";

        /// <summary>
        /// Service for saving/retrieving config parameters
        /// </summary>
        private static IApplicationPreferencesService AppPreferences
        {
            // A new service object is created on each access. Values persist through the
            // preference store, not through this instance.
            get { return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService(); }
        }

        /// <summary>
        /// Setting & retrieving UI options
        /// </summary>
        public int SplitterLocationPreview
        {
            get
            {
                // Falls back to the current splitter position when nothing has been stored.
                return AppPreferences.Get(CATEGORY, SPLITTER_LOCATION_PREVIEW, m_splitContainer.SplitterPosition);
            }
            set
            {
                AppPreferences.Set(CATEGORY, SPLITTER_LOCATION_PREVIEW, value);
            }
        }
        /// <summary>
        /// The same as the preview setting, but stored under the detail form's key.
        /// </summary>
        public int SplitterLocationDialog
        {
            get
            {
                return AppPreferences.Get(CATEGORY, SPLITTER_LOCATION_DIALOG, m_splitContainer.SplitterPosition);
            }
            set
            {
                AppPreferences.Set(CATEGORY, SPLITTER_LOCATION_DIALOG, value);
            }
        }
#endregion  // Saving parameters

        #region Autotresize
        /// <summary>
        /// Autoresize splitter so that the function & content of the splitter has no scrolls
        /// </summary>
        private void SplitContainer_OnPaint(object sender, PaintEventArgs e)
        {
            // The handler removes itself on its first call. If there is no parent form at that
            // point, this setup never runs.
            this.m_splitContainer.Paint -= new PaintEventHandler(SplitContainer_OnPaint);

            if (ParentForm != null)
            {
                //disables scrolling -- only happens once, first execution of this event handler
                m_ScrollableControl.MinimumSize = new Size(0, 0);

                // Dialog configured differently from Preview
                if (ParentForm is CODetailForm)
                {
                    // Enabling scroll only for dialog and 
                    // restoring previously used splitter position
                    m_ScrollableControl.AutoScrollMinSize = new Size(0, 270);
                    // Only the detail form gets a minimum scroll height, 270, the same as the
                    // designer's initial splitter position. It also restores its own saved
                    // position.
                    m_splitContainer.SplitterPosition = SplitterLocationDialog;
                }
                else  // Preview or Add Comment dialog
                {
                    // Other hosts restore the preview position.
                    m_splitContainer.SplitterPosition = SplitterLocationPreview;
                }

                // Setting the instersection to be dynamically resized along with its container
                m_splitContainer.FixedPanel = SplitFixedPanel.None;
                // Redraws with the restored position and the new fixed-panel setting.
                this.m_splitContainer.Invalidate();
            }
        }
        #endregion

        #region Member variables

        private DevExpress.XtraEditors.SplitContainerControl m_splitContainer;
        private System.Windows.Forms.Label m_lblNumber;
        private System.Windows.Forms.Label m_lblState;
        private DevExpress.XtraEditors.TextEdit m_txtState;
        private System.Windows.Forms.Label m_lblTitle;
        private DevExpress.XtraEditors.TextEdit m_txtTitle;
        private System.Windows.Forms.Label m_lblDescription;
        private DevExpress.XtraEditors.TextEdit m_txtSubmitBy;
        private DevExpress.XtraEditors.TextEdit m_txtSubmitDate;
        private DevExpress.XtraEditors.TextEdit m_txtDueDate;
        private System.Windows.Forms.Label m_lblSubDate;
        private System.Windows.Forms.Label m_lblSubBy;
        private System.Windows.Forms.Label m_lblDueDate;
        private System.Windows.Forms.Label m_lblProperties;

		    /// <summary>
		    /// Required designer variable.
		    /// </summary>
		    private System.ComponentModel.Container components = null;

        /// <summary>
        /// The change order shared with the caller, written to directly by the field handlers.
        /// </summary>
        private Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder;
        /// <summary>
        /// Source of stored property values for change orders that are not new.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr;

        /// <summary>
        /// Prevents Populate from running twice until Clear resets it.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// Tracks edits to the general fields only; the property grid keeps its own dirty flag.
        /// </summary>
        private bool m_blnDirty;

        /// <summary>
        /// Set through Mode; RefreshUDPControl reads it to tell new change orders from existing
        /// ones.
        /// </summary>
        private ComponentMode m_mode;

        private System.Windows.Forms.Panel m_PropertiesPanel;

        /// <summary>
        /// Flag for marking that we are currently in resizing mode
        /// </summary>
        private Boolean b_IsResizing;
        /// <summary>
        /// Editable deadline. Its EditValueChanging handler rejects dates before m_minDate.
        /// </summary>
        private DateEdit m_dateTimePicker;
        private SimpleButton m_schemesBtn;
        private MemoEdit m_boxDescription;
        private PropertiesControl m_propItemsControl;
        private TextEdit m_txtNumber;
        private XtraScrollableControl m_ScrollableControl;
        // min date for the change order approval deadline field.
        private DateTime m_minDate;

#endregion //Member variables


    }//end class COGeneralControl

}//end namespace
