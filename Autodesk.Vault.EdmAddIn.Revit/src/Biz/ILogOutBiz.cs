/*
 * Declares a single Logout operation for the add-in.
 */
using System.Security.Cryptography;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    internal interface ILogOutBiz
    {
        void Logout();
    }
}
