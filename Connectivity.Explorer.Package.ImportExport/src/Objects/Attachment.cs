/*
 * Wraps a PkgAttmt web-service object so that each property reads and writes straight through to
 * it, with no copy kept. Edits made through the wrapper therefore show up in the object that
 * GetServerState returns. Resolution is read-only and is cast to ResolutionMethod by numeric
 * value, and Conflict builds an AttachmentConflict around the server conflict.
 */
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class Attachment
    {
        /// <summary>
        /// Held by reference from the constructor and not checked for null, so with a null server
        /// state every property access throws NullReferenceException.
        /// </summary>
        private PkgAttmt m_attmtServerState;

        public Attachment(PkgAttmt serverState)
        {
            m_attmtServerState = serverState;
        }

        public long FileIterationID
        {
            get { return m_attmtServerState.FileId; }
            set { m_attmtServerState.FileId = value; }
        }
        public string Name
        {
            get { return m_attmtServerState.Name; }
            set { m_attmtServerState.Name = value; }
        }
        public int CheckSum
        {
            get { return m_attmtServerState.CheckSum; }
            set { m_attmtServerState.CheckSum = value; }
        }
        public long FileSize
        {
            get { return m_attmtServerState.FileSize; }
            set { m_attmtServerState.FileSize = value; }
        }
        public bool Cloaked
        {
            get { return m_attmtServerState.Cloaked; }
            set { m_attmtServerState.Cloaked = value; }
        }
        public ResolutionMethod Resolution
        {
            get { return (ResolutionMethod)m_attmtServerState.Resolution; }
        }
        
        public string OriginalName
        {
            get { return m_attmtServerState.OriginalName; }
            set { m_attmtServerState.OriginalName = value; }
        }

        public string ImportFolder
        {
            get { return m_attmtServerState.ImportFolder; }
            set { m_attmtServerState.ImportFolder = value; }
        }
        public AttachmentConflict Conflict
        {
            // A new wrapper is made on every get, so two reads give distinct objects over the same
            // server conflict data.
            get { return new AttachmentConflict(m_attmtServerState.Conflict); }
        }

        /// <summary>
        /// Returns the server state attachment object.
        /// </summary>
        public PkgAttmt GetServerState()
        {
            return m_attmtServerState;
        }
    }
}
