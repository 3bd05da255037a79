/*
 * Implements the Revit operations that the actions call, reaching Revit through the application
 * held by the injected utility. Document actions open a file with OpenDocument, build DWF or DWFX
 * settings with ConvertToDWFExportOptions, choose printable views with GetViewSet and write the
 * output with Export. The view selection helpers query one collector per call and differ only in
 * their filters. ResolveLink rewrites one external reference in transmission data. CopyModel and
 * ExtractPartAtomFromFamilyFile hand their arguments to the Revit application, and
 * UpdateProjectInfo sets fields of the document's project information.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.IO;
using System;
using DynamoServiceHost;
using DynamoService;
using System.Linq;

namespace DynamoServiceHost.DynamoActions
{
    public class DynamoFuncWrapper : IDynamoFuncWrapper
    {
        private IRevitAppUtility m_revitAppUtility;

        public DynamoFuncWrapper(IRevitAppUtility revitAppUility)
        {
            m_revitAppUtility = revitAppUility;
        }

        public Autodesk.Revit.DB.Document OpenDocument(string revitFilePath)
        {
            Autodesk.Revit.DB.Document revitDoc = null;
            // A path that File.Exists cannot see, such as a missing local file, is refused before
            // Revit is asked to open it.
            if (!File.Exists(revitFilePath))
                throw new DynamoService.DynamoServiceException(Resource.E_ERRORDURINGUPDATEVIEW);
            try
            {
                revitDoc = m_revitAppUtility.RevitApp.OpenDocumentFile(revitFilePath); //Check file validation
            }
            catch
            {
                // Any failure from OpenDocumentFile is replaced by this exception, so the original
                // cause is not passed on.
                throw new DynamoService.DynamoServiceException(Resource.E_INVAILDFILE);
            }
            return revitDoc;
        }

        public Autodesk.Revit.DB.DWFExportOptions ConvertToDWFExportOptions(RevitPublishOption revitPublishOption)
        {
            //Convert host publish options to revit publish options
            Autodesk.Revit.DB.DWFExportOptions exportOptions = new Autodesk.Revit.DB.DWFExportOptions();
            // Any DwfType other than 1 swaps in DWFX options; Export relies on this when it casts
            // back to DWFXExportOptions under the same condition.
            if (revitPublishOption.DwfType != 1)
            {
                exportOptions = new Autodesk.Revit.DB.DWFXExportOptions();
            }
            // MergedViews is set to true for every export, whatever the publish option holds.
            exportOptions.MergedViews = true;
            exportOptions.ExportingAreas = revitPublishOption.ExportingArea;
            exportOptions.ExportObjectData = revitPublishOption.ExportObjectData;
            // An orientation value of 1 means portrait; any other value gives landscape.
            exportOptions.PortraitLayout = revitPublishOption.DrawingOrientation == 1 ? true : false;
            exportOptions.StopOnError = revitPublishOption.StopOnError;
            // These casts map by underlying integer, so each host enum value becomes the Revit
            // member with the same number. The host enums must therefore keep Revit's numbering.
            exportOptions.ImageFormat = (DWFImageFormat)(int)revitPublishOption.RevitImageFormat;//Format conversion
            exportOptions.ImageQuality = (DWFImageQuality)(int)(revitPublishOption.RevitImageQuality);
            exportOptions.PaperFormat = (ExportPaperFormat)(int)revitPublishOption.RevitPaperFormat;
            return exportOptions;
        }

        public Autodesk.Revit.DB.ViewSet GetViewSet(Autodesk.Revit.DB.Document revitDoc, ViewSelection viewSelection)
        {
            // The collector is disposed when the method returns, and each selection helper below
            // filters this same collector of View elements.
            using (FilteredElementCollector viewFilter = new FilteredElementCollector(revitDoc).OfClass(typeof(Autodesk.Revit.DB.View)))
            {
                List<Autodesk.Revit.DB.View> views = null;
                switch (viewSelection)
                {
                    case (ViewSelection.AllView):
                        views = GetAllViews(revitDoc, viewFilter);
                        break;
                    case (ViewSelection.AllSheet):
                        views = GetAllSheets(revitDoc, viewFilter);
                        break;
                    case (ViewSelection.AllViewAndSheet):
                        views = GetAllViewsSheets(revitDoc, viewFilter);
                        break;
                    case (ViewSelection.SingleView):
                        views = GetSingleView(revitDoc, viewFilter);
                        break;
                    // An unrecognized selection leaves views null, which returns null just like an
                    // empty result.
                    default:
                        break;
                }
                // Returning null instead of an empty ViewSet signals that nothing printable was
                // found; CreateDwfAction turns this into an error.
                if (views == null || views.Count == 0)
                {
                    return null;
                }
                Autodesk.Revit.DB.ViewSet viewSet = new Autodesk.Revit.DB.ViewSet();
                views.ForEach(view => viewSet.Insert(view));
                return viewSet;
            }
        }

        /// <summary>
        /// Looks up a single element by id. Returns null when the id names no element or names an
        /// element that is not a view.
        /// </summary>
        public Autodesk.Revit.DB.ViewSet GetViewSet(Autodesk.Revit.DB.Document revitDoc, long viewId)
        {
            Autodesk.Revit.DB.View view = revitDoc.GetElement(new Autodesk.Revit.DB.ElementId(viewId)) as Autodesk.Revit.DB.View;
            if (view == null)
            {
                return null;
            }
            else
            {
                Autodesk.Revit.DB.ViewSet returnView = new Autodesk.Revit.DB.ViewSet();
                returnView.Insert(view);
                return returnView;
            }
        }

        public bool Export(Autodesk.Revit.DB.Document revitDoc, ViewSet views, DWFExportOptions exportOptions, string targetFilePath, bool isDwfx)
        {
            bool flag = false;
            // The target path is split into folder and file name because Document.Export takes
            // them separately; for C:\out\plan.dwf these are C:\out and plan.dwf.
            FileInfo fileInfo = new FileInfo(targetFilePath);
            string revitFileDirect = fileInfo.DirectoryName;
            string revitFileName = fileInfo.Name;
            // DirectoryInfo.Create builds the whole missing folder chain, parents included.
            if (!fileInfo.Directory.Exists)
                fileInfo.Directory.Create();
            // isDwfx must match the options' real type: this branch needs a DWFXExportOptions
            // object, or the cast throws InvalidCastException.
            if (isDwfx)
            {
                DWFXExportOptions dwfxOption = (DWFXExportOptions)exportOptions;
                flag = revitDoc.Export(revitFileDirect, revitFileName, views, dwfxOption);
            }
            else
            {
                flag = revitDoc.Export(revitFileDirect, revitFileName, views, exportOptions);
            }
            return flag;
        }

        /// <summary>
        /// Returns FAILURE when no reference's id text equals refId, or when the matching reference
        /// is neither a Revit nor a CAD link. Returns NOT_NEEDED when the new path already equals
        /// the reference's absolute path and the reference is absolute, or is relative with that
        /// same path stored. In every other case it rewrites the reference and returns SUCCESS.
        /// </summary>
        public RevitResolveInfo.ResultEnum ResolveLink(TransmissionModel model, string refId, RevitResolveInfo.PathAndLinkType pathAndLinkType)
        {
            RevitResolveInfo.ResultEnum result = RevitResolveInfo.ResultEnum.FAILURE;
            //Get all Links
            var refIds = model.RevitTransmissionData.GetAllExternalFileReferenceIds();
            foreach (var id in refIds)
            {
                // Ids are compared by the decimal text of their value, so refId must be written
                // the same way, for example "12345".
                if (id.Value.ToString() != refId)
                {
                    continue;
                }
                ExternalFileReference reference = model.RevitTransmissionData.GetDesiredReferenceData(id);
                if (reference == null || (reference.ExternalFileReferenceType != ExternalFileReferenceType.RevitLink && reference.ExternalFileReferenceType != ExternalFileReferenceType.CADLink))
                {
                    continue;
                }
                string referencePath = pathAndLinkType.Path;
                ModelPath localModelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(referencePath);
                PathType pathType = reference.PathType;
                string refAbsolutePath = ModelPathUtils.ConvertModelPathToUserVisiblePath(reference.GetAbsolutePath());
                ModelPath curModelPath = reference.GetPath();
                string refLocatePath = ModelPathUtils.ConvertModelPathToUserVisiblePath(curModelPath);
                // Both paths must agree on server versus local, and the text comparison ignores
                // case, so C:\A\b.rvt matches c:\a\B.rvt.
                if (curModelPath.ServerPath == localModelPath.ServerPath
                    && string.Compare(referencePath, refAbsolutePath, true) == 0)//Check link's path is same with AbsolutePath or not
                {
                    //If the path is same with AbsolutePath,comparison is finished
                    if (pathType == PathType.Absolute)
                    {
                        result = RevitResolveInfo.ResultEnum.NOT_NEEDED;
                        break;
                    }
                    else if (pathType == PathType.Relative && string.Compare(refLocatePath, refAbsolutePath, true) == 0)
                    {
                        result = RevitResolveInfo.ResultEnum.NOT_NEEDED;
                        break;
                    }
                }

                //Update link with new path
                reference.GetLinkedFileStatus();
                // Reached when the paths differ, or when they match but the reference is relative
                // with a different stored path, or has another path type.
                bool loadLink = reference.GetLinkedFileStatus() == LinkedFileStatus.Loaded;
                //If the link is loaded, load it. If it is unloaded, keep unloaded
                model.RevitTransmissionData.SetDesiredReferenceData(id, localModelPath, localModelPath.ServerPath ? PathType.Server : PathType.Relative, loadLink);
                //Write back the changes.
                model.IsTransmitted = true;
                // The first matching id ends the loop. The stored path type follows only the new
                // path's server flag, Server or Relative, never Absolute.
                result = RevitResolveInfo.ResultEnum.SUCCESS;
                break;
            }
            return result;
        }

        public void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite)
        {
            // Only the source path becomes a model path; destFileLocalPath is passed on as a plain
            // string.
            using (ModelPath sourceModelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(sourceFilePath))
            {
                // Nothing here returns a status, so any failure in the Revit copy surfaces only as
                // an exception.
                m_revitAppUtility.RevitApp.CopyModel(sourceModelPath, destFileLocalPath, overwrite);
            }
        }

        public void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath)
        {
            // Errors from Revit reach the calling action unchanged.
            m_revitAppUtility.RevitApp.ExtractPartAtomFromFamilyFile(familyFilePath, xmlFilePath);
        }

        public void UpdateProjectInfo(Autodesk.Revit.DB.Document revitDoc, Dictionary<string, string> projectInfoDetails)
        {
            // Keys are matched case-sensitively against the fixed names below. Unknown keys are
            // ignored, and an empty dictionary changes nothing.
            foreach (string propertyName in projectInfoDetails.Keys)
            {
                //"Owner" doesn't show in Revit API
                string propertyValue = projectInfoDetails[propertyName];
                switch (propertyName)
                {
                    case "Author":
                        revitDoc.ProjectInformation.Author = propertyValue;
                        break;
                    case "Building_Name":
                        revitDoc.ProjectInformation.BuildingName = propertyValue;
                        break;
                    case "Client_Name":
                        revitDoc.ProjectInformation.ClientName = propertyValue;
                        break;
                    case "Organization_Description":
                        revitDoc.ProjectInformation.OrganizationDescription = propertyValue;
                        break;
                    case "Organization_Name":
                        revitDoc.ProjectInformation.OrganizationName = propertyValue;
                        break;
                    case "Project_Address":
                        revitDoc.ProjectInformation.Address = propertyValue;
                        break;
                    case "Project_Issue_Date":
                        // The issue date is stored as the given text, without parsing or a format
                        // check.
                        revitDoc.ProjectInformation.IssueDate = propertyValue;
                        break;
                    case "Project_Name":
                        revitDoc.ProjectInformation.Name = propertyValue;
                        break;
                    case "Project_Number":
                        revitDoc.ProjectInformation.Number = propertyValue;
                        break;
                    case "Project_Status":
                        revitDoc.ProjectInformation.Status = propertyValue;
                        break;
                    default:
                        break;
                }
            }
        }
        #region private functions

        private List<Autodesk.Revit.DB.View> GetAllViewsSheets(Autodesk.Revit.DB.Document revitDoc, Autodesk.Revit.DB.FilteredElementCollector viewFilter)
        {
            // Returns printable non-template views of every type, sheets included; the two helpers
            // below split this set by whether the view type is DrawingSheet.
            return viewFilter.Cast<Autodesk.Revit.DB.View>().Where(curView => !curView.IsTemplate && curView.CanBePrinted).ToList();
        }

        private List<Autodesk.Revit.DB.View> GetAllSheets(Autodesk.Revit.DB.Document revitDoc, Autodesk.Revit.DB.FilteredElementCollector viewFilter)
        {
            return viewFilter.Cast<Autodesk.Revit.DB.View>().Where(curView => !curView.IsTemplate && curView.CanBePrinted
                && (curView.ViewType == ViewType.DrawingSheet)).ToList();
        }

        private List<Autodesk.Revit.DB.View> GetAllViews(Autodesk.Revit.DB.Document revitDoc, Autodesk.Revit.DB.FilteredElementCollector viewFilter)
        {
            return viewFilter.Cast<Autodesk.Revit.DB.View>().Where(curView => !curView.IsTemplate && curView.CanBePrinted
            && curView.ViewType != ViewType.DrawingSheet).ToList();
        }

        private List<Autodesk.Revit.DB.View> GetSingleView(Autodesk.Revit.DB.Document revitDoc, Autodesk.Revit.DB.FilteredElementCollector viewFilter)
        {
            // Fallback order: the first printable 3D view, then the active view if it is printable
            // and not a template, then the first non-sheet view, then the first sheet, and finally
            // any printable view.
            IEnumerable<View> view3DEnumerables = viewFilter.Cast<View>().Where(curView => !curView.IsTemplate && curView.CanBePrinted
            && curView.ViewType == ViewType.ThreeD);

            if (view3DEnumerables.Count() > 0)
            {
                return new List<View>() { view3DEnumerables.First() };
            }
            else if (revitDoc.ActiveView != null && !revitDoc.ActiveView.IsTemplate && revitDoc.ActiveView.CanBePrinted)
            {
                return new List<View>() { revitDoc.ActiveView };
            }
            List<Autodesk.Revit.DB.View> views = GetAllViews(revitDoc, viewFilter);
            if (views.Count > 0)
            {
                return new List<View>() { views.First() };
            }
            views = GetAllSheets(revitDoc, viewFilter);
            if (views.Count > 0)
            {
                return new List<View>() { views.First() };
            }
            views = GetAllViewsSheets(revitDoc, viewFilter);
            if (views.Count > 0)
            {
                return new List<View>() { views.First() };
            }

            // An empty list makes GetViewSet return null.
            return new List<View>();
        }

        #endregion
    }
}
