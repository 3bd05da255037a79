/*
 * Declares integer-backed enums for shell icon state, image list draw state and system image list
 * size; the first two are marked Flags, so their members combine by bitwise OR, e.g. link overlay
 * 0x8000 with open 0x2 gives 0x8002.
 */
using System;
using System.Drawing;

namespace Autodesk.Common.Windows.Imaging
{
    #region System Image List

    #region interop
    [Flags]
    internal enum ShellIconStateConstants :int
    {
        ShellIconStateNormal    = 0x0000,
        ShellIconStateLinkOverlay = 0x8000,
        ShellIconStateSelected = 0x10000,
        ShellIconStateOpen = 0x000002,
        ShellIconAddOverlays    = 0x000000020,
    }

    [Flags]
    internal enum ImageListDrawStateConstants : int
    {
        ILS_NORMAL = 0x00000000,
        ILS_GLOW = 0x00000001,
        ILS_SHADOW = 0x00000002,
        ILS_SATURATE = 0x00000004,
        ILS_ALPHA = 0x00000008
    }
    #endregion interop

    /// <summary>
    /// Without Flags, each member here is meant as one size choice rather than a bit to combine.
    /// </summary>
    internal enum SysImageListSize : int
    {
        largeIcons = 0x0,
        smallIcons = 0x1,
        extraLargeIcons = 0x2,
        jumbo = 0x4
    }

    #endregion System Image List
}
