// Plain stand-in for the Autodesk.Revit.* host API: model paths, links (transmission data) and
// basic file information, kept in the stand-in model file (see StandInModel.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class ModelPath : APIObject
    {
        public const string ServerPrefix = "RSN://";

        internal ModelPath(string userVisiblePath) { UserVisiblePath = userVisiblePath ?? string.Empty; }

        internal string UserVisiblePath { get; }

        /// <summary>True for a model-server path (RSN://server/folder/model.rvt).</summary>
        public bool ServerPath { get { return UserVisiblePath.StartsWith(ServerPrefix, StringComparison.OrdinalIgnoreCase); } }

        /// <summary>The server name of a model-server path, else empty.</summary>
        public string CentralServerPath
        {
            get { return ServerPath ? UserVisiblePath.Substring(ServerPrefix.Length).Split('/')[0] : string.Empty; }
        }

        public bool Empty { get { return UserVisiblePath.Length == 0; } }
    }

    public class FilePath : ModelPath
    {
        public FilePath(string path) : base(path) { }
    }

    public static class ModelPathUtils
    {
        /// <summary>
        /// Unlike the host API, which throws ArgumentNullException for a null string, this stub
        /// turns a null path into an empty ModelPath.
        /// </summary>
        public static ModelPath ConvertUserVisiblePathToModelPath(string strPath) { return new ModelPath(strPath); }
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) { return path.UserVisiblePath; }
        public static bool IsValidUserVisibleFullServerPath(string strPath) { return new ModelPath(strPath).ServerPath; }
    }

    /// <summary>Stand-in numbering: 0 and 4 are table references, not file links.</summary>
    public enum ExternalFileReferenceType { KeynoteTable = 0, RevitLink = 1, CADLink = 2, DWFMarkup = 3, AssemblyCodeTable = 4, Decal = 5 }

    public enum PathType { Relative = 0, Absolute = 1, Server = 2 }

    public enum LinkedFileStatus { Invalid = 0, NotFound = 1, Loaded = 2, Unloaded = 3, InClosedWorkset = 4, LocallyUnloaded = 5, Imported = 6 }

    public class ExternalFileReference : APIObject
    {
        private readonly string _hostPath;

        internal ExternalFileReference(string hostPath, XElement xml)
        {
            _hostPath = hostPath;
            Xml = xml;
        }

        internal XElement Xml { get; }

        public ExternalFileReferenceType ExternalFileReferenceType
        {
            get { return (ExternalFileReferenceType)Enum.Parse(typeof(ExternalFileReferenceType), StandInModel.Attr(Xml, "type", "RevitLink")); }
        }

        public PathType PathType
        {
            get { return (PathType)Enum.Parse(typeof(PathType), StandInModel.Attr(Xml, "pathType", "Absolute")); }
        }

        public ModelPath GetPath() { return new ModelPath(StandInModel.Attr(Xml, "path")); }

        public ModelPath GetAbsolutePath()
        {
            string path = StandInModel.Attr(Xml, "path");
            if (PathType == PathType.Relative && !string.IsNullOrEmpty(_hostPath))
            {
                path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(_hostPath), path));
            }
            return new ModelPath(path);
        }

        public LinkedFileStatus GetLinkedFileStatus()
        {
            // This stub gives only Loaded or Unloaded, read from the loaded attribute, and a
            // missing attribute counts as loaded. The host API can also report NotFound,
            // InClosedWorkset and the other states.
            return StandInModel.Flag(Xml, "loaded", true) ? LinkedFileStatus.Loaded : LinkedFileStatus.Unloaded;
        }

        public ElementId GetReferencingId() { return new ElementId(long.Parse(StandInModel.Attr(Xml, "id", "-1"))); }
    }

    /// <summary>
    /// The links of a model file, read without opening it, changed, and written back.
    /// </summary>
    public class TransmissionData : APIObject
    {
        private readonly string _hostPath;
        private readonly List<XElement> _links;

        private TransmissionData(string hostPath, IEnumerable<XElement> links)
        {
            _hostPath = hostPath;
            _links = links.Select(l => new XElement(l)).ToList();
        }

        public bool IsTransmitted { get; set; }

        /// <summary>Null when the model has no links.</summary>
        public static TransmissionData ReadTransmissionData(ModelPath path)
        {
            string file = ModelPathUtils.ConvertModelPathToUserVisiblePath(path);
            XDocument xml = StandInModel.Load(file);
            List<XElement> links = xml.Root.Elements("Link").ToList();
            return links.Count == 0 ? null : new TransmissionData(file, links);
        }

        public static void WriteTransmissionData(ModelPath path, TransmissionData data)
        {
            string file = ModelPathUtils.ConvertModelPathToUserVisiblePath(path);
            XDocument xml = StandInModel.Load(file);
            xml.Root.Elements("Link").Remove();
            xml.Root.Add(data._links.Select(l => new XElement(l)));
            if (data.IsTransmitted)
            {
                xml.Root.SetAttributeValue("transmitted", "true");
            }
            StandInModel.Save(xml, file);
        }

        public ICollection<ElementId> GetAllExternalFileReferenceIds()
        {
            return _links.Select(l => new ElementId(long.Parse(StandInModel.Attr(l, "id", "-1")))).ToList();
        }

        private XElement Find(ElementId id)
        {
            return _links.FirstOrDefault(l => StandInModel.Attr(l, "id") == id.Value.ToString());
        }

        /// <summary>
        /// This stub returns the same data as GetDesiredReferenceData. So a change made with
        /// SetDesiredReferenceData shows up here at once, while in the host API the last-saved data
        /// stays as the file was last saved.
        /// </summary>
        public ExternalFileReference GetLastSavedReferenceData(ElementId id) { return GetDesiredReferenceData(id); }

        public ExternalFileReference GetDesiredReferenceData(ElementId id)
        {
            XElement link = Find(id);
            return link == null ? null : new ExternalFileReference(_hostPath, link);
        }

        public void SetDesiredReferenceData(ElementId id, ModelPath path, PathType pathType, bool shouldLoad)
        {
            XElement link = Find(id);
            if (link == null)
            {
                throw new Exceptions.ArgumentException("No link with id " + id);
            }
            link.SetAttributeValue("path", ModelPathUtils.ConvertModelPathToUserVisiblePath(path));
            link.SetAttributeValue("pathType", pathType.ToString());
            link.SetAttributeValue("loaded", shouldLoad ? "true" : "false");
        }
    }

    public class BasicFileInfo : APIObject
    {
        private BasicFileInfo(XElement root)
        {
            IsWorkshared = StandInModel.Flag(root, "workshared", false);
            CentralPath = StandInModel.Attr(root, "centralPath");
        }

        public bool IsWorkshared { get; }
        public string CentralPath { get; }
        public bool IsCentral { get { return IsWorkshared && string.IsNullOrEmpty(CentralPath); } }

        public static BasicFileInfo Extract(string file)
        {
            return new BasicFileInfo(StandInModel.Load(file).Root);
        }
    }

    public enum CheckoutStatus { OwnedByCurrentUser = 0, OwnedByOtherUser = 1, NotOwned = 2 }

    public enum ModelUpdatesStatus { CurrentWithCentral = 0, NotYetInCentral = 1, DeletedInCentral = 2, UpdatedInCentral = 3 }

    /// <summary>Reads the element's checkoutStatus / updatesStatus attributes of the model file.</summary>
    public static class WorksharingUtils
    {
        public static CheckoutStatus GetCheckoutStatus(Document document, ElementId id)
        {
            Element e = document.GetElement(id);
            return e == null ? CheckoutStatus.NotOwned : (CheckoutStatus)Enum.Parse(typeof(CheckoutStatus), StandInModel.Attr(e.Xml, "checkoutStatus", "NotOwned"));
        }

        public static ModelUpdatesStatus GetModelUpdatesStatus(Document document, ElementId id)
        {
            Element e = document.GetElement(id);
            return e == null ? ModelUpdatesStatus.NotYetInCentral : (ModelUpdatesStatus)Enum.Parse(typeof(ModelUpdatesStatus), StandInModel.Attr(e.Xml, "updatesStatus", "CurrentWithCentral"));
        }
    }

    public class ReloadLatestOptions : APIObject { }

    public class TransactWithCentralOptions : APIObject { }

    public class RelinquishOptions : APIObject
    {
        public RelinquishOptions(bool relinquishEverything) { RelinquishEverything = relinquishEverything; }
        public bool RelinquishEverything { get; set; }
    }

    public class SynchronizeWithCentralOptions : APIObject
    {
        private RelinquishOptions _relinquish;
        public bool SaveLocalAfter { get; set; }
        public bool SaveLocalBefore { get; set; }
        public string Comment { get; set; }
        public void SetRelinquishOptions(RelinquishOptions options) { _relinquish = options; }
        public RelinquishOptions GetRelinquishOptions() { return _relinquish; }
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary> The links of an open model, read from its file. </summary>
    public static class ExternalFileUtils
    {
        /// <summary>
        /// This stub reads the links from the document's file on disk, not from the open document,
        /// so a link changed in memory but not saved is not seen. The host API reads the open
        /// document.
        /// </summary>
        public static ICollection<ElementId> GetAllExternalFileReferences(Document document)
        {
            TransmissionData data = TransmissionData.ReadTransmissionData(new ModelPath(document.PathName));
            return data == null ? new List<ElementId>() : data.GetAllExternalFileReferenceIds();
        }

        public static ExternalFileReference GetExternalFileReference(Document document, ElementId id)
        {
            TransmissionData data = TransmissionData.ReadTransmissionData(new ModelPath(document.PathName));
            return data == null ? null : data.GetDesiredReferenceData(id);
        }
    }
}
