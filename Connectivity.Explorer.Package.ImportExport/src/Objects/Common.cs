/*
 * Shared enumerations and constants for the import/export package: data file formats, BOM property
 * definition names, restriction and resolution statuses, error codes, item types, lifecycle states
 * and COM error codes. The code is declarations only, with no methods or state. It spans two
 * namespaces, Objects and Util.
 */
using System;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Reflection;
using ACW = Autodesk.Connectivity.WebServices;
using VDF = Autodesk.DataManagement.Client.Framework;
using VDFV = Autodesk.DataManagement.Client.Framework.Vault.Currency;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    #region DataFileFormat
    /// <summary>
    /// Every value is explicit, so the numbers stay stable if members are reordered. XLS (7) and
    /// CSV (8) come after OTHER (6), so the numeric order does not group related formats.
    /// </summary>
    public enum DataFileFormat : int
    {
        DWF = 0,
        CSV_LEVEL = 1,
        CSV_PARENT = 2,
        TDL_LEVEL = 3, 
        TDL_PARENT = 4,
        XML = 5,
        OTHER = 6,
        XLS = 7,
        CSV = 8,
    }
    
    #endregion

    #region BOM Property Definition Name
    /// <summary>
    /// List which contains the Property Definition Name of BOM's properties
    /// </summary>
    public static class BOMAttribute
    {
        /// <summary>
        /// Each name joins a readable label to the same hyphenated suffix. Only the label part
        /// differs between the constants.
        /// </summary>
        public const string BOMIndicator = "BOMIndicator-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string BOMStructure = "BOMStructure-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        /// <summary>
        /// Contains the Property Definition Name of Quantity Property
        /// </summary>
        public const string Quantity = "Quantity-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string DetailID = "DetailID-41FF056B-8EEF-47E2-8F9E-490BC0C52C71"; 
        public const string UoM = "UoM-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string PositionNumber = "PositionNumber-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string BOMOrder = "BOMOrder-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string InstCount = "InstCount-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
        public const string UnitSize = "UnitSize-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";
    }
    #endregion

    #region EnumClientManagement

    /// <summary>
    /// No values are given, so None is 0 and each later member counts up by one, ending at Released
    /// = 12. Inserting a member in the middle shifts every later number.
    /// </summary>
    public enum RestrictionStatus
    {
        None,
        Ignore,
        Failure,
        ParentPrevent,
        CloakedChildren,
        ReadOnly,
        NotOwned,
        Locked,
        Inaccessible,
        ChangeOrderControl,
        CircularReference,
        AttachmentFailure,
        Released
    }

    /// <summary>
    /// Numbering starts at 1000, so NotReleasedOrObsolete is 1001 and
    /// RelatedItemsNotReleasedOrObsolete is 1002. This keeps these values apart from
    /// RestrictionStatus's 0–12 when both are stored as integers.
    /// </summary>
    public enum ClientRestrictionStatus
    {
        None = 1000,
        NotReleasedOrObsolete,
        RelatedItemsNotReleasedOrObsolete
    }

    #endregion

    #region EnumResolutionMethod

    /// <summary>
    /// Values count up from 0, so None is also default(ResolutionMethod) and CanNotImport is 4.
    /// </summary>
    public enum ResolutionMethod
    {
        None,
        Ignore,
        Overwrite,
        Create,
        CanNotImport,
    }

    #endregion

}
namespace Connectivity.Explorer.Package.ImportExport.Util
{
    #region ExceptionUtil

    /// <summary>
    /// Codes fall into ranges: 5000s for unsupported features, 6000s for file and argument
    /// problems, 7000s for values not following a server scheme, and 8000s for configuration,
    /// mapping and messaging failures.
    /// </summary>
    public enum GenericERPExceptionCode
    {
        Not_Supported_Exception = 5000,
        To_Be_Implement = 5001,
        File_Content_Not_Match_File_Type_User_Specified = 6000,
        File_Format_Error = 6001,
        File_Format_Error_Has_An_Empty_Line = 6002,
        File_Format_Error_Has_Not_Same_Count_Field_Every_Line = 6003,
        File_Format_Error_Has_Duplicate_Column = 6004,
        File_Format_Error_Empty_File_Or_No_Items = 6005,
        File_Name_Empty = 6006,
        Argument_Reference_Is_Null = 6007,
        Argument_Is_Empty = 6008,
        File_Not_Found = 6009,
        Directory_Not_Found = 6010,
        Unauthorized_Access = 6011,
        Path_Too_Long = 6012,
        ImportJobNotFound = 6013,
        ImportFileNotFound = 6014,
        ItemNumber_Format_Not_Following_Scheme_From_Server = 7000,
        ItemType_Format_Not_Following_Scheme_From_Server = 7001,
        ItemRevisionNumber_Format_Not_Following_Scheme_From_Server = 7002,
        ItemUOM_Format_Not_Following_Scheme_From_Server = 7003,
        ItemLifeCycleState_Format_Not_Following_Scheme_From_Server = 7004,
        ItemTitle_Format_Not_Following_Scheme_From_Server = 7005,
        Read_Configuration_Xml_File_Error_For_MSMQ = 8000,
        Read_Configuration_Xml_File_Error_For_Email = 8001,
        Read_Configuration_Xml_File_Error_For_None = 8002,
        Read_Configuration_Xml_File_Error_For_Other = 8003,
        InvalidMappingInfor = 8004,//Current mapping table is not valid
        LoadMappingInforFailed = 8005,
        SaveMappingInforFailed = 8006,
        OldMappingFormatNotSupported = 8007,//Old mapping format is not supported.
        DisplaySummaryFailed = 8008,
        UnSupportedMessagingSystemType = 8009,
    }
    
    #endregion

    #region ItemType

    /// <summary>
    /// Numbering starts at 1, so default(ItemTypeEnum), which is 0, matches no named member.
    /// </summary>
    public enum ItemTypeEnum
    {
        Part = 1,
        Assembly = 2,
        Document = 3,
        Purchased = 4,
        General = 5,
    }

    #endregion

    #region ItemLifeCycleState

    /// <summary>
    /// Numbering starts at 0, so an unset value reads as WorkInProgress.
    /// </summary>
    public enum ItemLifeCycleStateEnum
    {
        WorkInProgress = 0,
        Pending = 1,
        Released = 2,
        Obsolete = 3,
    }

    #endregion

    #region COMException

    /// <summary>
    /// The values are explicit and not contiguous. Casting any other integer to this enum gives an
    /// unnamed value rather than an error.
    /// </summary>
    public enum COMExceptionCode
    {
        FileOpenError = 516,
        FileWriteError = 518,
        DWFFileVersionError = 535
    }

    #endregion

}
