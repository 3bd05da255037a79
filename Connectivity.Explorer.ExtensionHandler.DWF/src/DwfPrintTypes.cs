/*
 * Declares the contracts behind DWF plotting and preview. A WCF service contract exposes viewer
 * operations: load a source, wait, pick a section or page, read and set the view, adjust colours,
 * print and save a bitmap. An internal, disposable helper interface has the same operations except
 * Unload and Ping, and DwfPlotPreviewProvider drives it in the order load, wait, select page,
 * wait, view, colours, save. DwfxPrintHandler exposes inherited DwfPrintHandler members through
 * IPrintHandler, and the sequential Unicode structs describe view, watermark and stamp data for
 * native interop.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Common;
using System.Windows.Forms;
using System.ServiceModel;
using System.Drawing.Imaging;
using Connectivity.Services.Document;
using System.IO;
using System.Runtime.InteropServices;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.ExtensionHandler.DWF.Properties;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    /// <summary>
    /// SessionMode.Allowed lets a client use a session without requiring one.
    /// </summary>
    [ServiceContract(Name = "IDesignReviewPlotService", Namespace = "Connectivity.Explorer.Document", SessionMode = SessionMode.Allowed)]
    public interface IDesignReviewPlotService
    {
        [OperationContract]
        void Unload();

        [OperationContract]
        bool Ping(int ownerId);

        [OperationContract]
        void SetDwfWrapperControlsExpressViewerControlSourcePath(string sourcePath);

        [OperationContract]
        void WaitForPageLoaded();

        [OperationContract]
        void SetCurrentSection(string sectionTitle);

        [OperationContract]
        void SetCurrentPage(string pageTitle);

        [OperationContract]
        string GetCurrentSectionTypeName();

        /// <summary>
        /// DrawPreviewImage reads right and top into its view rectangle and passes the same values
        /// back to SetViewRect.
        /// </summary>
        [OperationContract]
        void GetViewRect(out double left, out double bottom, out double right, out double top);

        /// <summary>
        /// Takes the rectangle as left, bottom, right, top, the same order in which GetViewRect
        /// returns it.
        /// </summary>
        [OperationContract]
        void SetViewRect(double left, double bottom, double right, double top);

        [OperationContract]
        void ApplyColorSetting_RestoreColors();

        [OperationContract]
        void ApplyColorSetting_BlackAndWhite();

        [OperationContract]
        void ApplyColorSetting_ClearScale();

        [OperationContract]
        void SetPaperColorToWhite();

        /// <summary>
        /// Unlike the view methods, Print takes the rectangle as left, right, bottom, top, followed
        /// by its width and height.
        /// </summary>
        [OperationContract]
        void Print(
            string fullFilename,
            double left, double right, double bottom, double top, double width, double height,
            bool is3dFile,
            string printPaperName, string device, int orientation, short numCopies, bool blackAndWhite);

        /// <summary>
        /// DwfPlotPreviewProvider passes pixel sizes fitted to its picture box and then loads the
        /// written file with Image.FromFile.
        /// </summary>
        [OperationContract]
        void SaveToBitmap(string bitmapFullPath, int width, int height);
    }

    /// <summary>
    /// Has the same operations as IDesignReviewPlotService without Unload and Ping, including
    /// Print's left, right, bottom, top order. Because it is IDisposable, DrawPreviewImage uses a
    /// new instance per render inside a using block.
    /// </summary>
    internal interface IDesignReviewPlotHelper : IDisposable
    {
        void SetDwfWrapperControlsExpressViewerControlSourcePath(string sourcePath);
        void WaitForPageLoaded();
        void SetCurrentSection(string sectionTitle);
        void SetCurrentPage(string pageTitle);
        string GetCurrentSectionTypeName();

        void GetViewRect(out double left, out double bottom, out double right, out double top);
        void SetViewRect(double left, double bottom, double right, double top);

        void ApplyColorSetting_RestoreColors();
        void ApplyColorSetting_BlackAndWhite();
        void ApplyColorSetting_ClearScale();
        void SetPaperColorToWhite();

        void Print(
            string fullFilename,
            double left, double right, double bottom, double top, double width, double height,
            bool is3dFile,
            string printPaperName, string device, int orientation, short numCopies, bool blackAndWhite);

        void SaveToBitmap(string bitmapFullPath, int width, int height);
    }

    /// <summary>
    /// Each explicit IPrintHandler member only forwards to the same-named member inherited from
    /// DwfPrintHandler, passing its arguments unchanged.
    /// </summary>
    internal class DwfxPrintHandler : DwfPrintHandler, IPrintHandler
    {
        #region IPrintHandler Members

        void IPrintHandler.Print(Page setup)
        {
            Print(setup);
        }

        bool IPrintHandler.Supports(PrintHandlerCapabilities cap)
        {
            return Supports(cap);
        }

        List<Page> IPrintHandler.Pages(FileInfo fi)
        {
            return Pages(fi);
        }

        Type IPrintHandler.GetPlotPreviewProvider(Page page)
        {
            return GetPlotPreviewProvider(page);
        }

        Dictionary<FileVersion, List<FileVersion>> IPrintHandler.GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return GetRelatedFiles(files, useRelatedDwf, settings);
        }

        Dictionary<FileVersion, List<FileVersion>> IPrintHandler.GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return GetReferencedFiles(files, useRelatedDwf, settings);
        }

        List<string> IPrintHandler.GetExtraDevices()
        {
            return GetExtraDevices();
        }

        List<string> IPrintHandler.GetPlotStyles()
        {
            return GetPlotStyles();
        }

        void IPrintHandler.PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
            PreDownload(resolveSettings, virtualToLocalPathMap);
        }

        #endregion
    }

    /// <summary>
    /// Sequential layout makes the field order the native layout, so fields must not be reordered.
    /// Both strings are marshalled as pointers to null-terminated UTF-16 text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DWFSettingsFile
    {
        public DWFView currentView;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string filename;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string sheet;
        public WMParameters wmSettings;
        public StampSettings stSettings;
    }

    /// <summary>
    /// Four doubles in the order left, right, bottom, top, the same order Print uses.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DWFView
    {
        public double left;
        public double right;
        public double bottom;
        public double top;
    }

    /// <summary>
    /// Numbering starts at 1, so default(StampLocation), which is 0, matches no named location.
    /// </summary>
    public enum StampLocation
    {
        TopRight = 1,
        TopLeft = 2,
        BottomRight = 3,
        BottomLeft = 4
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StampSettings
    {
        public WMParameters parameters;
        public StampLocation location;
        /// <summary>
        /// Marshalled as a one-byte value instead of the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isHorizontal;
    }
}
