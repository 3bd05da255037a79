using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> What a print handler can do or change on a page (the names the handlers ask about). </summary>
    public enum PrintHandlerCapabilities
    {
        BoundBox, COLOR_CHANGE, COPIES, CanSetColorDepend, CanSetColorToGrayscale, CanSetColorToMonochrom,
        CanSetDevice, CanSetOrientation, CanSetPlotSize, CanSetScale, CanSetScaleToSpecificValue,
        CanUpdateRefs, Color, ColorMode, Copies, CustomScale, DWFX, DefaultValues, Devices,
        DisablePolylineAutoFill, FileLibrary, Files, FitPaper, FixedSize, GetLayouts, GetReferencedFiles,
        GetRelatedFiles, GetScreenImage, Hole, LANDSCAPE, Landscape, MULTI_FILE, MULTI_PAGE, NAME_CHANGE,
        ORIENT_CHANGE, OnlyFiles, Orientation, PageOrderReverse, Pages, PagesOnly, PaperSize, PlotPreview,
        PreDownload, PreviewImage, PreviewImageLayout, Printing, RECTS, RESOLUTION, ReferencedFiles, Refs,
        RelatedFiles, SCALE, STAMP_CHANGE, STYLE_CHANGE, STYLE_SELECT, Scale, ScaleCustom, Setup, SheetSize,
        Sheets, Stamp, StapleHorizontal, StapleVertical, SupportsColorPlot, SupportsExtents, SupportsLayouts,
        SupportsModelSpace, SupportsPlotterDpi, SupportsScale, SupportsStamping, SupportsWatermarks,
        Transform, WATERMARK_CHANGE, Watermark
    }

    /// <summary> Prints the pages of one kind of file; handed out by an extension handler for "document.batchplot". </summary>
    public interface IPrintHandler
    {
        void Print(Page setup);

        bool Supports(PrintHandlerCapabilities cap);

        List<Page> Pages(FileInfo fi);

        Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings);

        Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings);

        Type GetPlotPreviewProvider(Page page);

        List<string> GetExtraDevices();

        List<string> GetPlotStyles();

        void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap);
    }

    /// <summary> Finds the print handler of a file. </summary>
    public interface IPrintHandlerMgr
    {
        IPrintHandler GetPrintHandler(string fileName);

        IPrintHandler CreateInstance(string fileName);

        IPrintHandler GetDefaultPrintHandler();
    }

    /// <summary> A control that shows a preview of a page in the plot manager. </summary>
    public interface IPlotPreviewProvider
    {
        Page Page { get; set; }

        string Title { get; }

        System.Windows.Forms.UserControl Control { get; }

        void Refresh();

        void Close();
    }

    /// <summary> The OLE message filter a window offers while it drives a host program over COM. </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("00000016-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMessageFilter
    {
        [System.Runtime.InteropServices.PreserveSig]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

        [System.Runtime.InteropServices.PreserveSig]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [System.Runtime.InteropServices.PreserveSig]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
