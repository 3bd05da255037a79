/*
 * Edits one revision scheme: a four-row table of delimiter and primary, secondary and tertiary
 * format names bound to the values grid, a list of the repository's scheme formats with new, copy,
 * edit and delete buttons, a preview, and a comments tab. SetData must run first, because the
 * repository and scheme fields stay null until then and most handlers and the RevisionScheme
 * getter use them. Format create, copy, edit and delete work is handed to subscribers of
 * OnExecuteSchemeFormat and OnDeleteSchemeFormat, and the control refreshes its grids, focus and
 * preview only when the subscriber sets IsExecuteSuccess. Values picked in the grid stay in the
 * table until the RevisionScheme getter writes them back into the scheme object.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using RC = Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Currency; //impl
using Autodesk.DataManagement.Client.Framework.Forms; //impl
using Autodesk.DataManagement.Client.Framework.Forms.Controls; //impl
using CC = Connectivity.Common.Utils;


namespace Connectivity.Explorer.DocumentPS.Admin
{	

    /// <summary>
	/// RevisionSchemeDetailsControl
    /// </summary>

    public partial class RevisionSchemeDetailsControl : DevExpress.XtraEditors.XtraUserControl
    {        
        #region Attribute
        /// <summary>
        /// Column names of the values table; the designer binds m_typeColumn and m_valueColumn to
        /// the same strings, so the two must change together or the grid loses its binding.
        /// </summary>
        private const string TYPE = "TYPE";
        private const string VALUE = "VALUE";
        /// <summary>
        /// Scheme being shown; set by SetData and changed in place by the RevisionScheme getter,
        /// which returns this same object.
        /// </summary>
        private RC.RevisionScheme m_revisionScheme;
        private bool m_isReadOnly = false;
        /// <summary>
        /// Always holds four rows in fixed order, 0 delimiter, 1 primary, 2 secondary, 3 tertiary
        /// format name; many methods index rows by these positions.
        /// </summary>
        private DataTable m_revisionSchemeValuesTable = null;        
        /// <summary>
        /// IDs the repository reports as in use, read once in SetData; edit and delete refuse any
        /// format whose ID is in this list.
        /// </summary>
        private List<long> m_inUsedSchemeFormatIds = null;
        /// <summary>
        /// Only ever set to true here, after a successful add, copy, edit or delete of a format.
        /// </summary>
        private bool m_isSchemeFormatsChanged = false;
        /// <summary>
        /// Supplies the format list, name lookups, list indexes and in-use IDs; null until SetData.
        /// </summary>
        private Explorer.DocumentPS.Objects.RevisionRepository m_repository = null;
        #endregion Attribute

        #region Construct
        /// <summary>
        /// Subscribers show the actual create, copy or edit dialog and report the outcome through
        /// the event args.
        /// </summary>
        public event ExecuteSchemeFormatEventHander OnExecuteSchemeFormat;
        public event DeleteSchemeFormatEventHander OnDeleteSchemeFormat;
        public event EventHandler CommentsChanged;

        /// <summary>
        /// InitializeData must follow InitializeComponent because it binds the grid the designer
        /// code creates.
        /// </summary>
        public RevisionSchemeDetailsControl()
        {
            InitializeComponent();
            InitializeData();
            this.Load += new EventHandler(RevisionSchemeDetailsControl_Load);
        }

        /// <summary>
        /// Images assigned here replace the ones set in the designer code, and the comment events
        /// are hooked only once the control loads.
        /// </summary>
        private void RevisionSchemeDetailsControl_Load(object sender, EventArgs e)
        {
            m_schemeFormatToolBar.Renderer = new CustomToolStripSystemRenderer();
            m_commentTabControl.AddCommentDlgHelpKeyword = "ID_BEHAVIORSADDCOMMENTSREVISION.htm";
            m_commentTabControl.OnAddComment += m_commentTabControl_OnAddComment;
            m_commentTabControl.OnEditComment += m_commentTabControl_OnEditComment;
            m_deleteFormatButton.Image = Explorer.Framework.FrameworkImages.GetImage(Framework.FrameworkImages.ImageIds16.Delete);
            m_newFormatButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
            m_copyFormatButton.Image = Explorer.Framework.FrameworkImages.GetImage(Framework.FrameworkImages.ImageIds16.Copy);
            m_editFormatButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
        }

        ///  <summary>
		/// The revision scheme data.
		///  </summary>
        public RC.RevisionScheme RevisionScheme
        {
            // Reads the table by row position and turns format names back into IDs. For example,
            // if row 1 holds a name whose format has ID 7, PrimarySchmFormatID becomes 7; if no
            // format matches, the previous ID is kept.
            get
            {
                m_revisionScheme.Delimiter = m_revisionSchemeValuesTable.Rows[0][VALUE] as string;
                string primaryFormatName = m_revisionSchemeValuesTable.Rows[1][VALUE] as string;
                string secondaryFormatName = m_revisionSchemeValuesTable.Rows[2][VALUE] as string;
                string tertiaryFormatName = m_revisionSchemeValuesTable.Rows[3][VALUE] as string;
                m_revisionScheme.PrimarySchmFormatID = GetFormatIdByName(primaryFormatName, m_revisionScheme.PrimarySchmFormatID);
                m_revisionScheme.SecondarySchmFormatID = GetFormatIdByName(secondaryFormatName, m_revisionScheme.SecondarySchmFormatID);
                m_revisionScheme.TertiarySchmFormatID = GetFormatIdByName(tertiaryFormatName, m_revisionScheme.TertiarySchmFormatID);
                // Comments are replaced by the comment control's current list, so the returned
                // scheme reflects edits made on the comments tab.
                m_revisionScheme.Comments.Clear();
                m_revisionScheme.Comments.AddRange(m_commentTabControl.NewCommentList);
                return m_revisionScheme;
            }
        }

        /// <summary>
        /// The revision scheme detail control is read only or not.
        /// </summary>
        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
            set { m_isReadOnly = value; }
        }

        /// <summary>
        /// The list of scheme formats is changed or not.
        /// </summary>
        public bool SchemeFormatListIsChange
        {
            get { return m_isSchemeFormatsChanged; }
        }
        #endregion Construct

        #region Events
        /// <summary>
        /// Wired to ShowingEditor, which fires before the editor opens. One combo repository item
        /// serves every row, so its items are rebuilt each time for the focused row.
        /// </summary>
        private void m_schemeValuesGridView_ShownEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_schemeValuesGridView.FocusedColumn == m_valueColumn)
            {
                if (m_revisionSchemeRepositoryItemComboBox.Items.Count > 0)
                {
                    m_revisionSchemeRepositoryItemComboBox.Items.Clear();
                }
                // Row handle equals table row index here because sorting, grouping and filtering
                // are switched off for this view in the designer code.
                switch (m_schemeValuesGridView.FocusedRowHandle)
                {
                    case 0:
                        m_revisionSchemeRepositoryItemComboBox.Items.AddRange(RC.RevisionScheme.ValidDelimiters);
                        break;
                    case 1:
                    case 2:
                    case 3:
                        m_revisionSchemeRepositoryItemComboBox.Items.AddRange(m_repository.AllSchemeFormatNames);
                        break;
                    default:
                        break;
                }
            }
        }

        private void m_schemeFormatView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetButtonStatus();
        }

        /// <summary>
        /// Sender is the in-place ComboBoxEdit, not the repository item. The choice is written to
        /// the focused table row at once, so the preview updates before the cell edit is committed.
        /// </summary>
        private void m_RevisionSchemeRepositoryItemComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit edit = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (edit != null)
            {
                int index = m_schemeValuesGridView.FocusedRowHandle;
                m_revisionSchemeValuesTable.Rows[index][VALUE] = edit.SelectedItem.ToString();
                SetPreview();
            }
        }

        /// <summary>
        /// Rebuilds the selected tab's content under a wait cursor.
        /// </summary>
        private void m_schemeTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (new ControlCursorChanger(Cursors.WaitCursor, this))
            {
                SetTabPages();
            }
        }

        /// <summary>
        /// Shared click handler for the new, copy and edit buttons; it does nothing when no one
        /// subscribes to OnExecuteSchemeFormat.
        /// </summary>
        private void m_executeSchemeFormatButton_Click(object sender, EventArgs e)
        {
            if (OnExecuteSchemeFormat == null)
            {
                return;
            }

            RC.SchemeFormat schemeFormat = null;
            SchemeFormatEventArgs args = null;
            string oldFormatName = string.Empty;
            ToolStripItem toolItem = sender as ToolStripItem;
            if (toolItem == null)
            {
                return;
            }
            // The Tag strings must match the ones the designer code assigns to the buttons.
            string tag = toolItem.Tag.ToString().Trim();
            switch (tag)
            {
                case "new":
                    schemeFormat = new RC.SchemeFormat();
                    args = new SchemeFormatEventArgs(schemeFormat, DialogUsageOption.Create);
                    break;
                case "copy":
                    schemeFormat = m_schemeFormatView.GetRow(m_schemeFormatView.FocusedRowHandle) as RC.SchemeFormat;
                    if (schemeFormat == null)
                    {
                        return;
                    }
                    // The copy is a new object built from the focused format, and its ID is set to
                    // -1 so it does not carry the source format's ID.
                    schemeFormat = new RC.SchemeFormat(schemeFormat);
                    schemeFormat.ID = -1;
                    args = new SchemeFormatEventArgs(schemeFormat, DialogUsageOption.Copy);
                    break;
                case "edit":
                    schemeFormat = m_schemeFormatView.GetRow(m_schemeFormatView.FocusedRowHandle) as RC.SchemeFormat;
                    if (schemeFormat == null)
                    {
                        return;
                    }
                    // In-use formats cannot be edited; the error names the format and no event is
                    // raised.
                    if (m_inUsedSchemeFormatIds.Contains(schemeFormat.ID))
                    {
                        Library.ShowError(String.Format(Resource.EditSchemeFormatInUseError,
                            schemeFormat.Name), Resource.EditSchemeFormatInUseErrorTitle);
                        return;
                    }
                    // The old name is kept because the handler may rename the format, and
                    // EditSchemeFormat uses it to find table rows that still refer to the old
                    // name.
                    oldFormatName = schemeFormat.Name;                    
                    args = new SchemeFormatEventArgs(schemeFormat, DialogUsageOption.Edit);
                    break;
                default:
                    break;
            }
            OnExecuteSchemeFormat(this, args);
            // New and copy add the object the handler placed in args.SchemeFormat, while edit
            // works on the local object the handler changed.
            if (args.IsExecuteSuccess)
            {
                if (tag == "edit")
                {
                    EditSchemeFormat(oldFormatName, schemeFormat);
                }
                else
                {
                    AddSchemeFormat(args.SchemeFormat);
                }
                m_schemeValuesGrid.RefreshDataSource();
            }
        }

        /// <summary>
        /// Deletion needs a subscriber, a focused format and a Yes answer, then passes two in-use
        /// checks before the event is raised.
        /// </summary>
        private void m_deleteFormatButton_Click(object sender, EventArgs e)
        {
            if (OnDeleteSchemeFormat == null)
            {
                return;
            }            
            RC.SchemeFormat schemeFormat = m_schemeFormatView.GetRow(m_schemeFormatView.FocusedRowHandle) as RC.SchemeFormat;
            if (schemeFormat == null)
            {
                return;
            }
            DialogResult result = Library.ShowMessage(String.Format(Resource.DeleteSchemeFormatQuestion, schemeFormat.Name),
                Resource.DeleteSchemeFormatMessageBoxTitle, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
            if (result != DialogResult.Yes)
            {
                return;
            }
            string itemName = string.Empty;
            // Starts at row 1 to skip the delimiter row, so only the format names currently chosen
            // in the table, saved or not, block deletion.
            for (int i = 1; i < m_revisionSchemeValuesTable.Rows.Count; i++)
            {
                itemName = m_revisionSchemeValuesTable.Rows[i][VALUE] as string;
                RC.SchemeFormat usedFormat = m_repository.FindSchemeFormatByName(itemName);
                if (!(usedFormat == null) && usedFormat.Equals(schemeFormat))
                {
                    Library.ShowError(String.Format(Resource.DeleteSchemeFormatInUseError, schemeFormat.Name),
                        Resource.DeleteSchemeFormatInUseErrorTitle);
                    return;
                }
            }
            // The repository's in-use list is checked after the table, so a format used elsewhere
            // is also refused.
            if (m_inUsedSchemeFormatIds.Contains(schemeFormat.ID))
            {
                Library.ShowError(String.Format(Resource.DeleteSchemeFormatInUseError, schemeFormat.Name),
                    Resource.DeleteSchemeFormatInUseErrorTitle);
                return;
            }

            // The subscriber performs the removal; DeleteSchemeFormat only moves focus and
            // refreshes the view.
            SchemeFormatEventArgs args = new SchemeFormatEventArgs(schemeFormat, DialogUsageOption.Edit);
            OnDeleteSchemeFormat(this, args);
            if (args.IsExecuteSuccess)
            {
                DeleteSchemeFormat(args.SchemeFormat);
            }
        }

        private void m_commentTabControl_OnEditComment(object sender, EditCommentEventArgs args)
        {
            OnCommentsChanged(sender);
        }

        private void m_commentTabControl_OnAddComment(object sender, AddCommentEventArgs args)
        {
            OnCommentsChanged(sender);
        }

        /// <summary>
        /// Forwards the comment control as sender with null event args, so subscribers must not
        /// read the args.
        /// </summary>
        private void OnCommentsChanged(object sender)
        {
            if (CommentsChanged != null)
            {
                CommentsChanged(sender, null);
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Binds the freshly built four-row table and unselects row 0, which the grid would
        /// otherwise show selected.
        /// </summary>
        private void InitializeData()
        {
            InitSchemeValuesTable();
            m_schemeValuesGrid.DataSource = m_revisionSchemeValuesTable;
            m_schemeValuesGridView.UnselectRow(0);
        }

        /// <summary>
        /// Row labels come from resources, and every value starts as an empty string.
        /// </summary>
        private void InitSchemeValuesTable()
        {
            m_revisionSchemeValuesTable = new DataTable();
            DataColumn typeColumn = new DataColumn(TYPE, typeof(string));
            m_revisionSchemeValuesTable.Columns.Add(typeColumn);
            DataColumn valueColumn = new DataColumn(VALUE, typeof(string));
            m_revisionSchemeValuesTable.Columns.Add(valueColumn);
            DataRow newRow = m_revisionSchemeValuesTable.NewRow();
            newRow[TYPE] = Resource.RevisionSchemeDetailsDelimiter;
            newRow[VALUE] = string.Empty;
            m_revisionSchemeValuesTable.Rows.Add(newRow);
            newRow = m_revisionSchemeValuesTable.NewRow();
            newRow[TYPE] = Resource.RevisionSchemeDetailsPrimaryFormat;
            newRow[VALUE] = string.Empty;
            m_revisionSchemeValuesTable.Rows.Add(newRow);
            newRow = m_revisionSchemeValuesTable.NewRow();
            newRow[TYPE] = Resource.RevisionSchemeDetailsSecondaryFormat;
            newRow[VALUE] = string.Empty;
            m_revisionSchemeValuesTable.Rows.Add(newRow);
            newRow = m_revisionSchemeValuesTable.NewRow();
            newRow[TYPE] = Resource.RevisionSchemeDetailsTertiaryFormat;
            newRow[VALUE] = string.Empty;
            m_revisionSchemeValuesTable.Rows.Add(newRow);
        }

        /// <summary>
        /// A scheme with ID 0 keeps the values Clear left. Otherwise an empty delimiter becomes the
        /// first valid delimiter and each format row shows a name. For example, primary ID 12 and
        /// secondary ID -1 give row 1 the name of format 12 and row 2 the first repository format's
        /// name.
        /// </summary>
        private void SetPropertiesValue()
        {
            if (m_revisionScheme.ID == 0) { return; }
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(m_revisionScheme.Delimiter))
            {
                m_revisionSchemeValuesTable.Rows[0][VALUE] = RC.RevisionScheme.ValidDelimiters[0];
            }
            else
            {
                m_revisionSchemeValuesTable.Rows[0][VALUE] = m_revisionScheme.Delimiter;
            }
            for (int i = 1; i < m_revisionSchemeValuesTable.Rows.Count; i++)
            {
                long formatId = -1;
                switch (i)
                {
                    case 1:
                        formatId = m_revisionScheme.PrimarySchmFormatID;
                        break;
                    case 2:
                        formatId = m_revisionScheme.SecondarySchmFormatID;
                        break;
                    case 3:
                        formatId = m_revisionScheme.TertiarySchmFormatID;
                        break;
                }
                if (formatId < 0)
                {
                    // A negative ID means no format is set, so the first format in the repository
                    // list is shown; this needs the list to hold at least one format.
                    m_revisionSchemeValuesTable.Rows[i][VALUE] = m_repository.AllSchemeFormats[0].Name;
                }
                else
                {
                    // An ID that matches no format gives an empty string here.
                    m_revisionSchemeValuesTable.Rows[i][VALUE] = GetFormatNameById(formatId);
                }
            }
        }

        /// <summary>
        /// Returns currentId when no format has the name.
        /// </summary>
        private long GetFormatIdByName(string formatName, long currentId)
        {
            RC.SchemeFormat format = m_repository.FindSchemeFormatByName(formatName);
            return format != null ? format.ID : currentId;
        }

        /// <summary>
        /// Linear search over the repository list; returns an empty string when no format has the
        /// ID.
        /// </summary>
        private string GetFormatNameById(long formatId)
        {
            string result = string.Empty;
            foreach (RC.SchemeFormat format in m_repository.AllSchemeFormats)
            {
                if (formatId == format.ID)
                {
                    result = format.Name;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the delimiter and the formats named in rows 1 to 3, in row order, to the preview;
        /// secondaryFormatName holds each row's name in turn, and empty or unknown names are
        /// skipped.
        /// </summary>
        private void SetPreview()
        {
            string delimiter = m_revisionSchemeValuesTable.Rows[0][VALUE] as string;
            string secondaryFormatName = string.Empty;
            List<RC.SchemeFormat> schemeFormatList = new List<RC.SchemeFormat>();
            for (int i = 1; i < m_revisionSchemeValuesTable.Rows.Count; i++)
            {
                secondaryFormatName = m_revisionSchemeValuesTable.Rows[i][VALUE] as string;
                if (!string.IsNullOrEmpty(secondaryFormatName))
                {
                    RC.SchemeFormat secondaryFormat = m_repository.FindSchemeFormatByName(secondaryFormatName);
                    if (secondaryFormat != null)
                    {
                        schemeFormatList.Add(secondaryFormat);
                    }
                }
            } 
            m_revisionSchemePreviewControl.SetData(delimiter, schemeFormatList);
        }

        /// <summary>
        /// Edit, copy and delete need a focused format and an editable control, while new needs
        /// only an editable control. The values grid focus is then set to -1, leaving no row
        /// focused there.
        /// </summary>
        private void SetButtonStatus()
        {
            RC.SchemeFormat schemeFormat = m_schemeFormatView.GetRow(m_schemeFormatView.FocusedRowHandle) as RC.SchemeFormat;
            if (schemeFormat != null && !m_isReadOnly)
            {
                m_editFormatButton.Enabled = true;
                m_deleteFormatButton.Enabled = true;
                m_copyFormatButton.Enabled = true;
            }
            else
            {
                m_editFormatButton.Enabled = false;
                m_copyFormatButton.Enabled = false;
                m_deleteFormatButton.Enabled = false;
            }
            m_newFormatButton.Enabled = !m_isReadOnly;
            m_schemeValuesGridView.FocusedRowHandle = -1;
        }

        /// <summary>
        /// IsReadOnly's setter applies nothing by itself, so call this after changing it to update
        /// editing, the comment control, the buttons and the colours.
        /// </summary>
        public void SetEnabled()
        {
            this.Cursor = this.DefaultCursor;
            m_schemeValuesGridView.OptionsBehavior.Editable = !m_isReadOnly;
            m_commentTabControl.Enable = !m_isReadOnly;
            SetButtonStatus();
            if (!m_isReadOnly)
            {
                m_schemeValuesGridView.Appearance.Reset();
                m_schemeFormatView.Appearance.Reset();
            }
            else
            {
                DevExpress.Utils.AppearanceObject appearance = new DevExpress.Utils.AppearanceObject();
                appearance.ForeColor = Color.Gray;
                appearance.Font = m_schemeValuesGrid.Font;
                // Copies the gray colour and the grid font into every appearance object of the
                // view; in editable mode Reset restores them instead.
                foreach (DevExpress.Utils.AppearanceObject item in m_schemeValuesGridView.Appearance)
                {
                    item.Assign(appearance);
                }
                // m_schemeFormatView
                appearance.Font = m_schemeFormatGrid.Font;
                foreach (DevExpress.Utils.AppearanceObject item in m_schemeFormatView.Appearance)
                {
                    item.Assign(appearance);
                }
            }
        }

        /// <summary>
        /// A null list leaves the comment control unchanged; otherwise it is refilled and titled
        /// with the scheme name.
        /// </summary>
        private void SetComments(List<string> comments)
        {
            if (comments != null)
            {
                m_commentTabControl.CommentList = comments;
                m_commentTabControl.SubTitle = m_revisionScheme.Name;
                m_commentTabControl.Populate();
            }
        }

        /// <summary>
        /// Expects the handler to have already put the format into the repository list; the view is
        /// refreshed and focused on the format's row found through its list index.
        /// </summary>
        private void AddSchemeFormat(RC.SchemeFormat schemeFormat)
        {
            if (schemeFormat != null)
            {                
                m_schemeFormatView.RefreshData();
                m_schemeFormatView.FocusedRowHandle = m_schemeFormatView.GetRowHandle(m_repository.IndexOf(schemeFormat));
                m_isSchemeFormatsChanged = true;
                SetButtonStatus();
            }
        }    
        
        /// <summary>
        /// Between BeginDataUpdate and EndDataUpdate the grid defers redraws while the name is
        /// swapped in every table row that used the old name and the list is re-sorted.
        /// </summary>
        private void EditSchemeFormat(string oldName, RC.SchemeFormat schemeFormat)
        {
            if (schemeFormat == null)
            {
                return;
            }
            m_schemeFormatView.BeginDataUpdate();
            // The new name is added to the combo items; ShowingEditor rebuilds them anyway the
            // next time an editor opens.
            m_revisionSchemeRepositoryItemComboBox.Items.Add(schemeFormat.Name);
            string itemName = string.Empty;
            for (int i = 1; i < m_revisionSchemeValuesTable.Rows.Count; i++)
            {
                itemName = m_revisionSchemeValuesTable.Rows[i][VALUE] as string;
                if (oldName == itemName)
                {
                    m_revisionSchemeValuesTable.Rows[i][VALUE] = schemeFormat.Name;
                }
            }                                  
            // Sorting uses SchemeFormat's own comparison, and the focus lookup must come after it
            // because indexes change.
            m_repository.AllSchemeFormats.Sort();
            m_schemeFormatView.FocusedRowHandle = m_schemeFormatView.GetRowHandle(m_repository.IndexOf(schemeFormat));
            SetPreview();
            SetButtonStatus();
            m_schemeFormatView.EndDataUpdate();
            m_isSchemeFormatsChanged = true;
        }

        /// <summary>
        /// Moves focus to the row before the format's list index as reported by the repository; for
        /// example, index 3 gives row handle 2.
        /// </summary>
        private void DeleteSchemeFormat(RC.SchemeFormat schemeFormat)
        {
            if (schemeFormat == null)
            {
                return;
            }

            m_schemeFormatView.BeginDataUpdate();
            m_schemeFormatView.FocusedRowHandle = m_repository.IndexOf(schemeFormat) - 1;             
            SetPreview();
            SetButtonStatus();
            m_schemeFormatView.EndDataUpdate();
            m_isSchemeFormatsChanged = true;
        }

        /// <summary>
        /// Tab 0 rebuilds the preview, tab 1 refreshes the format list and unselects its first row,
        /// and tab 2 reloads the comment control from its own NewCommentList, so unsaved comments
        /// survive a tab switch.
        /// </summary>
        private void SetTabPages()
        {
            switch (m_schemeTabControl.SelectedTabPageIndex)
            {
                case 0:
                    SetPreview();
                    break;
                case 1:
                    m_schemeFormatGrid.RefreshDataSource();
                    m_schemeFormatView.UnselectRow(0);
                    break;
                case 2:
                    List<string> commentList = m_commentTabControl.NewCommentList;
                    SetComments(commentList);                   
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets every value to null rather than an empty string; SetPropertiesValue and SetPreview
        /// treat null like empty, and the getter turns null into a null string.
        /// </summary>
        private void Clear()
        {
            m_revisionSchemeValuesTable.Rows[0][VALUE] = null;
            m_revisionSchemeValuesTable.Rows[1][VALUE] = null;
            m_revisionSchemeValuesTable.Rows[2][VALUE] = null;
            m_revisionSchemeValuesTable.Rows[3][VALUE] = null;
            m_schemeValuesGrid.RefreshDataSource();
            m_revisionSchemePreviewControl.Clear();
            m_commentTabControl.CommentList = null;
            m_commentTabControl.Populate();
        }

        /// <summary>
        /// Order matters: Clear runs before the new scheme is stored, and the repository must be
        /// set before SetPropertiesValue and SetTabPages read it. In editable mode the format grid
        /// drops the multi-select the designer code enables.
        /// </summary>
        public void SetData(Explorer.DocumentPS.Objects.RevisionRepository repository, RC.RevisionScheme revisionScheme)
        {
            Clear();
            m_revisionScheme = revisionScheme;
            m_repository = repository;
            m_schemeFormatGrid.DataSource = m_repository.AllSchemeFormats;
            m_inUsedSchemeFormatIds = m_repository.InUsedSchemeFormatIds();
            if (!m_isReadOnly)
            {
                m_schemeFormatView.OptionsSelection.MultiSelect = false;
            }            
            SetPropertiesValue();
            m_commentTabControl.CommentList = m_revisionScheme.Comments;
            m_commentTabControl.Populate();
            SetTabPages();
        }

        /// <summary>
        /// Changes only the comment tab's subtitle, not the scheme object's name.
        /// </summary>
        public void UpdateRevisionSchemeName(string name)
        {
            m_commentTabControl.SubTitle = name;
        }
        #endregion Methods
    } 
}
