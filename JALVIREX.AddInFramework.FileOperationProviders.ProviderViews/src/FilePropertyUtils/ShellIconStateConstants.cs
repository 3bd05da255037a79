using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    /// <summary>
    /// Bit flags for shell icon requests; the values must match the native shell flags to be
    /// combined correctly.
    /// </summary>
    [Flags()]
    internal enum ShellIconStateConstants
    {
        ShellIconStateNormal = 0x00000000,
        ShellIconStateLinkOverlay = 0x00008000, //The image is overlaid with a link image.
        ShellIconStateSelected = 0x00010000,    //The image is selected.
        ShellIconStateOpen = 0x00000002,        //Use the open icon.
        ShellIconAddOverlays = 0x00000020       //Add overlays based on uFlags
    }
}
