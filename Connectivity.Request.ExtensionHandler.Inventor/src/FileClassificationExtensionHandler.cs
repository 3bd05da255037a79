/*
 * Classifies DWG files: a file that the reference utility recognises as an Inventor drawing is
 * reported as a design representation, and any other file gets no classification.
 */
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Autodesk.Connectivity.WebServices;


namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [ExtensionHandler("dwg")]
    internal class FileClassificationExtensionHandler : IFileClassificationExtensionHandler
    {
        public FileClassification GetFileClassification(RequestContext rContext, string fullFileName)
        {
            // A fresh utility is built from the request context on each call, so no state carries
            // over between files.
            FixReferenceUtils util = new FixReferenceUtils(rContext);
            
            if(util.IsInventorDWG(fullFileName))
            {
                return FileClassification.DesignRepresentation;
            }            

            return FileClassification.None;
        }
    }
}
