/*
 * Defines an exception for file reading, path access, server scheme checks, configuration and
 * mapping errors. Its message is either a fixed default, a caller-given string or a localized
 * Resource string chosen from an error code. ExceptionCodeToString maps each
 * GenericERPExceptionCode member to one Resource property. The code-taking constructor passes that
 * text to the ResolvableException base, so the message is fixed when the exception is built.
 */
using System;

using Resource = Connectivity.Explorer.Package.ImportExport.Resource;
namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class GenericERPException : Connectivity.Common.ResolvableException
    {
        /// <summary>
        /// Construct a default GenericERPException object
        /// </summary>
        public GenericERPException()
            : base("Generic ERP Exception\n") { }

        /// <summary>
        /// Construct a specified GenericERPException object with the exception type: code
        /// </summary>
        /// <param name="code">The expected exception type</param>
        public GenericERPException(GenericERPExceptionCode code)
            : base(ExceptionCodeToString(code)) { }

        /// <summary>
        /// Translate the exception code into a string which can be used by Message Box.
        /// </summary>
        /// <param name="code">The exception code being translated</param>
        /// <returns>The readable string of the code specified</returns>
        public static string ExceptionCodeToString(GenericERPExceptionCode code)
        {
            // The codes fall into groups: file and path problems, argument checks, item fields
            // that break the server's scheme, configuration XML read errors, and mapping or import
            // job failures. Each listed code maps to exactly one string.
            switch (code)
            {
                // Not_Supported_Exception shares its text with the default branch, so an unlisted
                // code reads the same as an explicitly unsupported one.
                case GenericERPExceptionCode.Not_Supported_Exception:
                    return Resource.Exception_NotSupportedException;
                case GenericERPExceptionCode.To_Be_Implement:
                    return Resource.Exception_ToBeImplement;
                case GenericERPExceptionCode.File_Content_Not_Match_File_Type_User_Specified:
                    return Resource.Exception_FileTypeMatch;
                case GenericERPExceptionCode.File_Format_Error:
                    return Resource.Exception_FileFormatError;
                case GenericERPExceptionCode.File_Format_Error_Has_An_Empty_Line:
                    return Resource.Exception_FileEmptyLine;
                case GenericERPExceptionCode.File_Format_Error_Has_Duplicate_Column:
                    return Resource.Exception_DuplicateColumnError;
                case GenericERPExceptionCode.File_Format_Error_Has_Not_Same_Count_Field_Every_Line:
                    return Resource.Exception_FileColumnCountNotSame;
                case GenericERPExceptionCode.File_Format_Error_Empty_File_Or_No_Items:
                    return Resource.Exception_FileNoItem;
                case GenericERPExceptionCode.File_Name_Empty:
                    return Resource.Exception_FileNameEmpty;
                case GenericERPExceptionCode.Argument_Reference_Is_Null:
                    return Resource.Exception_AtgumentReference;
                case GenericERPExceptionCode.Argument_Is_Empty:
                    return Resource.Exception_ArgumentEmpty;
                case GenericERPExceptionCode.Directory_Not_Found:
                    return Resource.Exception_DirectoryNotFound;
                case GenericERPExceptionCode.File_Not_Found:
                    return Resource.Exception_FileNotFound;
                case GenericERPExceptionCode.Unauthorized_Access:
                    return Resource.Exception_UnauthorizedAccess;
                case GenericERPExceptionCode.Path_Too_Long:
                    return Resource.Exception_PathTooLong;
                // Six format-conflict codes follow, one per item field (number, type, revision
                // number, unit, lifecycle state, title), and each has its own text.
                case GenericERPExceptionCode.ItemNumber_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemNumberFormatConflict;
                case GenericERPExceptionCode.ItemType_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemTypeFormatConflict;
                case GenericERPExceptionCode.ItemRevisionNumber_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemRevisionNumberFormatConflict;
                case GenericERPExceptionCode.ItemUOM_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemUOMFormatConflict;
                case GenericERPExceptionCode.ItemLifeCycleState_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemLifeCycleFormatConflict;
                case GenericERPExceptionCode.ItemTitle_Format_Not_Following_Scheme_From_Server:
                    return Resource.Exception_ItemTitleFormatConflict;
                // The four Read_Configuration codes differ only in the messaging choice named in
                // the code (MSMQ, email, none or other), and each gets its own text.
                case GenericERPExceptionCode.Read_Configuration_Xml_File_Error_For_MSMQ:
                    return Resource.Exception_ReadXmlErrorMSMQ;
                case GenericERPExceptionCode.Read_Configuration_Xml_File_Error_For_Email:
                    return Resource.Exception_ReadXmlErrorEmail;
                case GenericERPExceptionCode.Read_Configuration_Xml_File_Error_For_None:
                    return Resource.Exception_ReadXmlErrorNone;
                case GenericERPExceptionCode.Read_Configuration_Xml_File_Error_For_Other:
                    return Resource.Exception_ReadXmlErrorOther;
                // These texts come straight from Resource with no values filled in, so they cannot
                // name the mapping or job involved.
                case GenericERPExceptionCode.InvalidMappingInfor:
                    return Resource.Exception_InvalidMappingInfor;
                case GenericERPExceptionCode.LoadMappingInforFailed:
                    return Resource.Exception_LoadMappingInforFailed;
                case GenericERPExceptionCode.SaveMappingInforFailed:
                    return Resource.Exception_SaveMappingInforFailed;
                case GenericERPExceptionCode.DisplaySummaryFailed:
                    return Resource.Exception_DisplaySummaryFailed;
                case GenericERPExceptionCode.ImportJobNotFound:
                    return Resource.Exception_ImportJobNotFound;
                case GenericERPExceptionCode.UnSupportedMessagingSystemType:
                    return Resource.Exception_UnSupportedMessagingSystemType;
                case GenericERPExceptionCode.OldMappingFormatNotSupported:
                    return Resource.Exception_OldMappingFormatNotSupported;
                // Any value outside the listed members falls here rather than throwing, including
                // an integer cast to the enum with no matching name.
                default:
                    return Resource.Exception_NotSupportedException;
            }
        }

        /// <summary>
        /// Passes the text straight to the base with no lookup, for callers that already have a
        /// finished message.
        /// </summary>
        public GenericERPException(string msg)
            : base(msg)
        {
        }
    }
}
