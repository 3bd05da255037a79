/*
 * Gathers a Vault file's unprocessed references into a Revit resolve map keyed by reference id,
 * then asks the Dynamo server to update the links in the source file in one call. Each reference
 * is first marked Unprocessed, then all are marked Processed if the call returns, or Failed with
 * the exception message if anything throws.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DynamoService;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Revit
{
    public class FileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
    {
        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            var resolveInfo = new RevitResolveInfo();
            // The same collection is walked up to three times, so the references sent are the ones
            // later given a status.
            var unprocessedReferences = model.GetUnprocessedReferences();
            foreach (var reference in unprocessedReferences)
            {
                RevitResolveInfo.PathAndLinkType pathLinkType = new RevitResolveInfo.PathAndLinkType()
                {
                    LinkType = reference.SourceTag,
                    Path = reference.Path.FullPath,
                    Result = RevitResolveInfo.ResultEnum.NOT_PROCESSED,
                    ResultDescription = string.Empty
                };

                // For a repeated RefId, the first path and link type are kept and later ones only
                // receive a status.
                if (!resolveInfo.RefMap.ContainsKey(reference.RefId))
                    resolveInfo.RefMap.Add(reference.RefId, pathLinkType);

                model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Unprocessed, string.Empty);
            }

            try
            {
                var dynamoManager = ClassFactory.Resolve<IDynamoServiceManager>();
                // A single call covers every link, so success or failure applies to the whole
                // batch, and the per-entry Result values in RefMap are not read back.
                dynamoManager.GetDynamoServer().UpdateLinks(model.SourceFile.FullPath, resolveInfo);
                foreach (var reference in unprocessedReferences)
                {
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Processed, string.Empty);
                }
            }
            catch(System.Exception e)
            {
                foreach (var reference in unprocessedReferences)
                {
                    // Each reference gets the same message, because the failure cannot be tied to
                    // one link.
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Failed, e.Message);
                }
            }
        }
    }
}
