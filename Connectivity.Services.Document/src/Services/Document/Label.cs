using System;
using System.Collections.Generic;
using DocProxy = Connectivity.Proxies.Document.DocumentServiceProxy;


namespace Connectivity.Services.Document
{
    /// <summary>
    /// A converted Labels object from the Web Services Label. All data has been copied from the original object.
    /// </summary>
    public class Label
    {
        #region "Members"
        /// <summary>
        /// Values are copied once from the proxy, so this object does not follow later changes on
        /// the server unless ResetServerState is called again.
        /// </summary>
        private long id;
        protected string m_name;
        protected string m_user;
        protected System.DateTime m_createDate;
        protected int m_labeledFilesCount;
        protected string m_comment;
        #endregion


        #region "Functions"

        internal Label(DocProxy.Label serverState)
        {
            ResetServerState(serverState);
        }

        /// <summary>
        /// The caller must pass a non-null proxy. Each field is overwritten from it.
        /// </summary>
        internal void ResetServerState(DocProxy.Label serverState)
        {
            id = serverState.Id;
            m_name = serverState.Name;
            m_comment = serverState.Comm;
            m_createDate = serverState.CreateDate;
            m_user = serverState.CreateUserName;
            m_labeledFilesCount = serverState.NumFiles;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// Id of the Label in the system.
        /// </summary>
        public long Id
        {
            get { return id; }
        }

        /// <summary>
        /// Name of this Label.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// User who created this Label.
        /// </summary>
        public string User
        {
            get { return m_user; }
        }

        /// <summary>
        /// Date the label was created in the system.
        /// </summary>
        public System.DateTime CreateDate
        {
            get { return m_createDate; }
        }

        /// <summary>
        /// Count that is greater than or equal to the number of files known to be labeled with this label in the system.
        /// </summary>
        public int FileCount
        {
            get { return m_labeledFilesCount; }
        }

        /// <summary>
        /// Comments associated with this label.
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
        }

        #endregion

        #region "methods"
        /// <summary>
        /// Returns a list of the files that contain this label.
        /// </summary>
        /// <returns></returns>
        public List<FilePath> GetFiles()
        {
            // Each call queries the server and is never cached.
            return LabelServices.Instance.GetFiles(Id);
        }

        /// <summary>
        /// Use this method to delete an existing label on the server.
        /// </summary>
        public void DeleteLabel()
        {
            // Only the server is affected. This instance keeps its copied data afterwards.
            LabelServices.Instance.DeleteLabel(Id);
        }

        /// <summary>
        /// Update the Label's data on the server with the information passed in the argument list. 
        /// </summary>
        /// <param name="labelName"></param>
        /// <param name="labelComment"></param>
        /// <returns></returns>
        public Label UpdateLabel(string labelName, string labelComment)
        {
            // The label returned by the service is separate from this instance, whose fields are
            // not refreshed here.
            return LabelServices.Instance.UpdateLabel(this, labelName, labelComment);
        }
        #endregion
    }
}
