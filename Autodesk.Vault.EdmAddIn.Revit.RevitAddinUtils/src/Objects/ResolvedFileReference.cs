/*
 * Holds a resolved file's local and Vault paths; the two reference lists have no access modifier,
 * so they are private.
 */
using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects {
    public class ResolvedFileReference {
        public String filePath { get; set; }
        public String vaultPath { get; set; }
        List<ResolvedFileReference> ReferenceFiles { get; set; }
        List<FileReference> FileReferences { get; set; }
    }
}
