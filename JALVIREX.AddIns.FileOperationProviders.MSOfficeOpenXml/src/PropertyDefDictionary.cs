/*
 * Maps named document properties to a property-set identifier, a property id within that set and a
 * native vt: type, stored as PropertyDefinition objects. Building each entry runs
 * PropertyDefinition's checks: the set id must be a braced GUID in uppercase hex, the property id
 * must not be blank, and the native type must resolve through a SQL name to a DataTypeEnum. One
 * bad entry therefore makes this constructor throw. GetPropertyDefinition searches the other way,
 * from set, id and type back to a definition.
 */
using JALVIREX.Addins.Common.Utils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// Definitons http://msdn.microsoft.com/en-us/library/aa380374%28v=vs.85%29.aspx?appId=Dev10IDEF1&l=EN-US&k=k%28PROPVARIANT%29;k%28VT_I8%29;k%28VT_LPSTR%29&rd=true
    /// </summary>
    internal class PropertyDefDictionary : SortedDictionary<string, PropertyDefinition>
    {
        /// <summary>
        /// Keys compare with InvariantCultureIgnoreCase, so "dc:title" and "DC:TITLE" are one key.
        /// Enumeration follows that sorted order, and adding a name that differs only in case
        /// throws ArgumentException.
        /// </summary>
        public PropertyDefDictionary() : base(StringComparer.InvariantCultureIgnoreCase)
        {
            #region Extended Properties
            
            // Ids are stored as text and matched exactly by GetPropertyDefinition, so "2" and "02"
            // are different ids.
            Add("cp:category", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "2", "vt:lpwstr"));
            Add("PresentationFormat", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "3", "vt:lpwstr"));
            Add("Lines", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "5", "vt:int"));
            Add("Paragraphs", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "6", "vt:int"));
            Add("Slides", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "7", "vt:int"));
            Add("Notes", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "8", "vt:int"));
            Add("HiddenSlides", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "9", "vt:int"));
            Add("MMClips", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "10", "vt:int"));
            Add("ScaleCrop", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "11", "vt:bool"));
            Add("Manager", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "14", "vt:lpwstr"));
            Add("Company", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "15", "vt:lpwstr"));
            Add("LinksUpToDate", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "16", "vt:bool"));
            Add("cp:contentStatus", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftDocumentSummaryId, "27", "vt:lpwstr"));
            
            // HyperlinkBase alone uses StorageId and a non-numeric id, "Hyperlinkbase", which a
            // lookup must match with exactly that casing.
            Add("HyperlinkBase", new PropertyDefinition(PropertySetIdDefinitions.StorageId, "Hyperlinkbase", "vt:lpwstr"));
            
            #endregion

            #region Summary Properties

            Add("dc:title", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "2", "vt:lpwstr"));
            Add("dc:subject", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "3", "vt:lpwstr"));
            Add("dc:creator", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "4", "vt:lpwstr"));
            Add("cp:keywords", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "5", "vt:lpwstr"));
            Add("dc:description", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "6", "vt:lpwstr"));
            Add("Template", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "7", "vt:lpwstr"));
            Add("cp:lastModifiedBy", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "8", "vt:lpwstr"));
            Add("cp:revision", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "9", "vt:lpwstr"));
            // vt:filetime resolves through "datetime" in GetDataTypes, which gives these three
            // entries their date category.
            Add("cp:lastPrinted", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "11", "vt:filetime", "", DataTypeEnum.DateType));
            Add("dcterms:created", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "12", "vt:filetime", "", DataTypeEnum.DateType));
            Add("dcterms:modified", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "13", "vt:filetime", "", DataTypeEnum.DateType));
            Add("Pages", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "14", "vt:int"));
            Add("Words", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "15", "vt:int"));
            Add("Characters", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "16", "vt:int"));
            Add("Application", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "18", "vt:lpwstr"));
            Add("DocSecurity", new PropertyDefinition(PropertySetIdDefinitions.MicrosoftSummaryId, "19", "vt:int"));
            #endregion
        }

        /// <summary>
        /// Finds a definition by linear scan: an entry matches only when its set id, property id
        /// and data type all equal the arguments. The ids are compared with case-sensitive string
        /// Equals, even though the keys are case-insensitive. With no match, FirstOrDefault yields
        /// a default KeyValuePair whose Value is null, so the caller gets null. With several
        /// matches, the first in sorted key order wins. For example, (StorageId, "hyperlinkbase",
        /// any type) returns null because the stored id is "Hyperlinkbase".
        /// </summary>
        public PropertyDefinition GetPropertyDefinition(string propSetId, string propId, DataTypeEnum dataType)
        {
            return this.Where(x => x.Value.PropertySetId.Equals(propSetId) && x.Value.PropertyId.Equals(propId) && x.Value.DataType == dataType).FirstOrDefault().Value;
        }

    }
}
