/*
 * Resolves references in a file reference tree, reporting progress through an integer-and-message
 * callback.
 */
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using System;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileReferenceResolver
    {
        void Resolve(FileReferenceTree fileReferenceTree, Action<int, string> updateProgressBarStatus);
    }
}
