/*
 * Plain data holders for exporting items. ItemProperty pairs a field name with a value, and
 * ExportItemsWizard carries the export's selections, item lists, target file, format, error and
 * BOM flags, and restriction state. ItemExportDetailInfo joins an item to its BOM record and
 * merges both sets of UDPs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Connectivity.Explorer.Package.ImportExport.Util;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// A mutable name/value pair. Both strings stay null until set.
    /// </summary>
    public class ItemProperty
    {
        private string m_fieldName;
        private string m_fieldValue;
        public ItemProperty()
        {
        }
        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }
        public string FieldValue
        {
            get { return m_fieldValue; }
            set { m_fieldValue = value; }
        }
    }
    public class ExportItemsWizard
    {
        public List<long> UserSelectContent;
        public List<ItemInfo> ItemsListExported;
        public List<ItemInfo> ItemsList;
        public Summary WizardSummary;
        public string ExportFileFullName;
        public BOMItemInfo BOM;
        public MappingInfo MappingInfo;
        public DataFileFormat ExportFileFormat;
        public bool IsExportError;
        public bool IsUDPExisting;
        /// <summary>
        /// Created once per wizard and exposed without a setter, so callers change this one object
        /// instead of replacing it.
        /// </summary>
        private ItemExportRestrictState m_ItemExportRestrictState = new ItemExportRestrictState();
        public ItemExportRestrictState ItemExportRestrictState
        {
            get
            {
                return m_ItemExportRestrictState;
            }
        }
        public int DataSystemIDSelected=-1;
        /// <summary>
        /// Starts empty rather than null, so entries can be added without a check.
        /// </summary>
        public List<ItemExportDetailInfo> ItemExpDetList=new List<ItemExportDetailInfo>();
        public bool BomExport { get; set; }
        public bool BomExportTip { get; set; }
        public DateTime BomExportDateTime { get; set; }

        public ExportItemsWizard()
        {
            PSEnumNames enumNames = new PSEnumNames();
            BomExport = false;
            BomExportTip = false;
        }
    }
    public class ItemExportDetailInfo
    {
        public readonly ItemInfo itemInfo;
        public readonly BOMItemInfo bomInfo;

        /// <summary>
        /// Neither argument is checked; AllUDPs reads both, so both must be non-null by then.
        /// </summary>
        public ItemExportDetailInfo(ItemInfo iinfo, BOMItemInfo binfo)
        {
            itemInfo = iinfo;
            bomInfo = binfo;
        }

        public IEnumerable<UDP> AllUDPs
        {
            get
            {
                // A null list counts as empty, and Union drops duplicates in first-seen order:
                // item {a,b} with BOM {b,c} gives a, b, c.
                return (this.itemInfo.UDPs ?? new List<UDP>()).Union(this.bomInfo.UDPs ?? new List<UDP>());
            }
        }
    }
}
