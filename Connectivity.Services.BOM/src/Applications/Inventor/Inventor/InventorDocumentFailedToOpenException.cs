/*
 * Defines the exception raised when Inventor fails to open a document; its message includes the
 * full file name.
 */
using System;

namespace Connectivity.Services.BOM.Applications.Inventor.Inventor
{
    public class InventorDocumentFailedToOpenException : Exception
    {
        public InventorDocumentFailedToOpenException(string FullFileName) 
            : base($"Failed to open document '{FullFileName}' in Inventor")
        {

        }
    }
}
