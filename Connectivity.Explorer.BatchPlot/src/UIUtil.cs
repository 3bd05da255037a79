/*
 * Static helpers for the batch plot UI: they build combo box item lists, bring forms to the front,
 * shrink thumbnails and collect plot sources from selection dialogs. Each GetPlotSourceBy method
 * opens a dialog and returns an empty list when it is cancelled or nothing is picked. Otherwise it
 * turns every chosen object into a PlotSource through SetPlotSource. The printer helpers create a
 * handler for a page's file, query it, then pass it to DisposePrinterHandler. Two static fields
 * hold state between calls: the image list, built on first use, and the folder the file dialog
 * last showed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;

using DevExpress.XtraEditors.Controls;

using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot.Properties;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.BatchPlot
{
    static public class UIUtil
    {
        /// <summary>
        /// Stays null until the FileTypeImageList property is first read, then is shared by every
        /// caller.
        /// </summary>
        private static FileTypeImageList m_fileTypeImageList;

        #region //--- methods ---

        /// <summary>
        /// Uses each value's localized description as the display text and the enum value itself as
        /// the item value, in the order Enum.GetValues returns them.
        /// </summary>
        static public List<ImageComboBoxItem> CreateComboBoxItemList(Type enumType)
        {
            Array enumList = Enum.GetValues(enumType);
            List<ImageComboBoxItem> itemList = new List<ImageComboBoxItem>(enumList.Length);
            foreach (object item in enumList)
            {
                string description = LocalizedDescriptionAttribute.GetDescription(item);
                // Values without a description are left out, so an enum can keep members that
                // never appear in the list; a value already listed (GetValues repeats a value for
                // each of its names) is not listed again.
                if (!StringUtils.IsNullOrEmpty(description) && itemList.Find(i => Equals(i.Value, item)) == null)
                {
                    ImageComboBoxItem newItem = new ImageComboBoxItem(description, item);
                    itemList.Add(newItem);
                }
            }

            return itemList;
        }

        /// <summary>
        /// Display text comes from ToString, so every element must be non-null; nothing is filtered
        /// or removed.
        /// </summary>
        static public List<ImageComboBoxItem> CreateComboBoxItemList(ICollection collection)
        {
            List<ImageComboBoxItem> itemList = new List<ImageComboBoxItem>(collection.Count);
            foreach (object item in collection)
            {
                ImageComboBoxItem newItem = new ImageComboBoxItem(item.ToString(), item);
                itemList.Add(newItem);
            }

            return itemList;
        }

        /// <summary>
        /// Shows a hidden form, then restores a minimized one, and activates it in every case so an
        /// already open form comes to the front.
        /// </summary>
        static public void ShowForm(Form form)
        {
            if (!form.Visible)
                form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        /// <summary>
        /// Keeps the aspect ratio and never enlarges: a wide image is limited by width, and a tall
        /// or square one by height. Only the longer side is compared with its limit. The reference
        /// is always replaced with a new image, and the image passed in is left for the caller to
        /// dispose.
        /// </summary>
        static public void AdjustThumbnailSize(ref Image thumbnail, int width, int height)
        {
            if (null != thumbnail)
            {
                int newWidth = thumbnail.Width;
                int newHeight = thumbnail.Height;
                if (thumbnail.Height < thumbnail.Width)
                {
                    if (null != thumbnail && thumbnail.Width > width)
                    {
                        // For example, 400x200 with width 100 gives newWidth 100 and newHeight
                        // 100*200/400 = 50; integer division drops any remainder.
                        newWidth = width;
                        newHeight = (newWidth * thumbnail.Height) / thumbnail.Width;
                    }
                }
                else
                {
                    if (null != thumbnail && thumbnail.Height > height)
                    {
                        newHeight = height;
                        newWidth = (newHeight * thumbnail.Width) / thumbnail.Height;
                    }
                }

                // Runs even when the size is unchanged, so the result is always a new Image. The
                // abort callback always returns false, so it never asks to stop.
                thumbnail = thumbnail.GetThumbnailImage(newWidth, newHeight, delegate() { return false; }, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The page is cast straight to VaultPage. A null page makes GetExtraDevices return null,
        /// so the result is false and page.Device is never read.
        /// </summary>
        static public bool UseExtraDevice(Page page)
        {
            bool useExtraDevice = false;
            List<string> extraDevices = GetExtraDevices((VaultPage)page);
            if (null != extraDevices)
                useExtraDevice = extraDevices.Contains(page.Device);
            return useExtraDevice;
        }

        /// <summary>
        /// Returns null for a null page, which callers can tell apart from an empty device list.
        /// The handler is disposed as soon as the list has been read.
        /// </summary>
        static public List<string> GetExtraDevices(VaultPage page)
        {
            List<string> extraDevices = null;
            if (null != page)
            {
                extraDevices = new List<string>();
                IPrintHandler printHandler = GetPrinterHandler(page);
                extraDevices = printHandler.GetExtraDevices();
                DisposePrinterHandler(printHandler);
            }

            return extraDevices;
        }

        /// <summary>
        /// Reads both lists from one handler, so only one handler is created. Both out values stay
        /// null when the page is null.
        /// </summary>
        static public void RetrieveExtraDevicesAndPlotStyle(VaultPage page, out List<string> extraDevices, out List<string> plotStyle)
        {
            extraDevices = null;
            plotStyle = null;
            if (null != page)
            {
                IPrintHandler printHandler = GetPrinterHandler(page);
                extraDevices = printHandler.GetExtraDevices();
                plotStyle = printHandler.GetPlotStyles();
                DisposePrinterHandler(printHandler);
            }
        }

        /// <summary>
        /// The dialog title depends on relatedFiles, and relatedFiles is also passed on to
        /// SetPlotSource for every selected file.
        /// </summary>
        static public List<PlotSource> GetPlotSourceBySelectingFiles(bool relatedFiles)
        {
            List<PlotSource> plotItems = new List<PlotSource>();
            string title = string.Empty;
            if (relatedFiles)
                title = Resources.AddRelatedFiles;
            else
                title = Resources.AddFiles;

            Connectivity.Services.Document.FileVersion[] selectedItems = null;
            bool latest = false;

            // Refetches the cached folder so the dialog opens where the user last was. If the
            // refetch throws, the cache is cleared. The finally block falls back to the root
            // folder when there is no cache or the folder is locked, which is also the case on the
            // first call.
            try
            {
                if (null != m_navFolderCache)
                    m_navFolderCache = RequestWrapper.GetFolderRequestWrapper(m_navFolderCache);
            }
            catch
            {
                m_navFolderCache = null;
            }
            finally
            {
                if (null == m_navFolderCache || m_navFolderCache.Locked)
                    m_navFolderCache = RequestWrapper.GetRootFolderRequestWrapper();
            }

            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings()
            {
                Title = title,
                CurrentFolder = m_navFolderCache,
                ShowRevisions = true,
                ShowLatestRevision = true,
                ShowReleaseBiased = false,
                UseDefaultFilters = true,
                DisplayRestrictionsFormAction = new Action<ArrayList>(DuplicateFileUtil.DisplayRestrictionsForm),
                HelpContext = "ID_PLOTHELPMENU",
                PersistenceKey = "UIUtil"
            };

            SelectVaultEntityWrapper selectWindow = new SelectVaultEntityWrapper();
            SelectVaultEntityWrapper.Results selFileResults = selectWindow.SelectVaultFiles(settings);

            // A cancel returns before the cache is updated, so the next call opens at the same
            // folder.
            if (selFileResults.Cancelled)
                return plotItems;

            // Remembers the folder the user ended in, for the next call.
            m_navFolderCache = selFileResults.CurrentFolder;
            latest = selFileResults.Latest;
            selectedItems = selFileResults.GetSelectedFilesAsFileVersionArray();

            if (null == selectedItems || 0 == selectedItems.Length)
                return plotItems;

            foreach (Connectivity.Services.Document.FileVersion item in selectedItems)
            {
                if (null != item)
                {
                    // The one Latest flag from the dialog applies to every selected file, and
                    // release bias is always off here.
                    PlotSource plotItem = SetPlotSource(new FileVersionExplorerObject(item), latest, relatedFiles, false);
                    plotItems.Add(plotItem);
                }
            }

            return plotItems;
        }

        /// <summary>
        /// Returns at most one PlotSource, for the chosen folder.
        /// </summary>
        static public List<PlotSource> GetPlotSourceBySelectingFolder()
        {
            List<PlotSource> plotItems = new List<PlotSource>();
            Connectivity.Services.Document.Folder rootFolder = RequestWrapper.GetRootFolderRequestWrapper();
            Connectivity.Services.Document.Folder selectedItem = null;
            bool getRevisions = false;

            using (Connectivity.Explorer.DocumentPS.SelectFolderByRevisionsForm selectFolderRev = new Connectivity.Explorer.DocumentPS.SelectFolderByRevisionsForm(rootFolder))
            {
                if (DialogResult.OK != selectFolderRev.ShowDialog())
                    return plotItems;

                selectedItem = selectFolderRev.SelectedFolder;
                getRevisions = selectFolderRev.GetRevisions;
            }

            if (null == selectedItem)
                return plotItems;

            // The folder is fetched again by Id from the document service. Choosing revisions sets
            // latest to false and releasedBiased to true, and not choosing them does the reverse.
            PlotSource plotItem = SetPlotSource(new DocFolder(VaultUtils.DocumentService.GetFolderById(selectedItem.Id)), !getRevisions, false, getRevisions);
            plotItems.Add(plotItem);

            return plotItems;
        }

        /// <summary>
        /// Returns an empty list when no property provider is registered for item revisions,
        /// because the search form is then never shown.
        /// </summary>
        static public List<PlotSource> GetPlotSourceBySelectingItems(bool related)
        {
            List<PlotSource> plotItems = new List<PlotSource>();

            PropertyProvider itemRevisionPropertyProvider = ExplorerApp.PropertyManager.GetProviderCache("Connectivity.Explorer.Item.ItemRevisionExplorerObject");
            if (null == itemRevisionPropertyProvider)
                return plotItems;

            List<PropertyProvider> initialProviders = new List<PropertyProvider>();
            AnyObjectType anyType = ExplorerApp.Application.ExplorerTypeManager[typeof(IExplorerObject)] as AnyObjectType;
            initialProviders.Add(itemRevisionPropertyProvider);
            // The search starts with the item revision provider and the any-object multi-property
            // provider.
            initialProviders.Add(anyType.MultiPropertyProvider);

            ExplorerSelectionSet selectionSet = null;
            using (AdvancedSearchForm frm = new AdvancedSearchForm(true, true))
            {
                frm.SetInitialSearchProviders(initialProviders);
                if (DialogResult.OK != frm.ShowDialog())
                    return plotItems;

                if (null == frm.SelectionSet || null == frm.SelectionSet.Objects)
                    return plotItems;

                // Keeps the selection set so it can be used after the using block disposes the
                // form.
                selectionSet = frm.SelectionSet;
            }

            foreach (IExplorerObject item in selectionSet.Objects)
            {
                // Selected objects that are not IPlotable are skipped without notice. Items are
                // never taken as latest or release biased.
                if (item is IPlotable plotableItem)
                {
                    PlotSource plotItem = SetPlotSource(plotableItem, false, related, false);
                    plotItems.Add(plotItem);
                }
            }

            return plotItems;
        }

        /// <summary>
        /// The target settings are built from the object settings, so GetPlotableObjectSettings
        /// must run first.
        /// </summary>
        static public PlotSource SetPlotSource(IPlotable iPlotable, bool latest, bool related, bool releasedBiased)
        {
            PlotSource plotItem = new PlotSource(iPlotable);
            PlotableObjectSettings objSetting = iPlotable.GetPlotableObjectSettings(latest, releasedBiased);
            plotItem.Settings = objSetting;
            plotItem.TagertSettings = iPlotable.GetTargetObjectSettings(objSetting, related);
            plotItem.IsItemAssociation = iPlotable.IsItemAssociation;

            return plotItem;
        }

        /// <summary>
        /// When PlotViaViz is set, the handler is created for the associated DWF page's file
        /// instead of the page's own file. A null page gives a null handler.
        /// </summary>
        static public IPrintHandler GetPrinterHandler(VaultPage page)
        {
            IPrintHandler printHandler = null;
            if (null != page)
            {
                if (page.PlotViaViz)
                    printHandler = BatchPlotApp.Instance.PrintHandlerManager.CreateInstance(page.AssociatedDwfPage.File.FullName);
                else
                    printHandler = BatchPlotApp.Instance.PrintHandlerManager.CreateInstance(page.File.FullName);
            }

            return printHandler;
        }

        /// <summary>
        /// Accepts null and handlers that do not implement IDisposable. Any exception from Dispose
        /// is swallowed, so cleanup never throws to the caller.
        /// </summary>
        static public void DisposePrinterHandler(IPrintHandler handler)
        {
            try
            {
                if (null != handler && handler is IDisposable)
                    ((IDisposable)handler).Dispose();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Built on first access with three images, keyed "CM", "CF" and "DS". Each image comes
        /// from a delegate, so it is loaded only when the list asks for it.
        /// </summary>
        static public FileTypeImageList FileTypeImageList
        {
            get
            {
                if (null == m_fileTypeImageList)
                {
                    m_fileTypeImageList = new FileTypeImageList();
                    m_fileTypeImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Cad); }, "CM");
                    m_fileTypeImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Drawing); }, "CF");
                    m_fileTypeImageList.AddImage(delegate() { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.DesignSummary); }, "DS");
                }

                return m_fileTypeImageList;
            }
        }

        /// <summary>
        /// Folder the file selection dialog last showed. It starts as null, so the first dialog
        /// opens at the root folder.
        /// </summary>
        static Connectivity.Services.Document.Folder m_navFolderCache;
    }
}
