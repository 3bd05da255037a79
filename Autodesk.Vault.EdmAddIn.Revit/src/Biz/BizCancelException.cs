using System;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary> Stops a business operation that the user (or the operation itself) cancelled; caught and only logged. </summary>
    public class BizCancelException : Exception
    {
        public BizCancelException()
            : base("The operation was cancelled.")
        {
        }
    }
}
