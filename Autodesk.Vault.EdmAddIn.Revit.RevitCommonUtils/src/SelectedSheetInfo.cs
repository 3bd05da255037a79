using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// A sheet of a model picked to be added to the vault: its element id, whether it is enabled,
    /// and the master id of the vault file that already holds it (none when no file holds it yet). Handed to the
    /// add-sheets job serialized.
    /// </summary>
    [Serializable]
    public class SelectedSheetInfo
    {
        public long SheetId { get; set; }

        public bool Enabled { get; set; }

        public long? ExistingSheetMasterId { get; set; }
    }
}
