/*
 * Writes each unprocessed reference's new path into the source file through a
 * BelretecObjectDataFileParser, choosing which property to set from the reference's RefId. Each
 * reference is then marked as succeeded or failed according to the result of Flush.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Autodesk.Civil.RalroNor;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Acad
{
    internal class C3DDataFileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
    {
        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            if (model.GetUnprocessedReferences().Count() == 0)
            {
                return;
            }

            try
            {
                var parentPath = model.SourceFile.FullPath;

                foreach (var reference in model.GetUnprocessedReferences())
                {
                    string childPath = reference.Path.FullPath;
                    // A new parser is built for each reference, so each property change is flushed
                    // on its own.
                    BelretecObjectDataFileParser belretecObjParser = new BelretecObjectDataFileParser(parentPath);
                    // If the source is not C3D XML, the method returns at the first reference and
                    // no reference gets a result.
                    if (!belretecObjParser.IsC3DXML())
                        return;

                    // RefIds are matched without regard to case, so "Source File" sets
                    // BelretecSourceDrawing. A RefId matching neither name sets nothing, but Flush
                    // still runs and its result still decides the status.
                    if (0 == string.Compare(reference.RefId, "source file", true))
                    {
                        belretecObjParser.SetPropertyValue("BelretecSourceDrawing", childPath);
                    }
                    else if (0 == string.Compare(reference.RefId, "parent alignment", true))
                    {
                        belretecObjParser.SetPropertyValue("BelretecParentXMLFilename", childPath);
                    }
                    if (belretecObjParser.Flush())
                    {
                        model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, Resource.SUCCESS);
                    }
                    else
                    {
                        model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.FAILED, Resource.FAIL_TO_C3D_SHARE_OBJECT_FILE);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any reference left without a result when an exception is thrown stays
                // unprocessed.
                Trace.WriteLine(ex);
            }
        }
    }
}
