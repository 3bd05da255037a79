/*
 * Wraps an Inventor Apprentice server COM component behind IApprenticeServer and
 * IInventorApplication. The constructor creates the component, caches its software version and
 * builds a project-file adapter that points back at this instance. Every Open overload funnels
 * into the explicit IApprenticeServer.Open, which wraps the opened document. Release closes the
 * server and then frees the COM reference, after which members that cast the component no longer
 * have an object to reach.
 */
namespace Connectivity.Services.Inventor.Apprentice
{
    using System.Runtime.InteropServices;

    using global::Inventor;

    public class ApprenticeServer : IApprenticeServer
    {
        private ApprenticeServerComponent m_apprenticeServerComponent;
        /// <summary>
        /// Read once in the constructor, so SoftwareVersion still answers after the component is
        /// released.
        /// </summary>
        private SoftwareVersion m_softwareVersion;

        /// <summary>
        /// Holds the document from the most recent Open; each call overwrites it, null results
        /// included.
        /// </summary>
        private ApprenticeServerDocument m_apprenticeServerDocument;

        public ApprenticeServer()
        {
            // Must run first, since the version read and the project-file adapter both depend on
            // the component.
            this.CreateComObject();
            this.m_softwareVersion = ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).SoftwareVersion;
            this.ProjectFile = new ApprenticeProjectFile(this);
        }

        ApprenticeDocument IApprenticeServer.Open(string fileFullPath)
        {
            this.m_apprenticeServerDocument = ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).Open(
                fileFullPath);

            // A null document from the server yields null rather than a wrapper, so callers must
            // check the result.
            if (this.m_apprenticeServerDocument == null)
            {
                return null;
            }

            return new ApprenticeDocument(this.m_apprenticeServerDocument);
        }

        object IInventorApplication.Open(string fileFullPath)
        {
            return ((IApprenticeServer)this).Open(fileFullPath);
        }

        public ApprenticeDocument Open(string fileFullPath)
        {
            return ((IApprenticeServer)this).Open(fileFullPath);
        }

        public void Close()
        {
            ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).Close();
        }

        bool IInventorApplication.Release()
        {
            this.Close();
            this.ReleaseComObject();
            // Always reports success; exceptions from Close or the release propagate instead.
            return true;
        }

        private void CreateComObject()
        {
            this.m_apprenticeServerComponent = new ApprenticeServerComponentClass();
        }

        public void ReleaseComObject()
        {
            // Nulling the field afterwards means a second call skips the release.
            if (this.m_apprenticeServerComponent != null)
            {
                Marshal.ReleaseComObject(this.m_apprenticeServerComponent);
                this.m_apprenticeServerComponent = null;
            }
        }

        public IProjectFile ProjectFile { get; private set; }

        public bool IndirectReferences
        {
            get
            {
                return ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).IndirectReferences;
            }

            set
            {
                ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).IndirectReferences = value;
            }
        }

        public FileLocations FileLocations => ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).FileLocations;

        public FileManager FileManager => ((global::Inventor.ApprenticeServer)this.m_apprenticeServerComponent).FileManager;

        public SoftwareVersion SoftwareVersion => this.m_softwareVersion;
    }
}
