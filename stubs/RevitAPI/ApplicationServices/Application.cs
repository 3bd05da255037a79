// Plain stand-in for the Autodesk.Revit.* host API: the host application that opens stand-in model
// files (see StandInModel.cs).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private readonly List<Document> _documents = new List<Document>();

        public event System.EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event System.EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event System.EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event System.EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event System.EventHandler<DocumentSavedEventArgs> DocumentSaved;
        public event System.EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs;
        public event System.EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs;
        public event System.EventHandler<DocumentChangedEventArgs> DocumentChanged;
        public event System.EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral;

        /// <summary>
        /// This is a fixed, settable value here, whereas Revit's VersionNumber is read-only and
        /// reports the running host's version.
        /// </summary>
        public string VersionNumber { get; set; } = "2024";
        public string VersionName { get { return "Autodesk Revit " + VersionNumber; } }
        public string Username { get; set; } = System.Environment.UserName;
        public string SharedParametersFilename { get; set; } = string.Empty;

        public IList<Document> Documents { get { return _documents.ToList(); } }

        public Document OpenDocumentFile(string fileName)
        {
            Document open = _documents.FirstOrDefault(d => string.Equals(d.PathName, fileName, System.StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                return open;
            }
            var document = new Document(this, fileName, StandInModel.Load(fileName));
            _documents.Add(document);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
            return document;
        }

        /// <summary> Opens the model, detached from its central model when the options ask for it. </summary>
        public Document OpenDocumentFile(ModelPath modelPath, OpenOptions openOptions)
        {
            Document document = OpenDocumentFile(ModelPathUtils.ConvertModelPathToUserVisiblePath(modelPath));
            document.Detach(openOptions.DetachFromCentralOption);
            return document;
        }

        /// <summary>
        /// Opens an IFC file as a new, unsaved model that names its source (ifcSource=".."); the
        /// stand-in converts no geometry.
        /// </summary>
        public Document OpenIFCDocument(string fileName, DB.IFC.IFCImportOptions importOptions)
        {
            if (!File.Exists(fileName))
            {
                throw new Exceptions.ArgumentException("The file does not exist: " + fileName);
            }
            var document = new Document(this, fileName, new XDocument(new XElement("RevitModel", new XAttribute("ifcSource", Path.GetFullPath(fileName)))));
            _documents.Add(document);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
            return document;
        }

        /// <summary> The model-server hosts named in RSN.ini beside the host (none without it). </summary>
        public IList<string> GetRevitServerNetworkHosts()
        {
            string ini = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "RSN.ini");
            return File.Exists(ini) ? File.ReadAllLines(ini).Select(l => l.Trim()).Where(l => l.Length > 0).ToList() : new List<string>();
        }

        /// <summary>
        /// The named file is never read and the model starts empty, whereas Revit's
        /// NewProjectDocument takes a template file and builds the project from it.
        /// </summary>
        public Document NewProjectDocument(string fileName)
        {
            var document = new Document(this, fileName, new XDocument(new XElement("RevitModel")));
            _documents.Add(document);
            DocumentCreated?.Invoke(this, new DocumentCreatedEventArgs(document));
            return document;
        }

        /// <summary>False when a DocumentClosing handler cancelled the close.</summary>
        internal bool OnClosing(Document document)
        {
            var args = new DocumentClosingEventArgs(document);
            DocumentClosing?.Invoke(this, args);
            return !args.IsCancelled();
        }

        internal void CloseDocument(Document document)
        {
            _documents.Remove(document);
            DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(document.GetHashCode()));
        }

        internal void OnSaved(Document document) { DocumentSaved?.Invoke(this, new DocumentSavedEventArgs(document)); }

        internal bool OnSavingAs(Document document, string path)
        {
            var args = new DocumentSavingAsEventArgs(document, path);
            DocumentSavingAs?.Invoke(this, args);
            return !args.IsCancelled();
        }

        internal void OnSavedAs(Document document, string originalPath) { DocumentSavedAs?.Invoke(this, new DocumentSavedAsEventArgs(document, originalPath)); }

        internal void OnChanged(Document document) { DocumentChanged?.Invoke(this, new DocumentChangedEventArgs(document)); }

        internal void OnSynchronized(Document document) { DocumentSynchronizedWithCentral?.Invoke(this, new DocumentSynchronizedWithCentralEventArgs(document)); }

        public void CopyModel(ModelPath sourceModelPath, string destFilePath, bool overwrite)
        {
            File.Copy(ModelPathUtils.ConvertModelPathToUserVisiblePath(sourceModelPath), destFilePath, overwrite);
        }

        /// <summary>
        /// Writes the family's part data (its project information) as an Atom entry; the entry is
        /// written even when the family has none.
        /// </summary>
        public void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath)
        {
            XElement info = StandInModel.Load(familyFilePath).Root.Element("ProjectInformation");
            XNamespace atom = "http://www.w3.org/2005/Atom";
            var entry = new XElement(atom + "entry",
                new XElement(atom + "title", Path.GetFileNameWithoutExtension(familyFilePath)),
                info == null ? null : info.Attributes().Where(a => a.Name != "id").Select(a => new XElement(atom + "category", new XAttribute("term", a.Value), new XAttribute("label", a.Name.LocalName))));
            new XDocument(entry).Save(xmlFilePath);
        }
    }
}
