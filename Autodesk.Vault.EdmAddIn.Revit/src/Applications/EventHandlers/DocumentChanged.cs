using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    public class DocumentChanged
    {
        /// <summary>
        /// Checks out the changed document's file when the helper reports it is eligible; does
        /// nothing when not signed in.
        /// </summary>
        public void Handler(object sender, Autodesk.Revit.DB.Events.DocumentChangedEventArgs dcargs)
        {
            //There are something wrong with the document when it failed in opening the document.
            //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
            //So I use the function IsSignedIn to solve this issue.
            //It also solved another issue.
            //In Revit 2016, GetDocument method may cause the Crash of Revit. In order to prevent the crash problem, 
            //we need extra measures to ensure the document is not null.
            var isSignedIn = VaultCommand.IsSignedIn();
            if (!isSignedIn) return;

            var document = dcargs.GetDocument();
            var helper = ClassFactory.Resolve<IDocumentChangedHelper>();
            global::Connectivity.Services.Document.File doc = null;
            // The helper fills doc with the matching server file only when it returns true, and
            // that value is passed on to the checkout.
            if (helper.CanCheckOutDocumentFile(document, out doc))
            {
                helper.CheckOutDocumentFile(document, doc);
            }
        }
    }
}
