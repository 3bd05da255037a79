// Stand-in for the drawing-engine wrapper's helpers for drawings that embed an Inventor drawing
// (DWGDBXEngineWrapper.SynergyInventorWrapper). No drawing engine is installed; as with the engine
// stand-in of 109/116 (stubs/DBXEngineWrapper), a host document of the Inventor stand-in (the XML
// document of stubs/FileReferenceManager) saved as .dwg is such a drawing, and the Inventor drawing
// it holds is the document itself.
using System;
using System.IO;

namespace DWGDBXEngineWrapper
{
    public static class SynergyInventorWrapper
    {
        /// <summary>Whether the drawing holds views of an Inventor model (an embedded Inventor drawing).</summary>
        public static bool HasInventorModelDocViews(string fileName)
        {
            return FRMxDocumentFile.Load(fileName) != null;
        }

        /// <summary>
        /// Writes the embedded Inventor drawing to a new .idw file beside the drawing; false, with no
        /// file, when the drawing holds none.
        /// </summary>
        public static bool UnpackInventorDrawingFile(string fileName, ref string inventorDrawingFile)
        {
            if (!HasInventorModelDocViews(fileName))
                return false;
            inventorDrawingFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)),
                Path.GetFileNameWithoutExtension(fileName) + "." + Guid.NewGuid().ToString("N") + ".idw");
            File.Copy(fileName, inventorDrawingFile);
            return true;
        }

        /// <summary>The reference ids of the embedded drawing's references: "SYN_INV:IDW:" and the Inventor id.</summary>
        public static string GetSynergyInventorRefIdPattern()
        {
            return "^SYN_INV:IDW:(?<InventorRefId>.+)$";
        }

        /// <summary>Stores the Inventor redirection XML in the drawing's embedded Inventor drawing.</summary>
        public static bool SetRedirectionsInfo(string fileName, string redirections)
        {
            FRMxDocumentFile doc = FRMxDocumentFile.Load(fileName);
            if (doc == null)
                return false;
            doc.RedirectionInfo = redirections;
            doc.Save();
            return true;
        }
    }
}
