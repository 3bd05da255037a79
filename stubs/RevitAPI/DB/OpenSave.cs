// Plain stand-in for the Autodesk.Revit.* host API: options for opening and saving stand-in models
// (see StandInModel.cs): detaching from a central model and saving as a new central.
using System.IO;

namespace Autodesk.Revit.DB
{
    public enum DetachFromCentralOption { DoNotDetach = 0, DetachAndPreserveWorksets = 1, DetachAndDiscardWorksets = 2, ClearTransmittedSaveAsNewCentral = 3 }

    public class OpenOptions : APIObject
    {
        public DetachFromCentralOption DetachFromCentralOption { get; set; }
    }

    public class WorksharingSaveAsOptions : APIObject
    {
        public bool SaveAsCentral { get; set; }
    }

    public class SaveAsOptions : APIObject
    {
        private WorksharingSaveAsOptions _worksharing;

        public bool OverwriteExistingFile { get; set; }
        public void SetWorksharingOptions(WorksharingSaveAsOptions options) { _worksharing = options; }
        public WorksharingSaveAsOptions GetWorksharingOptions() { return _worksharing; }
    }

    public partial class Document
    {
        /// <summary>
        /// Saves under a new path; an existing file is refused unless the options allow overwriting,
        /// and a save as central makes the model workshared with itself as its central model.
        /// </summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (File.Exists(filepath) && !options.OverwriteExistingFile)
            {
                throw new Exceptions.InvalidOperationException("The file already exists: " + filepath);
            }
            WorksharingSaveAsOptions worksharing = options.GetWorksharingOptions();
            if (worksharing != null && worksharing.SaveAsCentral)
            {
                Xml.Root.SetAttributeValue("workshared", "true");
                Xml.Root.SetAttributeValue("centralPath", Path.GetFullPath(filepath));
            }
            SaveAs(filepath);
        }

        /// <summary> Detaching drops the central path; discarding worksets also ends worksharing. </summary>
        internal void Detach(DetachFromCentralOption option)
        {
            if (option == DetachFromCentralOption.DoNotDetach)
            {
                return;
            }
            Xml.Root.SetAttributeValue("centralPath", null);
            if (option == DetachFromCentralOption.DetachAndDiscardWorksets)
            {
                Xml.Root.SetAttributeValue("workshared", "false");
            }
            IsModified = true;
        }
    }
}
