using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> The enablement shared by the commands that view a file version. </summary>
    public static class ViewCommand
    {
        /// <summary> A version can be viewed when there is one and its file is not cloaked. </summary>
        public static void UpdateCommandState(FileVersion fileVersion, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Enabled = fileVersion != null && !fileVersion.File.Cloaked;
        }
    }
}
