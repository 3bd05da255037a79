// Stand-in for the document manager's configuration, component, search-option, reference-option,
// cut-list and table interfaces (SolidWorks.Interop.swdocumentmgr): the members the wrapper calls,
// no implementation (only the licensed engine provides one).
namespace SolidWorks.Interop.swdocumentmgr
{
    /// <summary>
    /// Like the document interfaces, these are plain .NET interfaces here, whereas the interop
    /// assembly declares them as COM imports with GUIDs. A COM object handed out by the real engine
    /// would therefore not cast to them.
    /// </summary>
    public interface SwDMConfigurationMgr
    {
        string GetActiveConfigurationName();
        SwDMConfiguration GetConfigurationByName(string ConfigName);
        object GetConfigurationNames();
    }

    public interface ISwDMConfiguration
    {
        string Name { get; }
        object GetCustomPropertyNames();
        string GetCustomPropertyValues(string FieldName, out SwDmCustomInfoType FieldType, out string LinkedTo);
        object GetPreviewPNGBitmapBytes(out SwDmPreviewError result);
    }

    public interface SwDMConfiguration : ISwDMConfiguration
    {
    }

    public interface SwDMConfiguration16 : SwDMConfiguration
    {
        object[] GetCutListItems();
    }

    public interface SwDMComponent7
    {
        bool IsSuppressed();
        SwDmDocumentType DocumentType { get; }
        string Name { get; }
        string Name2 { get; }
        string PathName { get; }
        string ConfigurationName { get; }
        bool IsVirtual { get; set; }
        int ExcludeFromBOM { get; }
        bool Replace(string FileName, string ConfigName, bool ReattachMates);
        ISwDMDocument GetDocument2(bool allowReadOnly, SwDMSearchOption pSrcOption, out SwDmDocumentOpenError result);
    }

    public interface SwDMSearchOption
    {
        int SearchFilters { get; set; }
        void ClearAllSearchPaths();
        bool AddSearchPath(string newPath);
    }

    public interface SwDMExternalReferenceOption2
    {
        SwDMSearchOption SearchOption { get; set; }
        bool NeedSuppress { get; set; }
        string Configuration { get; set; }
        object ExternalReferences { get; }
        object ReferencedConfigurations { get; }
        SwDmExternalReferenceStatus BrokenStatus { get; }
        object IDs { get; }
        bool ReferencedFeatures(out object FeatureNames, out object FeatureTypes);
    }

    public enum SwDmExternalReferenceStatus
    {
        swDmExternalReferenceStatusUnknown = 0,
        swDmExternalReferenceStatusBroken = 1,
        swDmExternalReferenceStatusNotBroken = 2,
    }

    public interface ISwDMCutListItem2
    {
        string ChildFolderName { get; }
        bool IsSubFolder { get; }
        string Name { get; }
        int Quantity { get; }
        object[] GetCustomPropertyNames();
        string GetCustomPropertyValue2(string PropertyName, out SwDmCustomInfoType PropertyType, out string ResolvedValue);
    }

    public interface SwDMTable : ISwDMTable
    {
    }

    public interface ISwDMSheet
    {
    }
}
