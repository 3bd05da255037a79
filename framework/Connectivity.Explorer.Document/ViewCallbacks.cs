using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    // Handed to a view tab's revision drop-down: shows the chosen file version (the flag asks
    // for the view to be refreshed).
    public delegate void PopulateViewCallback(FileVersion fileVersion, bool refresh);

    // Handed on to the out-of-date visualization dialog, which calls it once the
    // visualization files are updated so the view is shown again.
    public delegate void UpdateViewCallback();
}
