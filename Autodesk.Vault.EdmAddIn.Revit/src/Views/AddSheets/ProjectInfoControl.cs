#region Using Directives

using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using Autodesk.Vault.EdmAddIn.Revit.Resources;

#endregion

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    public partial class ProjectInfoControl : System.Windows.Forms.UserControl
    {
        #region Private Members

        private Autodesk.Revit.DB.Document m_currentDocument = null;
        private Autodesk.Revit.DB.ProjectInfo m_projectInfo = null;

        #endregion

        #region Public Methods

        // Constructor
        public ProjectInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Populate the current information from current ProjectInfo
        /// </summary>
        /// <param name="document">The Revit add-in document.</param>
        public void Populate(Autodesk.Revit.DB.Document document)
        {
            // Populate needs a document that has project information; otherwise it throws before
            // the grid or the stored document is touched.
            if ((document == null) || (document.ProjectInformation == null))
            {
                throw new Exception("Error Input");
            }

            // get and convert project info information to Project Info Data Grid View 
            m_currentDocument = document;
            m_projectInfo = document.ProjectInformation;

            // Rows are cleared and then added in a fixed order because SaveSetting reads them back
            // by index: 0 author, 1 issue date, 2 status, 3 client, 4 address, 5 name, 6 number.
            this.m_projectInfoDataGridView.Rows.Clear();

            string author;
            // Reading Author can throw when the document does not have the property, and null then
            // marks the row as unsupported.
            try
            {
                author = m_projectInfo.Author;
            }
            catch
            {
                // Catches an exception if the property was not present in the document.
                author = null;
            }

            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoAuthor, author);
            // The author row is hidden rather than left out, so the later rows keep their indices
            // and SaveSetting can use its visibility to decide whether to write the author.
            m_projectInfoDataGridView.Rows[0].Visible = (author != null);

            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoProjectIssueDate, 
                m_projectInfo.IssueDate);
            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoProjectStatus, 
                m_projectInfo.Status);

            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoClientname, 
                m_projectInfo.ClientName);
            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoProjectAddress,
                m_projectInfo.Address);
            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoProjectName,
                m_projectInfo.Name);
            this.m_projectInfoDataGridView.Rows.Add(Resources.Resources.ProjectInfoProjectNumber,
                m_projectInfo.Number);
        }

        /// <summary>
        /// Save the project information to the current document
        /// </summary>
        public void SaveSetting()
        {
            // Determine the dirty state of the document before making the modification, so that
            // we may return the document to this state after applying the property change.
            bool unsavedChangesExist = true;
            // The flag stays true only for a document that has a path and no pending changes, for
            // example a saved, unmodified file. A new document with an empty path, or one already
            // modified, gives false, and no save happens afterwards.
            if (m_currentDocument.IsModified || string.IsNullOrEmpty(m_currentDocument.PathName))
                unsavedChangesExist = false;

            // ProjectInfo properties can only be changed inside a started transaction on the same
            // document.
            Transaction baseTransaction = new Transaction(m_currentDocument);

            // The transaction name is set to random value as a temp name. 
            string transactionName = System.Guid.NewGuid().ToString();
            // The transaction must be named before Start. A new GUID gives each call a unique
            // name.
            baseTransaction.SetName(transactionName);

            baseTransaction.Start();
            try
            {
                // Author property may not be supported
                if (m_projectInfoDataGridView.Rows[0].Visible)
                {
                    string author = m_projectInfoDataGridView.Rows[0].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[0].Cells[1].Value.ToString();
                    try
                    {
                        m_projectInfo.Author = author;
                    }
                    catch
                    {
                        // Catches an exception if the property was not present in the document.
                    }
                }

                // Other common properties
                m_projectInfo.IssueDate = m_projectInfoDataGridView.Rows[1].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[1].Cells[1].Value.ToString();
                m_projectInfo.Status = m_projectInfoDataGridView.Rows[2].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[2].Cells[1].Value.ToString();
                m_projectInfo.ClientName = m_projectInfoDataGridView.Rows[3].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[3].Cells[1].Value.ToString(); ;
                m_projectInfo.Address = m_projectInfoDataGridView.Rows[4].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[4].Cells[1].Value.ToString(); ;
                m_projectInfo.Name = m_projectInfoDataGridView.Rows[5].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[5].Cells[1].Value.ToString(); ;
                m_projectInfo.Number = m_projectInfoDataGridView.Rows[6].Cells[1].Value == null ? null : m_projectInfoDataGridView.Rows[6].Cells[1].Value.ToString(); ;
                
                // Any commit result other than Committed is treated as a failure and handled by
                // the catch below.
                if (baseTransaction.Commit() != Autodesk.Revit.DB.TransactionStatus.Committed)
                {
                    throw new System.Exception();
                }
            }
            catch
            {
                // Every failure in the block, including a failed commit, is replaced by one
                // exception with the localized message, and the original exception is not kept.
                throw new System.Exception(Resources.Resources.E_CannotSaveProjectInfo);
            }

            // If the document was saved and unmodified prior to the property change, then save
            // the property change so that the document returns to the same state as before, 
            // otherwise there's nothing more to do.
            if (unsavedChangesExist)
            {
                // Saving only when the commit marked the document modified returns a previously
                // saved, unmodified file to that same state.
                if (m_currentDocument.IsModified)
                {
                    m_currentDocument.Save();
                }
            }
        }
        #endregion
    }
}
