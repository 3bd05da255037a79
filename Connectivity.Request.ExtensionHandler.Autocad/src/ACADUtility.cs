/*
 * Declares the value types passed to native drawing code: plot settings with paper size, a text
 * stamp with color and anchor corner, codes for a drawing's source application and for kinds of
 * external file, plus a COM message filter interface. The structs with Unicode sequential layout
 * marshal their fields in declared order and their strings as pointers to null-terminated UTF-16
 * text, so their fields must not be reordered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// The explicit values travel as plain integers inside DBTextSettings.location, so they must
    /// keep these numbers.
    /// </summary>
    public enum DBTextLocation
    {
        BottomLeft = 0,
        BottomRight = 1,
        TopLeft = 2,
        TopRight = 3
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PlotSize
    {
        public double width;
        public double height;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DwgPlotSettings
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string plotConfigurationName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string currentStyleSheet;

        public int stdScaleType;
        public int plotRotation;
        public PlotSize paperSize;
        public double stdScale;
    }

    /// <summary>
    /// Has no layout attribute, but C# lays struct fields out in sequence by default; it is
    /// embedded by value in DBTextSettings.
    /// </summary>
    public struct ColorParameters
    {
        public int colorRed;
        public int colorGreen;
        public int colorBlue;
        public int colorAlpha;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DBTextSettings
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string text;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string font;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textStyleName;
        public ColorParameters color;
        public double textSize;
        public DBTextLocation location;
        /// <summary>
        /// Each bool is marshaled as one byte instead of the default four-byte form, which sets the
        /// offset of every field after it.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool enabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool isCenter;
        [MarshalAs(UnmanagedType.I1)]
        public bool isDiagonal;
        [MarshalAs(UnmanagedType.I1)]
        public bool isHorizontal;
    }

    public enum DwgFileType
    {
        // The header names no application (the drawing must be opened to tell).
        None = -1,
        Unknown = 0,
        Acad = 1,
        Ace = 2,
        Inventor = 3,
        Acm = 4,
        Mdt = 5,
        Civil3d = 6
    };

    /// <summary>
    /// Numbering starts at 1, so default(FileExtType), which is 0, matches no named member.
    /// </summary>
    public enum FileExtType
    {
        Xref = 1,
        Image = 2,
        Dwf = 3,
        Dwfx = 4,
        Dgn = 5
    };

    #region IMessageFilter Interface

    // IMessageFilter Interface
    // Type: Interface
    [ComImportAttribute()]
    [GuidAttribute("00000016-0000-0000-C000-000000000046")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMessageFilter
    {
        /// <summary>
        /// PreserveSig returns the int as written instead of turning failure codes into exceptions,
        /// so each implementation must return the status COM acts on.
        /// </summary>
        [PreserveSig]
        int HandleInComingCall(
            [In] Int32 dwCallType,
            [In] IntPtr hTaskCaller,
            [In] Int32 dwTickCount,
            [In] IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(
            [In] IntPtr hTaskCallee,
            [In] Int32 dwTickCount,
            [In] Int32 dwRejectType);

        [PreserveSig]
        int MessagePending(
            [In] IntPtr hTaskCallee,
            [In] Int32 dwTickCount,
            [In] Int32 dwPendingType);

    }

    #endregion
}
