/*
 * Builds application exceptions that pair a BUUExceptionCode with a user-facing message taken from
 * localized resources through GeneralUtils.ResourceUtil. The code-taking constructors pass the
 * code through ExceptionCodeToString to the base constructor, so Message is fixed when the
 * exception is created. Code and Inner stay writable afterwards. A few codes format their text
 * with values read from BApplication.Instance, so building those exceptions needs the
 * application's vault context to be ready first.
 */
using System;
using System.Resources;
using static BulkUpload.GeneralUtils;
using BulkUpload.BApp;
 
namespace BulkUpload
{
    /// <summary>
    /// Application exception that carries a BUUExceptionCode. Its message is the localized text for
    /// that code.
    /// </summary>
    public class BUUException : System.Exception
    {
        /// <summary>
        /// The constructors that take only a message keep UnKnownError as the code.
        /// </summary>
        private BUUExceptionCode m_buuExceptionCode = BUUExceptionCode.UnKnownError;
        /// <summary>
        /// The default message is a fixed text ending in a newline and is not looked up in
        /// resources, unlike the code-based messages.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification="This exception comes with a default value and no constructors to specify it.")]
        public BUUException()
            : base("BUU Exception\n")
        {
        }

        /// <summary>
        /// The text is used exactly as passed, so this class does not localize it.
        /// </summary>
        public BUUException(string msg) : base(msg)
        {

        }

        public BUUException(BUUExceptionCode code) : 
            base(ExceptionCodeToString(code))
        {
            // The code is stored only after the base constructor has already built Message from
            // it.
            m_buuExceptionCode = code;
        }
        /// <summary>
        /// The cause is kept in the Inner property, not passed to the base constructor, so
        /// InnerException stays null.
        /// </summary>
        public BUUException(BUUExceptionCode code, Exception e) :
            base(ExceptionCodeToString(code))
        {
            m_buuExceptionCode = code;
            Inner = e;
        }

        /// <summary>
        /// Codes without a case here fall back to the generic unknown-error text.
        /// </summary>
        public static string ExceptionCodeToString(BUUExceptionCode code)
        {
            // Each case returns directly, so there is no fall-through. Resource keys do not always
            // mirror the code name: DownloadFileFromVault, for example, maps to
            // IDS_EXCEPTION_DOWNLOADFROMVAULTFAILED.
            switch (code)
            {
                case BUUExceptionCode.OpenFileFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_OPENFILEFAILED");

                case BUUExceptionCode.CheckinFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_CHECKINFAILED");

                case BUUExceptionCode.GetFolderRootFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_GETFOLDERROOTFAILED");

                case BUUExceptionCode.SignOutFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_SIGNOUTFAILED");

                case BUUExceptionCode.GetIPJNameFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_GETIPJNAMEFAILED");

                case BUUExceptionCode.CreateBUUXMLFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_CREATEBUUXMLFAILED");

                case BUUExceptionCode.AddFileToVaultFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_ADDFILETOVAULTFAILED");

                case BUUExceptionCode.CheckoutFileFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_CHECKOUTFILEFAILED");

                case BUUExceptionCode.DownloadFileFromVault:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_DOWNLOADFROMVAULTFAILED");

                case BUUExceptionCode.AutoloaderInUse:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_AUTOLOADERINUSE");

                case BUUExceptionCode.UndoCheckoutFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_UNDOCHECKOUTFAILED");
                // From here on, several keys drop the IDS_EXCEPTION_ prefix, so a search for
                // exception texts by prefix alone misses them.
                case BUUExceptionCode.AddNoSearchPathProject:
                    return GeneralUtils.ResourceUtil.GetString("IDS_PROJECT_NOSEARCHPATH_TEXT");
                case BUUExceptionCode.AddNoValidateSearchPathProject:
                    return GeneralUtils.ResourceUtil.GetString("IDS_PROJECT_NOVALIDATESEARCHPATH_TEXT");
                case BUUExceptionCode.CanNotFindUserSourceFileToCopy:
                    return GeneralUtils.ResourceUtil.GetString("IDS_CANNOT_FIND_FILE_IN_USER_SOURCE_FILE");
                case BUUExceptionCode.CancelOrBackFailWhenFileIsUsed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_CANNOT_DELETE_INUSE_FILE");
                case BUUExceptionCode.NoBUUFileInVault:
                    return GeneralUtils.ResourceUtil.GetString("IDS_NO_BUUFILE_IN_VAULT_ERROR");
                case BUUExceptionCode.AddUnaccessibleSearchPathProject:
                    return GeneralUtils.ResourceUtil.GetString("IDS_PROJECT_UNACCESSIBLESEARCHPATH_TEXT");
                case BUUExceptionCode.NoDesignFileInVault:
                    // These messages embed values from the current vault context, so
                    // BApplication.Instance must have a loaded design before they are built.
                    return string.Format(GeneralUtils.ResourceUtil.GetString("IDS_NO_DESIGNFILE_IN_VAULT_ERROR"), BApplication.Instance.VaultContext.DesignInfo.BUUProjectFile.Name);
                // ProjectFileChanged formats with the design's ProjectName, while
                // NoDesignFileInVault above uses the project file's Name.
                case BUUExceptionCode.ProjectFileChanged:
                    return string.Format(GeneralUtils.ResourceUtil.GetString("IDS_PROJECTFILE_CHANGED"), BApplication.Instance.VaultContext.DesignInfo.ProjectName);
                case BUUExceptionCode.UpdateFolderNameFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_UPDATE_VAULT_FOLDER_NAME_ERROR");
                case BUUExceptionCode.GetFoldersFailed:
                    return GeneralUtils.ResourceUtil.GetString("IDS_GET_VAULT_FOLDERS_ERROR");
                case BUUExceptionCode.InvFilesFoundByScanWithNoInvInstalled:
                    // Two further resource strings fill the placeholders of the message.
                    return string.Format(GeneralUtils.ResourceUtil.GetString("IDS_SCAN_INVFILEFOUNDWITHNOINVINSTALLED_ABORT"), GeneralUtils.ResourceUtil.GetString("IDS_OLDER_INVENTOR_VERSION"), GeneralUtils.ResourceUtil.GetString("IDS_INVENTOR_VERSION"));
                // A code listed here without a matching resource key still reaches
                // ResourceUtil.GetString; its result is what the message becomes.
                case BUUExceptionCode.CreateOrUpdateVaultDesignFileFailure:
                    return GeneralUtils.ResourceUtil.GetString("IDS_CREATE_UPDATE_VAULT_PROJECT_FILE_FAILURE");
                case BUUExceptionCode.SetProjectFileError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_INVENTOR_SET_PROJECT_FILE_FAILURE");
                // UnKnownError has no case of its own, so it lands here together with every
                // unlisted code.
                default:
                    return GeneralUtils.ResourceUtil.GetString("IDS_EXCEPTION_UNKNOWNEXCEPTION");
            }
        }

        public BUUExceptionCode Code
        {            
            get { return m_buuExceptionCode; }
            // Assigning Code does not rebuild Message, so after a change the two can describe
            // different errors.
            set { m_buuExceptionCode = value; }
        }
        /// <summary>
        /// The message-only constructors leave this null, and any caller can set it later.
        /// </summary>
        public Exception Inner
        {
           // Because this property is separate from InnerException, code that walks the standard
           // exception chain will not reach the cause stored here.
           get;
           set;
        }
    }
}
