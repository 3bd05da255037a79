// Stand-in for the host's COM API interop: the application object the host hands to its add-ins.
// Partial, so other parts' members are added in files of their own.
namespace Inventor
{
    public partial interface Application
    {
        Documents Documents { get; }

        /// <summary>True suppresses the host's dialogs.</summary>
        bool SilentOperation { get; set; }
    }
}
