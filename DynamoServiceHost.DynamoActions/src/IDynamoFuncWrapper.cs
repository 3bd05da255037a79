/*
 * Declares the Revit operations that the actions depend on. IRevitAppUtility exposes the Revit
 * application, and IDynamoFuncWrapper gathers document opening, view selection, DWF export, link
 * resolution, model copying, family part-atom extraction and project information updates, so
 * actions call them through an injected instance.
 */
using System.Collections.Generic;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using DynamoService;

namespace DynamoServiceHost.DynamoActions
{
    public interface IRevitAppUtility
    {
        Autodesk.Revit.ApplicationServices.Application RevitApp { get; }
    }

    public interface IDynamoFuncWrapper
    {
        Document OpenDocument(string revitFilePath);

        DWFExportOptions ConvertToDWFExportOptions(RevitPublishOption revitPublishOption);

        ViewSet GetViewSet(Document revitDoc, ViewSelection viewSelection);

        ViewSet GetViewSet(Document revitDoc, long viewId);

        bool Export(Document revitDoc, ViewSet views, DWFExportOptions exportOptions,
            string targetFilePath, bool isDwfx);

        /// <summary>
        /// UpdateLinksAction stores the returned code on the entry it passed in, and records
        /// FAILURE there if this call throws.
        /// </summary>
        RevitResolveInfo.ResultEnum ResolveLink(TransmissionModel model, string refId, RevitResolveInfo.PathAndLinkType pathAndLinkType);

        void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite);

        void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath);

        void UpdateProjectInfo(Document revitDoc, Dictionary<string, string> projectInfoDetails);
    }
}
