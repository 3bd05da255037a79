// Stand-in for the host program itself (the CAD application), not rebuilt: a plain application
// object that opens the documents of the file-reference-manager stand-in (FRMxDocumentFile), lists
// and repoints their references and saves them, so add-ins handed this object can run.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Inventor
{
    public partial class HostApplication : Application
    {
        internal readonly List<HostDocument> OpenDocuments = new List<HostDocument>();

        public HostApplication()
        {
            Documents = new HostDocuments(this);
        }

        public Documents Documents { get; private set; }

        public bool SilentOperation { get; set; }
    }

    public partial class HostDocuments : Documents
    {
        private readonly HostApplication m_app;

        public HostDocuments(HostApplication app)
        {
            m_app = app;
        }

        public IEnumerator GetEnumerator()
        {
            return m_app.OpenDocuments.ToList().GetEnumerator();
        }

        /// <summary>A document already open is returned again; a file that is no document fails.</summary>
        public _Document Open(string FullDocumentName, bool OpenVisible = true)
        {
            string fullName = Path.GetFullPath(FullDocumentName);
            HostDocument open = m_app.OpenDocuments.FirstOrDefault(d => d.FullFileName == fullName);
            if (open != null)
                return open;
            FRMxDocumentFile file = FRMxDocumentFile.Load(fullName);
            if (file == null)
                throw new COMException("Cannot open " + FullDocumentName);
            HostDocument doc = Path.GetExtension(fullName).ToLowerInvariant() == ".ipt" ? new HostPartDocument(m_app, file) : new HostDocument(m_app, file);
            m_app.OpenDocuments.Add(doc);
            return doc;
        }
    }
}
