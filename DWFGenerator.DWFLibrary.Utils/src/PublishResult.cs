using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DWFGenerator.DWFLibrary.Utils;

/// <summary>
/// Wrapper class for publish results, allowing for implicit conversion to and from the long return values for the relevant methods
/// </summary>
public class PublishResult
{
    //Warning, if you add a constant here, be sure to update the StatusToString method switch

    public const long DWF_NO_OPERATION = -1L;
    public const long DWF_EXPORT_SUCCESS = 0L;
    public const long DWF_EXPORT_FAILED = 1L;
    public const long DWF_CONNECTED = 2L;
    public const long DWF_DISCONNECTED = 4L;
    public const long DWF_DISCONNECT_GETACTIVE_FAILED = 8L;
    public const long DWF_DISCONNECT_LAUNCH_FAILED = 16L;
    public const long DWF_INIT_FAILED = 32L;
    public const long DWF_EXIT_FAILED = 64L;
    public const long DWF_OPTION_SETTING_SUCCESS = 128L;
    public const long DWF_OPTION_SETTING_NOT_SUPPORTED = 256L;
    public const long DWF_OPEN_DOCUMENT_FAILED = 512L;
    public const long DWF_PARAMETER_ERRORS = 1024L;
    public const long FILEFORMAT_NOT_SUPPORTED = 2048L;
    public const long ABSENT_FILEFORMAT_ELEMENT = 4096L;
    public const long DWF_RESTART_FAILED = 8196L;

    private long m_status;

    /// <summary>
    /// Calls to this method, including evaluation of their arguments, are dropped from builds
    /// without DEBUG defined, so release builds never show the message box.
    /// </summary>
    [Conditional("DEBUG")]
    public static void ErrorMessage(Exception e)
    {
        MessageBox.Show(e.Message, e.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// Names stays null with this constructor, so callers reading Names must handle null.
    /// </summary>
    public PublishResult(long status)
    {
        m_status = status;
    }

    public PublishResult(long status, string name)
        : this(status)
    {
        // A single name is wrapped in a one-element array so Names has one shape for both
        // constructors.
        Names = new string[] { name };
    }

    public PublishResult(long status, string[] names)
        : this(status)
    {
        Names = names;
    }

    /// <summary>
    /// Status of the publish result
    /// </summary>
    public long Status => m_status;

    /// <summary>
    /// List of names related to the status
    /// </summary>
    public string[] Names { get; }

    /// <summary>
    /// Converts the result implicitly to a long
    /// </summary>
    /// <param name="result">Result to convert</param>
    /// <returns>A long representing the status</returns>
    public static implicit operator long(PublishResult result)
    {
        // A null result throws NullReferenceException here instead of converting to a status.
        return result.Status;
    }

    /// <summary>
    /// Implicitly converts a long to a publish result
    /// </summary>
    /// <param name="status">Status to convert</param>
    /// <returns>A publish result based on the status given</returns>
    public static implicit operator PublishResult(long status)
    {
        // Every long converts, including values with no named constant, and the result always has
        // null Names.
        return new PublishResult(status);
    }

    /// <summary>
    /// A string representation of the status
    /// </summary>
    /// <param name="status">Status to convert</param>
    /// <returns>Status converted to a string</returns>
    public static string StatusToString(long status)
    {
        // Matches exact values only; a combined or unknown status such as 3 (Export Failed plus
        // Connected) gets no text and is returned as its decimal digits.
        switch (status)
        {
            // These constants are compile-time values, so a case label changes whenever the
            // matching constant's value is edited.
            case DWF_NO_OPERATION:
                return "No Operation";
            case DWF_EXPORT_SUCCESS:
                return "Export Success";
            case DWF_EXPORT_FAILED:
                return "Export Failed";
            case DWF_CONNECTED:
                return "Connected";
            case DWF_DISCONNECTED:
                return "Disconnected";
            case DWF_DISCONNECT_GETACTIVE_FAILED:
                return "Disconnect - Get Active Failed";
            case DWF_DISCONNECT_LAUNCH_FAILED:
                return "Disconnect - Launch Failed";
            case DWF_INIT_FAILED:
                return "Init Failed";
            case DWF_EXIT_FAILED:
                return "Exit Failed";
            case DWF_OPTION_SETTING_SUCCESS:
                return "Option Setting - Success";
            case DWF_OPTION_SETTING_NOT_SUPPORTED:
                return "Option Setting - Not Supported";
            case DWF_OPEN_DOCUMENT_FAILED:
                return "Open Document Failed";
            case DWF_PARAMETER_ERRORS:
                return "Parameter Errors";
            case DWF_RESTART_FAILED:
                return "Restart Failed";
            default:
                // Any status without its own case lands here, so it shows as a plain number, e.g.
                // -5 gives "-5".
                return status.ToString();
        }
    }
}
