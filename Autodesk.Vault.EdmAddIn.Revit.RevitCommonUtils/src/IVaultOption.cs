namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Linq;

    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    using DynamoService;
    using Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

    /// <summary>
    /// Reads and writes publish and folder mapping settings held in the Dynamo service.
    /// </summary>
    public interface IVaultOption
    {
        /// <summary>
        /// Left query NameValue:
        /// LoadingViewGeom, key:AVTK_LoadAllViewportGeom, value:true or false 
        /// LoadingViewText, key:AVTK_LoadViewportText, value:true or false
        ///  ExportViewsAsDWG,key:AVTK_ExportViewsAsDWF,value:true or false
        /// ReplaceReferenceView,key:AVTK_CompleteClashDetectiveView,value:true or false
        /// ExportViewsName,key:AVTK_ViewsToExport,value:{view Element unique Id}
        /// 3DViewsName,key:AVTK_3DViewsToExport,value:{3D view glement Id}
        /// ExportOptions,AVTK_PublishPanSets,value:"fileNameOptions:{1(PropName)|2(ViewName)|3(Custom)}-PropName:{file name or property display name or property system name depends on ExportFileName}-CustomText:view name or {property system name}" }
        ///ExportOptions,AVTK_PublishPanSets,value:"exportFileName:{0(RevitFile)|1(customizedFileName)}-customName:{custom File Name}
        /// Outpput Sheet, key:AVTK_Sheetlist and AVTK_Sheetlist_1.....; 
        ///    value:"revitfilePath*DWFFilePath*RevitSheetUniqueID*SheetVaultPath",
        ///    ***Note: AVTK_SaveSettings represents Rememeber My selection from UI.
        ///    ***Dynamo default setting merge with dynamo node input,only set option with CopyFrom iLogic and dynamo Node.
        /// </summary>
        RevitPublishOption GetRevitPublishOptions();

       

        /// <summary>
        ///     Get Excel Folder Mapping Infomation from Dynamo Runner
        /// </summary>
        FolderMapping GetFolderMapping();

        /// <summary>
        ///     set Exce Folder Mapping to Dynamo Settings
        /// </summary>
        void SetFolderMapping(FolderMapping folderMapping);
    }
}
