using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    /// <summary>
    /// Bit flags for image list drawing; the names and values match the Windows ILD_ constants.
    /// </summary>
    [Flags]
    internal enum ImageListDrawItemConstants
    {
        ILD_NORMAL = 0x00000000,
        ILD_TRANSPARENT = 0x00000001,
        ILD_BLEND25 = 0x00000002,
        ILD_SELECTED = 0x00000004,
        ILD_MASK = 0x00000010,
        ILD_IMAGE = 0x00000020,
        ILD_ROP = 0x00000040,
        /// <summary>
        /// Keep these values unchanged so they still match the native drawing API.
        /// </summary>
        ILD_PRESERVEALPHA = 0x00001000, //This preserves the alpha channel in dest
        ILD_SCALE = 0x00002000, //Causes the image to be scaled to cx, cy instead of clipped
        ILD_DPISCALE = 0x00004000
    }

    /// <summary>
    /// Draw state flags; the extra value for glow, shadow, saturate or alpha is carried in the
    /// drawing parameters.
    /// </summary>
    [Flags]
    internal enum ImageListDrawStateConstants
    {
        ILS_NORMAL = 0x00000000,
        ILS_GLOW = 0x00000001, //The color for the glow effect is passed in the rgbFx member of IMAGELISTDRAWPARAMS
        ILS_SHADOW = 0x00000002, //The color for the shadow effect is passed in the rgbFx member of IMAGELISTDRAWPARAMS
        ILS_SATURATE = 0x00000004, //The amount to increase the saturation by is passed in the Frame member of IMAGELSITDRAWPARAMS
        ILS_ALPHA = 0x00000008 //The alpha value (0 - 255) to apply to the image is passed in the Frame member of IMAGELISTDRAWPARAMS
    }

    /// <summary>
    /// Values are passed to the shell as image list sizes and are not bit flags, so do not combine
    /// them.
    /// </summary>
    internal enum SysImageListSize
    {
        largeIcons = 0x0, //The image list contains large icons.  SHGFI_LARGEICON
        smallIcons = 0x1, //The image list contains small icons. SHGFI_SMALLICON
        extraLargeIcons = 0x2,  //  SHIL_EXTRALARGE
        jumbo = 0x4 //  SHIL_JUMBO
    }
}
