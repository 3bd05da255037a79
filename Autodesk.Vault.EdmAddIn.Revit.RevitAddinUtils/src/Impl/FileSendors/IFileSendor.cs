/*
 * Declares a sender that, for a FileSendorContext and DWF option, reports whether sending is
 * needed and sends, returning a File. A settable callback is used to check for cancel.
 */
using System;

using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileSendors
{
    public interface IFileSendor
    {
        File Send(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption, string checkOutComments, string checkInComments);

        bool NeedToSend(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption);

        Func<bool> CheckForCancelOperation { get; set; }

    }
}
