/*
 * Supplies a fallback print handler that prints a file through the shell "print" verb of whatever
 * program is registered for its type. It describes each file as one unnamed sheet on the default
 * printer. Related and referenced file lookups go to DefaultRelatedFileVersionHandler. It reports
 * no capabilities, extra devices or plot styles.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common.BatchPlot;
using System.IO;
using System.Diagnostics;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.Explorer.BatchPlot {
    public class DefaultPrintHandler : IPrintHandler{
        /// <summary>
        /// Used as the sheet name of the single page that Pages builds; DefaultPrintToHandler uses
        /// it too.
        /// </summary>
        public static readonly string NO_NAME_SHEET = string.Empty;
        
        #region IPrintHandler Members

        public void Print(Page setup) {
            // Starts one shell print per copy, so Copies of 0 or less prints nothing. Each process
            // is disposed right after Start without being waited on, so copies may print at the
            // same time and errors from the printing program are not seen here.
            for (int i = 0; i < setup.Copies; i++) {
                using (Process p = new Process()) {
                    p.StartInfo.FileName = setup.File.FullName;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.StartInfo.Verb = "print";
                    p.Start();
                }
            }
        }

        public bool Supports(PrintHandlerCapabilities cap) {
            // Reports no capability at all, so VaultPage's Device setter skips paper-size fitting
            // for this handler.
            return false;
        } 

        public List<Page> Pages(FileInfo fi) {
            List<Page> pages = new List<Page>();
            // One page per file, with the device and paper taken from the default printer and that
            // printer's default size.
            Page page = new Page(fi, NO_NAME_SHEET);
            page.Device = PrinterUtil.DefaultPrinter;
            page.Size = PrinterUtil.GetDefaultPaperSize(page.Device);
            pages.Add(page);

            return pages;
        }
         

        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings) {
            // settings is not passed on here; only the referenced-files lookup uses it.
            return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
        }

        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings) {
            return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
        }

        public Type GetPlotPreviewProvider(Page page){
            return typeof(DefaultPlotPreviewProvider);
        }

        public List<String> GetExtraDevices() {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        public List<String> GetPlotStyles() {
            return null;
        }
        /// <summary>
        /// No files need fetching before printing, so this does nothing.
        /// </summary>
        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<String, String> virtualToLocalPathMap) {
        }

        #endregion
    }
}
