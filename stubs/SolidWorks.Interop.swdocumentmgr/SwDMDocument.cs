// Stand-in for the document manager's document interfaces (SolidWorks.Interop.swdocumentmgr):
// the members the wrapper calls, no implementation (only the licensed engine provides one).
namespace SolidWorks.Interop.swdocumentmgr
{
    /// <summary>
    /// In the interop assembly these are COM-imported interfaces carrying GUIDs. Here they are
    /// plain .NET interfaces, so only a managed class can implement them and no COM object can be
    /// cast to them.
    /// </summary>
    public interface ISwDMDocument
    {
        string Author { get; set; }
        string Comments { get; set; }
        string Keywords { get; set; }
        string Subject { get; set; }
        string Title { get; set; }
        string FullName { get; }
        string CreationDate { get; }
        string LastSavedDate { get; }
        string LastSavedBy { get; }
        SwDMConfigurationMgr ConfigurationManager { get; }
        SwDmDocumentSaveError Save();
        SwDmDocumentSaveError SaveAs(string FileName);
        void CloseDoc();
        bool AddCustomProperty(string FieldName, SwDmCustomInfoType FieldType, string FieldValue);
        object GetCustomPropertyNames();
        string GetCustomPropertyValues(string FieldName, out SwDmCustomInfoType FieldType, out string LinkedTo);
        bool SetCustomProperty(string FieldName, string FieldValue);
        bool DeleteCustomProperty(string FieldName);
        int GetCustomPropertyCount();
        int GetVersion();
        object GetViews();
        void ReplaceReference(string OldReference, string NewReference);
        object GetSheetNames();
        void GetSheetProperties(string SheetName, out object Props);
        object WhereUsed(SwDMSearchOption pSrcOption);
    }

    public interface SwDMDocument : ISwDMDocument
    {
    }

    public interface SwDMDocument14 : SwDMDocument
    {
        object GetAllExternalReferences4(SwDMSearchOption pSrcOption, out object pBrokenRefVar, out object pIsVirtual, out object pTimeStamp);
    }

    public interface SwDMDocument22 : SwDMDocument14
    {
        SwDmToolboxPartType ToolboxPart { get; }
        object[] GetCutListItems2();
        object GetSheets();
        string GetActiveSheetName();
        SwDMTable GetTable(string TableName);
        object GetTableNames(SwDmTableType TableType);
        void GetChangedReferences(out object OriginalReferences, out object NewReferences);
        int GetSheetCount();
        int GetSheetFormatPath(string SheetName, out string FormatPath);
        int GetExternalFeatureReferences2(SwDMExternalReferenceOption2 pExtRefOption);
    }

    public enum SwDmToolboxPartType
    {
        swDmNotAToolboxPart = 0,
        swDmToolboxStandardPart = 1,
        swDmToolboxCopiedPart = 2,
    }
}
