// Plain stand-in for the Autodesk.Revit.* host API: a model document, read from and saved to a
// stand-in model file (see StandInModel.cs). Export writes a plain text file that lists the
// exported views (no real DWF is rendered).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document : IDisposable
    {
        internal XDocument Xml;

        internal Document(ApplicationServices.Application application, string path, XDocument xml)
        {
            Application = application;
            PathName = path;
            Xml = xml;
        }

        public ApplicationServices.Application Application { get; }
        public string PathName { get; private set; }
        public string Title { get { return Path.GetFileNameWithoutExtension(PathName); } }
        public bool IsFamilyDocument { get { return string.Equals(Path.GetExtension(PathName), ".rfa", StringComparison.OrdinalIgnoreCase); } }
        public bool IsModified { get; internal set; }
        public bool IsValidObject { get; private set; } = true;
        public bool IsWorkshared { get { return StandInModel.Flag(Xml.Root, "workshared", false); } }

        public ProjectInfo ProjectInformation
        {
            get
            {
                XElement info = Xml.Root.Element("ProjectInformation");
                if (info == null)
                {
                    info = new XElement("ProjectInformation", new XAttribute("id", "0"));
                    Xml.Root.AddFirst(info);
                }
                return new ProjectInfo(this, info);
            }
        }

        /// <summary>The first view marked active="true", else the first view.</summary>
        public View ActiveView
        {
            get
            {
                XElement view = Xml.Root.Elements("View").FirstOrDefault(v => StandInModel.Flag(v, "active", false))
                    ?? Xml.Root.Elements("View").FirstOrDefault();
                return view == null ? null : (View)Element.Create(this, view);
            }
        }

        internal IEnumerable<Element> AllElements()
        {
            return Xml.Root.Elements().Where(e => e.Attribute("id") != null).Select(e => Element.Create(this, e)).ToList();
        }

        public Element GetElement(ElementId id)
        {
            return AllElements().FirstOrDefault(e => e.Id.Equals(id));
        }

        public ModelPath GetWorksharingCentralModelPath()
        {
            string central = StandInModel.Attr(Xml.Root, "centralPath");
            return string.IsNullOrEmpty(central) ? null : ModelPathUtils.ConvertUserVisiblePathToModelPath(central);
        }

        /// <summary>
        /// Does nothing in this stub, while Revit loads the changes that others have synchronized
        /// to the central model.
        /// </summary>
        public void ReloadLatest(ReloadLatestOptions options)
        {
        }

        /// <summary>The stand-in's central model is the file itself, so synchronizing saves it.</summary>
        public void SynchronizeWithCentral(TransactWithCentralOptions transactOptions, SynchronizeWithCentralOptions syncOptions)
        {
            Save();
            Application.OnSynchronized(this);
        }

        public bool Export(string folder, string name, ViewSet views, DWFExportOptions options)
        {
            if (views == null || views.IsEmpty)
            {
                return false;
            }
            string target = Path.Combine(folder, name);
            string extension = options is DWFXExportOptions ? ".dwfx" : ".dwf";
            if (!target.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
            {
                target += extension;
            }
            File.WriteAllLines(target, new[] { "Stand-in " + extension + " of " + PathName }
                .Concat(views.Cast<View>().Select(v => v.Id + "\t" + v.Name)));
            return true;
        }

        public bool Export(string folder, string name, ViewSet views, DWFXExportOptions options)
        {
            return Export(folder, name, views, (DWFExportOptions)options);
        }

        public void Save()
        {
            StandInModel.Save(Xml, PathName);
            IsModified = false;
            Application.OnSaved(this);
        }

        public void SaveAs(string filepath)
        {
            if (!Application.OnSavingAs(this, filepath))
            {
                throw new Exceptions.OperationCanceledException("Save as was cancelled.");
            }
            string original = PathName;
            PathName = filepath;
            StandInModel.Save(Xml, PathName);
            IsModified = false;
            Application.OnSavedAs(this, original);
        }

        /// <summary>
        /// No check stops this from closing the active document, which Revit refuses with an
        /// exception.
        /// </summary>
        public bool Close(bool saveModified)
        {
            if (!Application.OnClosing(this))
            {
                return false;
            }
            if (saveModified && IsModified)
            {
                Save();
            }
            IsValidObject = false;
            Application.CloseDocument(this);
            return true;
        }

        public bool Close()
        {
            return Close(true);
        }

        public void Dispose()
        {
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private IEnumerable<Element> _elements;

        /// <summary>
        /// Iterating without any filter works here, whereas Revit's collector throws until a filter
        /// has been applied.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            _elements = document.AllElements();
        }

        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType).ToList();
            return this;
        }

        public IList<Element> ToElements() { return _elements.ToList(); }
        public IEnumerator<Element> GetEnumerator() { return _elements.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public class ViewSet : APIObject, IEnumerable
    {
        private readonly List<View> _views = new List<View>();

        public bool Insert(View view)
        {
            if (_views.Any(v => v.Id.Equals(view.Id)))
            {
                return false;
            }
            _views.Add(view);
            return true;
        }

        public int Size { get { return _views.Count; } }
        public bool IsEmpty { get { return _views.Count == 0; } }
        public IEnumerator GetEnumerator() { return _views.GetEnumerator(); }
    }

    public enum TransactionStatus { Uninitialized = 0, Started = 1, RolledBack = 2, Committed = 3, Pending = 4, Error = 5, Proceed = 6 }

    /// <summary>
    /// Start keeps a copy of the model, RollBack puts it back.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private XDocument _before;
        private string _name;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document) { _document = document; }
        public Transaction(Document document, string name) { _document = document; _name = name; }

        public void SetName(string name) { _name = name; }
        public string GetName() { return _name; }
        public TransactionStatus GetStatus() { return _status; }

        /// <summary>
        /// Only this transaction's own state is checked, while Revit also refuses to start when
        /// another transaction is open on the same document.
        /// </summary>
        public TransactionStatus Start()
        {
            if (string.IsNullOrEmpty(_name))
            {
                throw new Exceptions.InvalidOperationException("A transaction needs a name before it starts.");
            }
            if (_status == TransactionStatus.Started)
            {
                throw new Exceptions.InvalidOperationException("The transaction has already started.");
            }
            _before = new XDocument(_document.Xml);
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Start(string name)
        {
            _name = name;
            return Start();
        }

        public TransactionStatus Commit()
        {
            if (_status != TransactionStatus.Started)
            {
                throw new Exceptions.InvalidOperationException("The transaction has not started.");
            }
            if (!XNode.DeepEquals(_before, _document.Xml))
            {
                _document.IsModified = true;
                _document.Application.OnChanged(_document);
            }
            return _status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started)
            {
                throw new Exceptions.InvalidOperationException("The transaction has not started.");
            }
            _document.Xml = _before;
            return _status = TransactionStatus.RolledBack;
        }

        public bool HasStarted() { return _status == TransactionStatus.Started; }
        public bool HasEnded() { return _status == TransactionStatus.Committed || _status == TransactionStatus.RolledBack; }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
            {
                RollBack();
            }
        }
    }
}
