using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using System.Collections.Generic;
using System.Diagnostics;
using DWGDBXEngineWrapper;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.ExtensionHandler.AcadSynergy;

public class FileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
{
  private const string INVENTOR_REFID_NAME = "InventorRefId";
  private const string INVENTOR_LINKTYPE = "INVENTOR";

  /// <summary>
  /// This method gets called whenever Vault needs references imported.
  /// </summary>
  public void UpdateReferences(UpdateFileReferencesModel model)
  {
    // early out if no references
    if (model.GetUnprocessedReferences().Count() == 0)
    {
      return;
    }

    // early out if no reference comes from AutoCAD or has an empty source tag.
    if (!model.GetUnprocessedReferences().Any(x => string.Equals(x.SourceTag, "AutoCAD", StringComparison.OrdinalIgnoreCase)))
    {
      // Processing goes on if any reference is tagged AutoCAD or has an empty tag.
      if (!model.GetUnprocessedReferences().Any(x => string.IsNullOrEmpty(x.SourceTag)))
      {
        return;
      }
    }

    try
    {
      if (this.hasSynergyInventorReferences(model))
      {
        fixSynergyInventorChildren(model);
      }
    }
    catch (Exception ex)
    {
      // Note: this handler should not stop other source handlers from getting references.
      // AcadSynergy only handles these references in a very specific way, and other source handlers could still try
      // to get references on the root file if there is an error in this handler. So we just log this exception
      // and move on.

      Trace.WriteLine(ex);

      // Every reference that is still unprocessed is marked failed and given the exception text.
      foreach (var reference in model.GetUnprocessedReferences())
      {
        model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Failed, ex.ToString());
      }
    }
  }
  
  private bool hasSynergyInventorReferences(UpdateFileReferencesModel model)
  {
    // check if any AutoCAD reference points to an embedded Inventor drawing
    foreach (string refId in model.GetUnprocessedReferences().Select(reference => reference.RefId))
    {
      // Only a reference tagged exactly "AutoCAD", with case counted, and an id starting with
      // "SYN_INV" triggers the Inventor path.
      if ((model.GetReference(refId).SourceTag == "AutoCAD") && (refId.StartsWith("SYN_INV")))
        return true;
    }

    return false;
  }

  private bool fixSynergyInventorChildren(UpdateFileReferencesModel model)
  {
    string originalFilePath = model.SourceFile.FullPath;

    bool extWasUpdated = false;
    string tempDestFileName = null;

    try
    {
      bool isInventorDrawingFile = SynergyInventorWrapper.UnpackInventorDrawingFile(originalFilePath, ref tempDestFileName);

      // If the file is not an Inventor drawing, no result is reported and all references stay
      // unprocessed.
      if (!isInventorDrawingFile)
        return false;

      // reference to file - pattern for regex to grab refId
      // "InventorRefId" must be unique.  Referring to this value after it has been set in the Match group
      string pattern = SynergyInventorWrapper.GetSynergyInventorRefIdPattern();

      List<FileReference> inventorRefs = new List<FileReference>();
      // Keep only the references whose id matches the pattern.
      foreach (string refId in model.GetUnprocessedReferences().Select(reference => reference.RefId))
      {
        // Ids that do not match the pattern are left for other handlers.
        Match m = Regex.Match(refId, pattern);
        if (m.Success)
          inventorRefs.Add(new FileReference(m.Groups[INVENTOR_REFID_NAME].Value, model.GetReference(refId).Path, INVENTOR_LINKTYPE));
      }

      // The inner model points at the unpacked temporary file, so the redirection stream it yields
      // names that temporary path until it is replaced with the original path.
      UpdateFileReferencesModel updateFileRefModel = new UpdateFileReferencesModel(model.VaultConnection, new FilePathAbsolute(tempDestFileName), inventorRefs, false, model.Properties);

      Autodesk.DataManagement.Client.ExtensionHandler.Inventor.FileReferenceProvider fileProvider = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.FileReferenceProvider();

      string redirectionStream;

      fileProvider.UpdateReferences(updateFileRefModel, out redirectionStream);

      //Restore the original file path recorded in stream.
      redirectionStream = redirectionStream.Replace(tempDestFileName, originalFilePath);

      // Redirections are written to the original drawing, not the temporary copy, which is deleted
      // afterwards.
      extWasUpdated = SynergyInventorWrapper.SetRedirectionsInfo(originalFilePath, redirectionStream);
      Trace.WriteLine("-----Synergy RedirectionStream Start-----");
      Trace.WriteLine(redirectionStream);
      Trace.WriteLine("-----Synergy RedirectionStream End-----");

      // update each reference
      foreach (FileReference reference in inventorRefs)
      {
        FileReferenceUpdateStatus status = updateFileRefModel.GetStatus(reference);
        // A reference with no status stays unprocessed in the outer model.
        if (status == null)
          continue;
        // The inner model only knows the id captured by the pattern, so the "SYN_INV:IDW:" prefix
        // is put back to address the outer model's reference.
        model.SetUpdateReferenceResult("SYN_INV:IDW:" + status.Reference.RefId, status.Status, status.ResultDescription);
      }
    }
    catch (Exception ex)
    {
      // Errors are only logged. Results already set stay set, and the method returns true only if
      // SetRedirectionsInfo had already succeeded.
      Trace.TraceError(ex.ToString());
    }
    finally
    {
      try
      {
        // The temporary file is removed on every path. A failed delete is logged rather than
        // thrown so it cannot hide the result.
        if (tempDestFileName != null && File.Exists(tempDestFileName))
          File.Delete(tempDestFileName);
      }
      catch (Exception ex)
      {
        Trace.TraceError(ex.ToString());
      }
    }

    return extWasUpdated;
  }

}
