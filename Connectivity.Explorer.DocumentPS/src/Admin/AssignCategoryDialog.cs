/*
 * A dialog that lets the user move behavior objects between an available grid and an assigned grid
 * and, when the default button is in use, mark one assigned item as the default. The constructor
 * wraps the caller's raw objects in BehaviorUIObject lists. The Load handler reconciles the two
 * lists, binds them to the grids and sets up the columns. The Add and Remove buttons,
 * double-clicks and drag-drop all end in the two click handlers, which move items between the
 * lists, re-sort them, refresh both grids and recompute which buttons are enabled. After the
 * dialog closes, the caller reads AssignedBehaviors and DefaultBehavior; captions and
 * UseDefaultButton are read during Load, so the caller sets them before showing the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// m_helpProviderDialog, ShowHelp and PersistLocation are used here but not declared in this
	/// class, so they come from the XtraExplorerDialog base.
	/// </summary>
	public class AssignCategoryDialog : XtraExplorerDialog
	{
        /// <summary>
        /// Empty until the caller sets AvailableColumnCaption; copied onto the available grid's
        /// Name column during Load.
        /// </summary>
        private string m_availableColumnCaption = string.Empty;
        /// <summary>
        /// Empty until the caller sets AssignedColumnCaption; copied onto the assigned grid's Name
        /// column during Load.
        /// </summary>
        private string m_assignedColumnCaption = string.Empty;
        /// <summary>
        /// When false, Add is enabled only while the assigned list is empty and exactly one
        /// available row is selected, so the buttons allow at most one assigned item.
        /// </summary>
        private bool m_allowMultiAssign = true;
        /// <summary>
        /// Appended to the dialog title in the Load handler.
        /// </summary>
        private string m_currentSelectedCategoryName = string.Empty;
        /// <summary>
        /// Gates the Default button, the default-icon column, the automatic move of None into the
        /// assigned list, and whether DefaultBehavior returns anything.
        /// </summary>
        private bool m_useDefaultButton;
        /// <summary>
        /// The assigned item currently marked as default; it can be the same instance as
        /// m_noneBehavior, and it is set to null when the default row is removed.
        /// </summary>
        private BehaviorUIObject m_defaultBehavior;
        /// <summary>
        /// Wrapper for the caller's None object; it is compared with Equals against rows in both
        /// grids.
        /// </summary>
        private BehaviorUIObject m_noneBehavior;
        /// <summary>
        /// When false, the None object is left out of the available list in the constructor and
        /// Remove is kept from emptying the assigned list.
        /// </summary>
        private bool m_supportsNone;
        /// <summary>
        /// Set when a drag starts in the available grid; a drop on the assigned grid moves items
        /// only if this flag is set.
        /// </summary>
        private bool m_availableBehaviorGridDrag;
        /// <summary>
        /// Set when a drag starts in the assigned grid; a drop on the available grid moves items
        /// only if this flag is set.
        /// </summary>
        private bool m_assignedBehaviorGridDrag;
        /// <summary>
        /// Bound directly as the available grid's DataSource, so every in-place change needs
        /// RefreshDataSource before it shows.
        /// </summary>
        private List<BehaviorUIObject> m_availableBehaviors = new List<BehaviorUIObject>( );
        /// <summary>
        /// Bound directly as the assigned grid's DataSource; its order also gives
        /// row-handle-to-index lookups, because grid sorting is turned off.
        /// </summary>
        private List<BehaviorUIObject> m_assignedBehaviors = new List<BehaviorUIObject>( );
        /// <summary>
        /// Field names of BehaviorUIObject columns, compared without regard to case in
        /// SetGridColumnOptions but with a case-sensitive == in CustomDrawCell.
        /// </summary>
        private const string IsDefault_Column = "IsDefault";
        private const string Behavior_Column = "Behavior";
        private const string Name_Column = "Name";
        /// <summary>
        /// One static comparer shared by every sort of both lists.
        /// </summary>
        private static BehaviorCompare m_behaviorCompare = new BehaviorCompare( );

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_buttonHelp;
        private DevExpress.XtraEditors.SimpleButton m_buttonCancel;
        private DevExpress.XtraEditors.SimpleButton m_buttonOK;
        private System.Windows.Forms.Label m_availableListLabel;
        private System.Windows.Forms.Label m_assignedListLabel;
        private DevExpress.XtraEditors.SimpleButton m_buttonRemove;
        private DevExpress.XtraEditors.SimpleButton m_buttonDefault;
        private System.Windows.Forms.ImageList m_defaultImageList;
        private System.Windows.Forms.Label m_instructionLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraGrid.Views.Grid.GridView m_assignedBehaviorsGridView;
        private DevExpress.XtraGrid.GridControl m_assignedBehaviorsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_availableBehaviorsGridView;
        private DevExpress.XtraGrid.GridControl m_availableBehaviorsGridControl;
        private DevExpress.XtraEditors.SimpleButton m_buttonAdd;
        private System.Windows.Forms.Panel panel1;

        #region Ctors

        /// <summary>
        /// InitializeComponent runs first so the controls exist. m_supportsNone and NoneBehavior
        /// are set before the available loop because ShouldSkipNonBehavior reads them.
        /// </summary>
        public AssignCategoryDialog( string currentCategoryName,
            IList allBehaviors, IList assignedBehaviors, object defaultBehavior,
            object noneBehavior, bool supportsNone )
        {
            InitializeComponent( );

            m_supportsNone = supportsNone;

			// NoneBehavior also sets m_defaultBehavior to the None wrapper, since
			// m_defaultBehavior is still null at this point; a non-null defaultBehavior below
			// replaces it.
			if ( noneBehavior != null )
			{
                NoneBehavior = noneBehavior;
			}
            if ( currentCategoryName != null )
			    m_currentSelectedCategoryName = currentCategoryName;

            // Replaces any default that NoneBehavior set above with a fresh wrapper built with the
            // two-argument constructor.
            if ( defaultBehavior != null )
			    m_defaultBehavior = new BehaviorUIObject( defaultBehavior, true );

			if ( allBehaviors != null )
			{
				foreach ( object o in allBehaviors )
				{
                    // Each raw object is wrapped before the skip check, but the wrapper is added
                    // only when the check passes.
                    BehaviorUIObject behavior = new BehaviorUIObject( o );
                    if ( false == ShouldSkipNonBehavior(o) )
                    {
                        m_availableBehaviors.Add( behavior );
                    }
				}
			}

			if ( assignedBehaviors != null )
			{
				foreach ( object o in assignedBehaviors )
				{
                    BehaviorUIObject behavior = new BehaviorUIObject( o );

                    // Assigned entries are new wrappers, distinct from m_defaultBehavior, so the
                    // match relies on BehaviorUIObject.Equals; a match gets its IsDefault flag
                    // set.
                    if ( null != m_defaultBehavior && m_defaultBehavior.Equals( behavior ) )
                    {
                        behavior.IsDefault = true;
                    }

					m_assignedBehaviors.Add( behavior );
				}
			}
            // Theme is applied last, after every control and list is in place.
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm( this );
        }

        /// <summary>
        /// Passes a null default, so the default can only come from noneBehavior through the
        /// NoneBehavior setter.
        /// </summary>
        public AssignCategoryDialog( string currentCatgegoryName, IList allBehaviors,
			IList assignedBehaviors, object noneBehavior, bool supportsNone )
            : this( currentCatgegoryName, allBehaviors, assignedBehaviors, null, noneBehavior, supportsNone )
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; if it is still empty when the dialog loads, the label is hidden.
        /// </summary>
        public string InstructionsText
        {
            set { m_instructionLabel.Text = value; }
        }

        public string AvailableListDescripton
        {
            set { m_availableListLabel.Text = value; }
        }

        public string AssignedListDescription
        {
            set { m_assignedListLabel.Text = value; }
        }

        /// <summary>
        /// Only takes effect if set before Load, since the caption is copied onto the column there.
        /// </summary>
        public string AvailableColumnCaption
        {
            set { m_availableColumnCaption = value; }
        }

        public string AssignedColumnCaption
        {
            set { m_assignedColumnCaption = value; }
        }

        /// <summary>
        /// Shows or hides the button at once, but column visibility and the automatic move of None
        /// into the assigned list read the field only in Load.
        /// </summary>
        public bool UseDefaultButton
        {
            set 
            {
                m_useDefaultButton = value;
                m_buttonDefault.Visible = m_useDefaultButton;
            }
        }

        /// <summary>
        /// Switches both grids between single and multiple row selection and changes the Add-enable
        /// rule in SetAddButtonState.
        /// </summary>
        public bool AllowMultiAssign
        {
            set
            {
                m_allowMultiAssign = value;
                m_availableBehaviorsGridView.OptionsSelection.MultiSelect = m_allowMultiAssign;
                m_assignedBehaviorsGridView.OptionsSelection.MultiSelect = m_allowMultiAssign;
            }
        }

        /// <summary>
        /// Reads the list bound by SetDataSource and unwraps each BehaviorUIObject into its
        /// Behavior, in the sorted order the assigned grid shows.
        /// </summary>
        public IList AssignedBehaviors
        {
            get
            {
                ArrayList behaviors = new ArrayList( );
                foreach ( BehaviorUIObject behavior in m_assignedBehaviorsGridControl.DataSource as List<BehaviorUIObject> )
                {
                    behaviors.Add( behavior.Behavior );
                }
                return behaviors;
            }
        }

        /// <summary>
        /// Returns null whenever the default button is off; otherwise returns the raw object inside
        /// the current default wrapper.
        /// </summary>
        public object DefaultBehavior
        {
            get
            {
                if (m_useDefaultButton == false)
                    return null;
                else                    
                    return m_defaultBehavior.Behavior;
            }
        }

        /// <summary>
        /// Wraps the value and makes it the default only if no default is set yet.
        /// </summary>
        private object NoneBehavior
        {
            set 
            { 
                m_noneBehavior = new BehaviorUIObject( value ); 
                if ( null == m_defaultBehavior)
                {
                    m_defaultBehavior = m_noneBehavior;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the list objects themselves rather than copies, which is why the click handlers
        /// mutate the lists and then call RefreshDataSource.
        /// </summary>
        private void SetDataSource( )
        {
            m_availableBehaviorsGridControl.DataSource = m_availableBehaviors;
            m_assignedBehaviorsGridControl.DataSource = m_assignedBehaviors;
        }

        /// <summary>
        /// Sets the respective grid's options. For example, the Available grid 
        /// should show only two columns - Behavior's name and description.
        /// </summary>
        private void SetGridColumnOptions( )
        {
            // Runs after SetDataSource, because the Columns collection it walks is filled from the
            // bound type; each guard skips a grid that has no columns.
            if (m_availableBehaviorsGridView.Columns.Count > 0)
            {
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in m_availableBehaviorsGridView.Columns)
                {
                    if ( 0 == string.Compare(column.FieldName, IsDefault_Column, true) ||
                        0 == string.Compare(column.FieldName, Behavior_Column, true) )
                    {
                        column.Visible = false;
                    }
                    else if (0 == string.Compare(column.FieldName, Name_Column, true) )
                    {
                        column.OptionsColumn.AllowEdit = false;
                        column.Caption = m_availableColumnCaption;
                    }
                }
            }

            if (m_assignedBehaviorsGridView.Columns.Count > 0)
            {
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in m_assignedBehaviorsGridView.Columns)
                {
                    if ( 0 == string.Compare(column.FieldName, Behavior_Column, true) )
                    {
                        column.Visible = false;
                    }
                    else if (0 == string.Compare(column.FieldName, IsDefault_Column, true))
                    {
                        column.Caption = string.Empty;
                        column.OptionsColumn.ShowCaption = false;
                        // The width equals the row height, which makes the icon cell square, and
                        // FixedWidth keeps it that size.
                        column.Width = m_assignedBehaviorsGridView.RowHeight;
                        column.OptionsColumn.AllowFocus = false;
                        column.OptionsColumn.FixedWidth = true;
                        // The icon column appears only when the default button is in use.
                        column.Visible = m_useDefaultButton;
                    }
                    else if (0 == string.Compare(column.FieldName, Name_Column, true))
                    {
                        column.OptionsColumn.AllowEdit = false;
                        column.Caption = m_assignedColumnCaption;
                    }
                }
            }
        }

        /// <summary>
        /// Worked case: available [A, B, None], assigned [], default button on, None supported. No
        /// assigned items, so the available list keeps all three; then None moves to the assigned
        /// list as its default, giving available [A, B] and assigned [None], and both lists are
        /// sorted.
        /// </summary>
        private void AdjustDataSource( )
        {
            //	Remove any behaviors that are already assigned
            m_availableBehaviors.RemoveAll( delegate( BehaviorUIObject behavior )
            {
                // Entries in the two lists are separate wrapper instances, so Contains depends on
                // BehaviorUIObject equality.
                return m_assignedBehaviors.Contains( behavior );
            } );

            // All four conditions must hold; otherwise an empty assigned list stays empty.
            if (m_useDefaultButton == true && m_assignedBehaviors.Count == 0 && m_noneBehavior != null && m_supportsNone)
            {
                // Remove matches by equality, so the available copy goes even though the
                // m_noneBehavior instance is the one added to the assigned list.
                m_availableBehaviors.Remove(m_noneBehavior);
                m_assignedBehaviors.Add(m_noneBehavior);
                m_noneBehavior.IsDefault = true;
                m_defaultBehavior = m_noneBehavior;
            }

            //	Sort the data sources
            m_availableBehaviors.Sort( m_behaviorCompare );
            m_assignedBehaviors.Sort( m_behaviorCompare );
        }

        /// <summary>
        /// If the right hand grid is empty after removing behaviors,
        /// None is moved to the right hand grid.
        /// </summary>
        private void ResetAssignedBehaviorGrid()
        {
            // Nothing to do when there is neither a None item to fall back on nor any assigned
            // item left.
            if (m_noneBehavior == null && m_assignedBehaviors.Count == 0)
            {
                return;
            }
            if (m_assignedBehaviors.Count == 0)
            {
                // None comes back only if it sits in the available list; when None is unsupported
                // it was filtered out in the constructor, so the assigned list stays empty.
                if (m_availableBehaviors.Contains(m_noneBehavior))
                {
                    m_availableBehaviors.Remove(m_noneBehavior);
                    m_noneBehavior.IsDefault = true;
                    m_defaultBehavior = m_noneBehavior;
                    m_assignedBehaviors.Add(m_noneBehavior);
                }
            }
            else if (m_defaultBehavior == null)
            {
                // Index 0 is taken before the caller re-sorts. Example: assigned [A (default), B],
                // remove A, and B becomes the new default.
                m_assignedBehaviors[0].IsDefault = true;
                m_defaultBehavior = m_assignedBehaviors[0];
            }
        }
        
        /// <summary>
        /// Compares the raw object with the unwrapped None value; true only when None is
        /// unsupported and a None object was given.
        /// </summary>
        private bool ShouldSkipNonBehavior(object behavior)
        {
            return (!m_supportsNone && m_noneBehavior != null && behavior.Equals(m_noneBehavior.Behavior));
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Order matters: AdjustDataSource reconciles the lists before SetDataSource binds them,
        /// column options need the columns that binding creates, and the button states read the
        /// grids' selection last.
        /// </summary>
        private void AssignCategoryDialog_Load( object sender, System.EventArgs e )
        {
            if ( StringUtils.IsNullOrEmpty( m_instructionLabel.Text ) )
            {
                m_instructionLabel.Visible = false;
            }

			//	Add the images - default (used) vs. default (not used)
            m_defaultImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.small_default));
            // Image index 0 is the default marker and index 1 is blank; CustomDrawCell picks
            // between them by these positions.
            m_defaultImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.blank));

            AdjustDataSource( );
            SetDataSource( );
            SetGridColumnOptions( );

            // The title from resources serves as a prefix to the category name.
            this.Text += m_currentSelectedCategoryName;

            SetAddButtonState( );
            SetRemoveButtonState( );
        }

        private void m_buttonAdd_Click( object sender, System.EventArgs e )
        {
            // The focused row is remembered so focus can stay at about the same position. Example:
            // focus at row 4, two rows moved out, three remain, and focus is clamped to row 2.
            int selectedRow = m_availableBehaviorsGridView.FocusedRowHandle;
            List<BehaviorUIObject> behaviorsToAdd = new List<BehaviorUIObject>( );

			// Rows are collected first and moved afterwards; removing items inside this loop would
			// shift the row handles still to be read.
			int[] selectedRows = m_availableBehaviorsGridView.GetSelectedRows( );
			BehaviorUIObject behavior = null;
			for ( int ndx = 0; ndx < selectedRows.Length; ++ndx )
			{
                behavior = m_availableBehaviorsGridView.GetRow( selectedRows[ ndx ] ) as BehaviorUIObject;
				if ( behavior != null )
				{
                    // A moved item never arrives in the assigned list already flagged as default.
                    behavior.IsDefault = false;
					behaviorsToAdd.Add( behavior );
				}
			}

            foreach ( BehaviorUIObject newBehavior in behaviorsToAdd )
            {
                m_availableBehaviors.Remove( newBehavior );
                m_assignedBehaviors.Add( newBehavior );
            }

            //	Sort the data sources
            m_assignedBehaviors.Sort( m_behaviorCompare );
            m_availableBehaviors.Sort( m_behaviorCompare );

            // Required because the bound lists were changed in place.
            m_availableBehaviorsGridControl.RefreshDataSource();
            m_assignedBehaviorsGridControl.RefreshDataSource();

            if (m_availableBehaviorsGridView.RowCount >= 0)
            {
                m_availableBehaviorsGridView.ClearSelection();
                selectedRow = (selectedRow > (m_availableBehaviorsGridView.RowCount - 1)) ? (m_availableBehaviorsGridView.RowCount - 1) : selectedRow;
                m_availableBehaviorsGridView.FocusedRowHandle = selectedRow;
                m_availableBehaviorsGridView.SelectRow(selectedRow);
            }
            if (m_assignedBehaviorsGridView.RowCount >= 0)
            {
                m_assignedBehaviorsGridView.ClearSelection();
                // Focus and selection in the assigned grid go back to its first row.
                m_assignedBehaviorsGridView.FocusedRowHandle = 0;
                m_assignedBehaviorsGridView.SelectRow(0);
            }


            SetRemoveButtonState( );
            SetAddButtonState( );
        }

        private void m_buttonRemove_Click( object sender, System.EventArgs e )
        {
            // Mirror of Add: selected rows are gathered first, then moved, with focus clamped to
            // the shortened grid.
            int selectedRow = m_assignedBehaviorsGridView.FocusedRowHandle;
            List<BehaviorUIObject> behaviorsToRemove = new List<BehaviorUIObject>( );

			int[] selectedRows = m_assignedBehaviorsGridView.GetSelectedRows( );
			BehaviorUIObject behavior = null;
			for ( int ndx = 0; ndx < selectedRows.Length; ++ndx )
			{
                behavior = m_assignedBehaviorsGridView.GetRow( selectedRows[ ndx ] ) as BehaviorUIObject;
				if ( behavior != null )
				{
                    // Removing the default row clears m_defaultBehavior so that
                    // ResetAssignedBehaviorGrid can choose a replacement.
                    if (behavior.IsDefault)
                    {
                        m_defaultBehavior = null;
                    }
                    behavior.IsDefault = false;
					behaviorsToRemove.Add( behavior );
				}
			}

            foreach ( BehaviorUIObject newBehavior in behaviorsToRemove )
            {
                m_assignedBehaviors.Remove( newBehavior );
                m_availableBehaviors.Add( newBehavior );
            }

            // Replacement of the default, or the fallback to None, happens only when defaults are
            // in use, and before the sort.
            if ( m_useDefaultButton )
            {
                ResetAssignedBehaviorGrid();
            }

            //	Sort the data sources
            m_assignedBehaviors.Sort( m_behaviorCompare );
            m_availableBehaviors.Sort( m_behaviorCompare );

            m_availableBehaviorsGridControl.RefreshDataSource();
            m_assignedBehaviorsGridControl.RefreshDataSource();

            if (m_assignedBehaviorsGridView.RowCount >= 0)
            {
                selectedRow = (selectedRow > (m_assignedBehaviorsGridView.RowCount - 1)) ? (m_assignedBehaviorsGridView.RowCount - 1) : selectedRow;

                m_assignedBehaviorsGridView.ClearSelection();
                m_assignedBehaviorsGridView.FocusedRowHandle = selectedRow;
                m_assignedBehaviorsGridView.SelectRow(selectedRow);
            }
            if (m_availableBehaviorsGridView.RowCount >= 0)
            {
                m_availableBehaviorsGridView.ClearSelection();
                m_availableBehaviorsGridView.FocusedRowHandle = 0;
                m_availableBehaviorsGridView.SelectRow(0);
            }

            SetAddButtonState( );
            SetRemoveButtonState( );
        }
        
        private void m_buttonDefault_Click( object sender, System.EventArgs e )
        {
            foreach ( BehaviorUIObject behavior in m_assignedBehaviors )
            {
                behavior.IsDefault = false;
            }
            int selectedRow = m_assignedBehaviorsGridView.FocusedRowHandle;
            // FocusedRowHandle is used as a list index; this holds because grid sorting is
            // disabled and the grid shows the list in its own order.
            m_assignedBehaviors[selectedRow].IsDefault = true;
            m_defaultBehavior = m_assignedBehaviors[selectedRow];
            m_assignedBehaviorsGridControl.RefreshDataSource();

            // Recomputed so the Default button turns off now that the focused row is the default.
            SetRemoveButtonState();
        }

        private void SetAddButtonState( )
		{
			bool addButtonState = false;
            if (m_allowMultiAssign)
            {
                addButtonState = m_availableBehaviorsGridView.SelectedRowsCount > 0;
            }
            else
            {
                // Example with single assign: assigned empty and one row selected enables Add;
                // once one item is assigned, Add stays disabled.
                addButtonState = m_assignedBehaviors != null && m_assignedBehaviors.Count == 0 && m_availableBehaviorsGridView.SelectedRowsCount == 1;
            }
            m_buttonAdd.Enabled = addButtonState;
		}

        private void SetRemoveButtonState( )
		{
			bool removeButtonState = true;
            int selectedRows = m_assignedBehaviorsGridView.SelectedRowsCount;

            // With defaults in use and one assigned item, Remove is disabled if that item is None
            // or if None is unsupported, so the list never empties.
            if ( m_useDefaultButton && m_assignedBehaviors.Count == 1 )
            {
                if ((m_noneBehavior != null && m_noneBehavior.Equals(m_assignedBehaviors[0])) || m_supportsNone == false)
                    removeButtonState = false;
            }
            else if ( selectedRows <= 0 )
            {
                removeButtonState = false;
            }
            else if ( selectedRows == m_assignedBehaviorsGridView.RowCount && !m_supportsNone && m_useDefaultButton )
            {
                removeButtonState = false;
            }

			m_buttonRemove.Enabled = removeButtonState;

			// Default is enabled only for a single selected row that is not already the default.
			if ( m_useDefaultButton && m_assignedBehaviorsGridView.SelectedRowsCount == 1 )
			{
				int selectedRow = m_assignedBehaviorsGridView.GetSelectedRows( )[ 0 ];
				BehaviorUIObject behavior = m_assignedBehaviorsGridView.GetRow( selectedRow ) as BehaviorUIObject;
				if ( behavior.IsDefault )
				{
					m_buttonDefault.Enabled = false;
				}
				else
				{
					m_buttonDefault.Enabled = true;
				}
			}
			else
			{
				m_buttonDefault.Enabled = false;
			}

			// Any selected row equal to None disables Remove, overriding the result above.
			if ( m_supportsNone && m_noneBehavior != null )
			{
				int[ ] selectedRowHandles = m_assignedBehaviorsGridView.GetSelectedRows( );
				BehaviorUIObject behavior = null;
				for ( int ndx = 0; ndx < selectedRowHandles.Length; ++ndx )
				{
                    behavior = m_assignedBehaviorsGridView.GetRow( selectedRowHandles[ ndx ] ) as BehaviorUIObject;
					if ( behavior != null )
					{
						if ( m_noneBehavior.Equals( behavior )  )
						{
							m_buttonRemove.Enabled = false;
							break;
						}
					}
				}
			}
        }


        private void m_assignedBehaviorsGridView_CustomDrawCell( object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e )
        {
            try
            {
                if (IsDefault_Column == e.Column.FieldName)
                {
                    // RowHandle indexes the list directly, relying on the unsorted grid order;
                    // e.Handled stops the grid from drawing its own content for this cell.
                    if (m_assignedBehaviors[e.RowHandle].IsDefault)
                    {
                        e.Graphics.DrawImage(m_defaultImageList.Images[0], new Rectangle(e.Bounds.Left, e.Bounds.Top, m_defaultImageList.Images[0].Size.Width, m_defaultImageList.Images[0].Size.Height));
                        e.Handled = true;
                    }
                    else
                    {
                        e.Graphics.DrawImage(m_defaultImageList.Images[1], new Rectangle(e.Bounds.Left, e.Bounds.Top, m_defaultImageList.Images[1].Size.Width, m_defaultImageList.Images[1].Size.Height));
                        e.Handled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors raised while painting are shown to the user instead of leaving this
                // handler.
                Library.ShowError(exception, null);
            }
        }

        private void m_assignedBehaviorsGridControl_DoubleClick(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            if (mouseArgs == null)
                return;
            // The hit test limits the action to double-clicks on a data row rather than headers or
            // empty space.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = m_assignedBehaviorsGridView.CalcHitInfo(new Point(mouseArgs.X, mouseArgs.Y));
            if (!hitInfo.InRow)
            {
                return;
            }
            else
            {
                BehaviorUIObject behavior = m_assignedBehaviors[m_assignedBehaviorsGridView.FocusedRowHandle];
                if (behavior == null)
                {
                    return;
                }
                // Makes the double-clicked row the default, as the Default button does; this
                // handler does not check m_useDefaultButton.
                foreach (BehaviorUIObject obj in m_assignedBehaviors)
                {
                    obj.IsDefault = false;
                }
                behavior.IsDefault = true;
                m_defaultBehavior = behavior;
                m_assignedBehaviorsGridControl.RefreshDataSource();

                SetRemoveButtonState();
            }
        }

        private void m_availableBehaviorsGridControl_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // A drop changes data only if the drag began in the other grid; both flags are cleared
            // in every case.
            if (!m_assignedBehaviorGridDrag)
            {
                m_availableBehaviorGridDrag = false;
                m_assignedBehaviorGridDrag = false;
            }
            else
            {
                m_buttonRemove_Click(this, null);
                m_availableBehaviorGridDrag = false;
                m_assignedBehaviorGridDrag = false;
            }
        }

        private void m_assignedBehaviorsGridControl_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // A drop from the available grid runs the Add handler, which moves the current
            // selection, not the dragged payload.
            if (!m_availableBehaviorGridDrag)
            {
                m_assignedBehaviorGridDrag = false;
                m_availableBehaviorGridDrag = false;
            }
            else
            {
                m_buttonAdd_Click(this, null);
                m_availableBehaviorGridDrag = false;
                m_assignedBehaviorGridDrag = false;
            }
        }

        private void m_assignedBehaviorsGridControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Every drag over the grid shows a move effect; the drag flags decide in DragDrop
            // whether anything moves.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        private void m_availableBehaviorsGridControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        private void m_availableBehaviorsGridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            
            // No drag starts unless Add would be allowed, so drag-drop follows the same rules as
            // the button.
            if (!m_buttonAdd.Enabled)
                return;

            // The flags are set before DoDragDrop, because that call blocks until the drop
            // finishes and the drop handler reads them.
            m_availableBehaviorGridDrag = true;
            m_assignedBehaviorGridDrag = false;
            try
            {
                m_availableBehaviorsGridControl.DoDragDrop(m_availableBehaviorsGridView.GetRow(m_availableBehaviorsGridView.FocusedRowHandle), DragDropEffects.All);
            }
            catch (System.Exception)
            {
                // A failed drag clears its flag, so a later drop is not taken as coming from this
                // grid.
                m_availableBehaviorGridDrag = false;
            }

        }

        private void m_assignedBehaviorsGridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Dragging out of the assigned grid obeys the same enable rules as the Remove button.
            if (!m_buttonRemove.Enabled)
                return;

            m_assignedBehaviorGridDrag = true;
            m_availableBehaviorGridDrag = false;
            try
            {
                m_assignedBehaviorsGridControl.DoDragDrop(m_assignedBehaviorsGridView.GetRow(m_assignedBehaviorsGridView.FocusedRowHandle), DragDropEffects.All);
            }
            catch (System.Exception)
            {
                m_assignedBehaviorGridDrag = false;
            }

        }

        /// <summary>
        /// Add availability depends only on the available grid's selection and the single-assign
        /// rule.
        /// </summary>
        private void m_availableBehaviorsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
            SetAddButtonState();
        }

        /// <summary>
        /// Recomputes both Remove and Default, since both depend on the assigned selection.
        /// </summary>
        private void m_assignedBehaviorsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			SetRemoveButtonState( );
		}

        private void m_buttonHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void m_availableBehaviorsGridControl_DoubleClick(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            if (mouseArgs == null)
                return;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = m_availableBehaviorsGridView.CalcHitInfo(new Point(mouseArgs.X, mouseArgs.Y));
            if (!hitInfo.InRow)
            {
                return;
            }
            else
            {
                // Checks the Add enable state so the single-assign rule holds; Add then moves
                // every selected row, not only the clicked one.
                BehaviorUIObject behavior = m_availableBehaviors[m_availableBehaviorsGridView.FocusedRowHandle];
                if (behavior == null)
                {
                    return;
                }
                if (!m_buttonAdd.Enabled)
                {
                    return;
                }
                m_buttonAdd_Click(sender, e);
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposing the container also disposes the image list, which was created with it as
        /// owner.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Layout comes from resources. Both grids accept drops, and their sorting is turned off,
        /// which keeps row handles equal to list indices for the index lookups in this class.
        /// </summary>
        private void InitializeComponent( )
        {
            this.components = new System.ComponentModel.Container( );
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AssignCategoryDialog ) );
            this.m_buttonHelp = new DevExpress.XtraEditors.SimpleButton( );
            this.m_buttonCancel = new DevExpress.XtraEditors.SimpleButton( );
            this.m_buttonOK = new DevExpress.XtraEditors.SimpleButton( );
            this.m_availableListLabel = new System.Windows.Forms.Label( );
            this.m_assignedListLabel = new System.Windows.Forms.Label( );
            this.m_buttonRemove = new DevExpress.XtraEditors.SimpleButton( );
            this.m_buttonDefault = new DevExpress.XtraEditors.SimpleButton( );
            this.m_defaultImageList = new System.Windows.Forms.ImageList( this.components );
            this.m_instructionLabel = new System.Windows.Forms.Label( );
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel( );
            this.m_assignedBehaviorsGridControl = new DevExpress.XtraGrid.GridControl( );
            this.m_assignedBehaviorsGridView = new DevExpress.XtraGrid.Views.Grid.GridView( );
            this.panel1 = new System.Windows.Forms.Panel( );
            this.m_buttonAdd = new DevExpress.XtraEditors.SimpleButton( );
            this.m_availableBehaviorsGridControl = new DevExpress.XtraGrid.GridControl( );
            this.m_availableBehaviorsGridView = new DevExpress.XtraGrid.Views.Grid.GridView( );
            this.tableLayoutPanel1.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_assignedBehaviorsGridControl ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_assignedBehaviorsGridView ) ).BeginInit( );
            this.panel1.SuspendLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_availableBehaviorsGridControl ) ).BeginInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_availableBehaviorsGridView ) ).BeginInit( );
            this.SuspendLayout( );
            // 
            // m_buttonHelp
            // 
            resources.ApplyResources( this.m_buttonHelp, "m_buttonHelp" );
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_helpProviderDialog.SetShowHelp( this.m_buttonHelp, ( (bool)( resources.GetObject( "m_buttonHelp.ShowHelp" ) ) ) );
            this.m_buttonHelp.Click += new System.EventHandler( this.m_buttonHelp_Click );
            // 
            // m_buttonCancel
            // 
            resources.ApplyResources( this.m_buttonCancel, "m_buttonCancel" );
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Name = "m_buttonCancel";
            // 
            // m_buttonOK
            // 
            resources.ApplyResources( this.m_buttonOK, "m_buttonOK" );
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Name = "m_buttonOK";
            // 
            // m_availableListLabel
            // 
            resources.ApplyResources( this.m_availableListLabel, "m_availableListLabel" );
            this.m_availableListLabel.Name = "m_availableListLabel";
            // 
            // m_assignedListLabel
            // 
            resources.ApplyResources( this.m_assignedListLabel, "m_assignedListLabel" );
            this.m_assignedListLabel.Name = "m_assignedListLabel";
            // 
            // m_buttonRemove
            // 
            resources.ApplyResources( this.m_buttonRemove, "m_buttonRemove" );
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.Click += new System.EventHandler( this.m_buttonRemove_Click );
            // 
            // m_buttonDefault
            // 
            resources.ApplyResources( this.m_buttonDefault, "m_buttonDefault" );
            this.m_buttonDefault.Name = "m_buttonDefault";
            this.m_buttonDefault.Click += new System.EventHandler( this.m_buttonDefault_Click );
            // 
            // m_defaultImageList
            // 
            this.m_defaultImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources( this.m_defaultImageList, "m_defaultImageList" );
            this.m_defaultImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_instructionLabel
            // 
            resources.ApplyResources( this.m_instructionLabel, "m_instructionLabel" );
            this.tableLayoutPanel1.SetColumnSpan( this.m_instructionLabel, 3 );
            this.m_instructionLabel.Name = "m_instructionLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
            this.tableLayoutPanel1.Controls.Add( this.m_instructionLabel, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.m_availableListLabel, 0, 2 );
            this.tableLayoutPanel1.Controls.Add( this.m_assignedBehaviorsGridControl, 2, 3 );
            this.tableLayoutPanel1.Controls.Add( this.m_assignedListLabel, 2, 2 );
            this.tableLayoutPanel1.Controls.Add( this.panel1, 1, 3 );
            this.tableLayoutPanel1.Controls.Add( this.m_availableBehaviorsGridControl, 0, 3 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_assignedBehaviorsGridControl
            // 
            this.m_assignedBehaviorsGridControl.AllowDrop = true;
            resources.ApplyResources( this.m_assignedBehaviorsGridControl, "m_assignedBehaviorsGridControl" );
            this.m_assignedBehaviorsGridControl.MainView = this.m_assignedBehaviorsGridView;
            this.m_assignedBehaviorsGridControl.Name = "m_assignedBehaviorsGridControl";
            this.m_helpProviderDialog.SetShowHelp( this.m_assignedBehaviorsGridControl, ( (bool)( resources.GetObject( "m_assignedBehaviorsGridControl.ShowHelp" ) ) ) );
            this.m_assignedBehaviorsGridControl.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[ ] {
            this.m_assignedBehaviorsGridView} );
            this.m_assignedBehaviorsGridControl.DragDrop += new System.Windows.Forms.DragEventHandler( this.m_assignedBehaviorsGridControl_DragDrop );
            this.m_assignedBehaviorsGridControl.DragEnter += new System.Windows.Forms.DragEventHandler( this.m_assignedBehaviorsGridControl_DragEnter );
            this.m_assignedBehaviorsGridControl.DoubleClick += new System.EventHandler( this.m_assignedBehaviorsGridControl_DoubleClick );
            this.m_assignedBehaviorsGridControl.MouseMove += new System.Windows.Forms.MouseEventHandler( this.m_assignedBehaviorsGridControl_MouseMove );
            // 
            // m_assignedBehaviorsGridView
            // 
            this.m_assignedBehaviorsGridView.GridControl = this.m_assignedBehaviorsGridControl;
            this.m_assignedBehaviorsGridView.Name = "m_assignedBehaviorsGridView";
            this.m_assignedBehaviorsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_assignedBehaviorsGridView.OptionsCustomization.AllowColumnResizing = false;
            this.m_assignedBehaviorsGridView.OptionsCustomization.AllowFilter = false;
            this.m_assignedBehaviorsGridView.OptionsCustomization.AllowGroup = false;
            this.m_assignedBehaviorsGridView.OptionsCustomization.AllowSort = false;
            this.m_assignedBehaviorsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_assignedBehaviorsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_assignedBehaviorsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_assignedBehaviorsGridView.OptionsNavigation.UseTabKey = false;
            this.m_assignedBehaviorsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_assignedBehaviorsGridView.OptionsSelection.MultiSelect = true;
            this.m_assignedBehaviorsGridView.OptionsView.ShowGroupPanel = false;
            this.m_assignedBehaviorsGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler( this.m_assignedBehaviorsGridView_CustomDrawCell );
            this.m_assignedBehaviorsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler( this.m_assignedBehaviorsGridView_SelectionChanged );
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.m_buttonAdd );
            this.panel1.Controls.Add( this.m_buttonRemove );
            this.panel1.Controls.Add( this.m_buttonDefault );
            resources.ApplyResources( this.panel1, "panel1" );
            this.panel1.Name = "panel1";
            // 
            // m_buttonAdd
            // 
            resources.ApplyResources( this.m_buttonAdd, "m_buttonAdd" );
            this.m_buttonAdd.Name = "m_buttonAdd";
            this.m_helpProviderDialog.SetShowHelp( this.m_buttonAdd, ( (bool)( resources.GetObject( "m_buttonAdd.ShowHelp" ) ) ) );
            this.m_buttonAdd.Click += new System.EventHandler( this.m_buttonAdd_Click );
            // 
            // m_availableBehaviorsGridControl
            // 
            this.m_availableBehaviorsGridControl.AllowDrop = true;
            resources.ApplyResources( this.m_availableBehaviorsGridControl, "m_availableBehaviorsGridControl" );
            this.m_availableBehaviorsGridControl.MainView = this.m_availableBehaviorsGridView;
            this.m_availableBehaviorsGridControl.Name = "m_availableBehaviorsGridControl";
            this.m_helpProviderDialog.SetShowHelp( this.m_availableBehaviorsGridControl, ( (bool)( resources.GetObject( "m_availableBehaviorsGridControl.ShowHelp" ) ) ) );
            this.m_availableBehaviorsGridControl.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[ ] {
            this.m_availableBehaviorsGridView} );
            this.m_availableBehaviorsGridControl.DragDrop += new System.Windows.Forms.DragEventHandler( this.m_availableBehaviorsGridControl_DragDrop );
            this.m_availableBehaviorsGridControl.DragEnter += new System.Windows.Forms.DragEventHandler( this.m_availableBehaviorsGridControl_DragEnter );
            this.m_availableBehaviorsGridControl.DoubleClick += new System.EventHandler( this.m_availableBehaviorsGridControl_DoubleClick );
            this.m_availableBehaviorsGridControl.MouseMove += new System.Windows.Forms.MouseEventHandler( this.m_availableBehaviorsGridControl_MouseMove );
            // 
            // m_availableBehaviorsGridView
            // 
            this.m_availableBehaviorsGridView.GridControl = this.m_availableBehaviorsGridControl;
            this.m_availableBehaviorsGridView.Name = "m_availableBehaviorsGridView";
            this.m_availableBehaviorsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_availableBehaviorsGridView.OptionsCustomization.AllowFilter = false;
            this.m_availableBehaviorsGridView.OptionsCustomization.AllowGroup = false;
            this.m_availableBehaviorsGridView.OptionsCustomization.AllowSort = false;
            this.m_availableBehaviorsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_availableBehaviorsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_availableBehaviorsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_availableBehaviorsGridView.OptionsNavigation.UseTabKey = false;
            this.m_availableBehaviorsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_availableBehaviorsGridView.OptionsSelection.MultiSelect = true;
            this.m_availableBehaviorsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_availableBehaviorsGridView.OptionsView.ShowGroupPanel = false;
            this.m_availableBehaviorsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler( this.m_availableBehaviorsGridView_SelectionChanged );
            // 
            // AssignCategoryDialog
            // 
            this.AcceptButton = this.m_buttonOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.Controls.Add( this.m_buttonHelp );
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Controls.Add( this.m_buttonCancel );
            this.Controls.Add( this.m_buttonOK );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_rev_assignCategory.htm";
            this.m_helpProviderDialog.SetHelpKeyword( this, resources.GetString( "$this.HelpKeyword" ) );
            this.m_helpProviderDialog.SetHelpNavigator( this, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "$this.HelpNavigator" ) ) ) );
            this.Name = "AssignCategoryDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp( this, ( (bool)( resources.GetObject( "$this.ShowHelp" ) ) ) );
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler( this.AssignCategoryDialog_Load );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_assignedBehaviorsGridControl ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_assignedBehaviorsGridView ) ).EndInit( );
            this.panel1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.m_availableBehaviorsGridControl ) ).EndInit( );
            ( (System.ComponentModel.ISupportInitialize)( this.m_availableBehaviorsGridView ) ).EndInit( );
            this.ResumeLayout( false );
        }

        #endregion
    }
}
