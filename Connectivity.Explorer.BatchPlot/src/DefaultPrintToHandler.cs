/*
 * Print handler for the "printto" file class. Pages are built exactly as in DefaultPrintHandler:
 * one unnamed sheet on the default printer at its default paper size. Printing is handed whole to
 * PrinterUtil.ShellPrint along with the page. It claims only the Printing capability and passes
 * related and referenced file lookups to DefaultRelatedFileVersionHandler.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.Document.Objects;
using System.IO;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;

namespace Connectivity.Explorer.BatchPlot {
    public class DefaultPrintToHandler : IPrintHandler {
        #region IPrintHandler Members

        public void Print(Page setup) {
            // Copies are not looped here as in DefaultPrintHandler; the whole Page, copy count
            // included, goes to ShellPrint.
            PrinterUtil.ShellPrint(setup);
        }

        public bool Supports(PrintHandlerCapabilities cap) {
            // Only Printing is claimed, not PaperSize, so VaultPage's Device setter leaves the
            // paper size alone for this handler.
            if (cap == PrintHandlerCapabilities.Printing)
                return true;
            return false;
        }

        public List<Page> Pages(FileInfo fi) {
            List<Page> pages = new List<Page>();
            Page page = new Page(fi, DefaultPrintHandler.NO_NAME_SHEET);
            page.Device = PrinterUtil.DefaultPrinter;
            page.Size = PrinterUtil.GetDefaultPaperSize(page.Device);
            pages.Add(page);

            return pages;
        }


        public Type GetPlotPreviewProvider(Page page) {
            return typeof(DefaultPlotPreviewProvider);
        }

        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings) {
            return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
        }

        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings setting) {
            return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, setting);
        }

        /// <summary>
        /// Null, not an empty list, means there are no extra devices.
        /// </summary>
        public List<String> GetExtraDevices() {
            return null;
        }

        public List<String> GetPlotStyles() {
            return null;
        }


        /// <summary>
        /// There is nothing to download ahead of printing.
        /// </summary>
        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<String, String> virtualToLocalPathMap) {
        }

        #endregion
    }
}
