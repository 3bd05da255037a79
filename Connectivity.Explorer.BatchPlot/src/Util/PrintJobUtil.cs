/*
 * Builds and refreshes Vault batch-plot print jobs. Add takes new plot sources through target
 * lookup, download into the job's temporary directory, sheet detection and DWF page association.
 * Rebuild first reloads each saved source from its stored identity and factory type. It then
 * reruns the same discovery against a snapshot of the saved sources, so saved page settings can be
 * carried onto rediscovered sheets, and finally repairs devices, paper sizes, paths and print
 * order. All steps report through one ICommonProgressReporter and poll its CancellationPending
 * flag, and they share the static VaultUtils.CommandMultiSiteSyncProvider, which discovery and
 * page setup set back to null when they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.BatchPlot.Properties;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using File = System.IO.File;
using Folder = Connectivity.Services.Document.Folder;
using EntityInstance = Connectivity.Services.Document.EntityInstance;

namespace Connectivity.Explorer.BatchPlot.Util
{
    /// <summary>
    /// Holds only static members and no instance state; every entry point takes the print job and
    /// the progress reporter as arguments.
    /// </summary>
    public class PrintJobUtil
    {
        /// <summary>
        /// Checks the three arguments, runs discovery without referred sources, drops empty targets
        /// and sources from the result, and marks the job dirty only when at least one page was
        /// found. An empty plotSources list makes GetTargetFiles return false, so the result comes
        /// back with Canceled status rather than an error.
        /// </summary>
        public static VaultPrintJobAddPagesResult Add(VaultPrintJob printJob, List<PlotSource> plotSources, ICommonProgressReporter progressReporter)
        {
            if (printJob == null)
            {
                throw new ArgumentNullException("printJob");
            }
            else if (plotSources == null)
            {
                throw new ArgumentNullException("plotSources");
            }
            else if (progressReporter == null)
            {
                throw new ArgumentNullException("progressReporter");
            }

            // Passing false for forceGetTargets lets sources that already have targets keep them;
            // passing null for the referred sources makes GetTargetFiles skip all saved-page
            // matching.
            VaultPrintJobAddPagesResult addPagesResult = DiscoverPages(printJob, plotSources, null, false, progressReporter);

            // remove empty targets and sources
            addPagesResult.NewSources = CleanNullTargetAndSource(addPagesResult.NewSources);

            // Status is not checked here, so an Error or Canceled result only leaves the job
            // untouched when its NewPages list is empty.
            if (addPagesResult.NewPages.Count > 0)
            {
                printJob.SetDirty();
            }

            return addPagesResult;
        }

        // Recreate sources and pages from print file
        public static VaultPrintJobRebuildResult Rebuild(VaultPrintJob printJob, ICommonProgressReporter progressReporter)
        {
            // Rebuild moves through fixed stages: vault check, legacy upgrade, reloading sources,
            // discovery against the saved snapshot, merging saved page settings, dropping invalid
            // sources and refreshing page defaults. The method returns early with Canceled or
            // Error at several points, and in those cases the job is not marked dirty.
            if (printJob == null)
            {
                throw new ArgumentNullException("printJob");
            }

            if (progressReporter == null)
            {
                throw new ArgumentNullException("progressReporter");
            }

            VaultPrintJobRebuildResult rebuildResult = null;
            // Collects every reason the rebuilt job differs from the saved file; it is applied
            // only once, through SetDirty near the end.
            bool toSave = false;

            // update progress
            string progressBarTitleText = string.Format(Resources.ProgressBarTitle, 0);
            string progressBarLabel1Text = Resources.ProgressBarLabel1ForDiscoverFiles;
            progressReporter.ReportProgress(0, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // The case-insensitive name check throws instead of returning a result, so the caller
            // must handle the exception; it runs before any cancellation check.
            if (string.Compare(printJob.VaultName, ConnectionManager.Instance.Connection.Vault, true) != 0)
            {
                throw new Exception(Resources.VaultNotMatch);
            }

            if (progressReporter.CancellationPending)
            {
                rebuildResult = new VaultPrintJobRebuildResult()
                {
                    Status = VaultPrintJobRebuildResult.RebuildResultStatus.Canceled,
                };

                return rebuildResult;
            }

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 10);
            progressReporter.ReportProgress(10, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // A job with no sources is treated as the older format, where pages were stored
            // directly on the job; upgrading always forces a save.
            if (printJob.Sources.Count == 0)
            {
                UpgradeLegacyPrintJob(printJob);
                toSave = true;
            }

            // The snapshot is taken after the upgrade but before the loop below changes Valid,
            // Source and settings. GetTargetFiles reads it by index, so it must line up position
            // by position with printJob.Sources.
            List<PlotSource> originalSources = (printJob.Clone() as VaultPrintJob).Sources;

            List<IRestrictionReasonPair> restrictionReasonPairs = new List<IRestrictionReasonPair>();
            string restriction = string.Empty;
            string reason = string.Empty;

            // clean invalid files
            List<PlotSource> loadPlotSourceSuccessList = new List<PlotSource>();
            List<PlotSource> loadPlotSourceFailList = new List<PlotSource>();

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 20);
            progressReporter.ReportProgress(20, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            int i = 0;
            // Each saved source is turned back into a live plotable object. Failures are recorded
            // as restrictions, and the source is kept in the list with Valid = false until it is
            // removed later.
            foreach (PlotSource plotSource in printJob.Sources)
            {
                bool succeeded = false;

                try
                {
                    // A source not pinned to Latest is switched to released-biased, and the same
                    // rule is applied on its own to the target's source settings.
                    if (plotSource.Settings.Latest == false)
                    {
                        plotSource.Settings.ReleasedBiased = true;
                    }

                    if (plotSource.TagertSettings.SourceSettings.Latest == false)
                    {
                        plotSource.TagertSettings.SourceSettings.ReleasedBiased = true;
                    }

                    // If FactoryType no longer resolves, Type.GetType returns null and
                    // CreateInstance throws. The empty catch below then turns this into an
                    // ordinary load failure.
                    IPlotableObjectFactory factory = System.Activator.CreateInstance(Type.GetType(plotSource.FactoryType)) as IPlotableObjectFactory;
                    if (factory != null)
                    {
                        IPlotable plotable = factory.Create(plotSource.Identity, plotSource.Settings);
                        if (plotable != null)
                        {
                            plotSource.Source = plotable;
                            succeeded = true;
                        }

                        // When the dialog holds PSG dependencies, a dependency whose child file Id
                        // equals the stored PlotId replaces the factory's object. That makes the
                        // load succeed even if Create returned null, but only when a factory was
                        // created.
                        if (PlotManagerDialog.PSGDependencies != null)
                        {
                            // iterate PSG dependencies to find the source attachment
                            foreach (FileVersion.Dependency dependency in PlotManagerDialog.PSGDependencies)
                            {
                                if (dependency.Child.File.Id == plotSource.Identity.PlotId)
                                {
                                    plotable = new FileVersionExplorerObject(dependency.Child);
                                    plotSource.Source = plotable;
                                    succeeded = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                // Any exception thrown while loading falls through to this point with succeeded
                // still false.
                if (succeeded == true)
                {
                    plotSource.Valid = true;
                    loadPlotSourceSuccessList.Add(plotSource);
                }
                else
                {
                    // A failed source sets toSave, because removing it will change the saved job.
                    toSave = true;
                    plotSource.Valid = false;
                    loadPlotSourceFailList.Add(plotSource);
                    restriction = plotSource.Identity.PlotName;
                    reason = Resources.RestrictionForFileRemoved;

                    restrictionReasonPairs.Add(new RestrictionReasonPair(restriction, reason));
                }

                i++;
                // The percentage covers the 20 to 100 band. For example, with 4 sources, after the
                // first one 1*100/4 = 25, 25*80/100 = 20, and 20+20 = 40; after the fourth one the
                // result is 20+80 = 100.
                int percentage = 20 + (i * 100 / printJob.Sources.Count) * 80 / 100;
                progressBarTitleText = string.Format(Resources.ProgressBarTitle, percentage);
                progressReporter.ReportProgress(percentage, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);
            }

            // A single failure gets the more specific message that names the file, in place of the
            // generic removal reason.
            if (restrictionReasonPairs.Count == 1)
            {
                RestrictionReasonPair pair = restrictionReasonPairs[0] as RestrictionReasonPair;
                reason = string.Format(Resources.RestrictionForOneFileRemoved, pair.Name);
                restrictionReasonPairs.Clear();
                restrictionReasonPairs.Add(new RestrictionReasonPair(pair.Name, reason));
            }

            List<IRestrictionReasonPair> allRestrictionReasonPairs = new List<IRestrictionReasonPair>();
            if (restrictionReasonPairs != null && restrictionReasonPairs.Count > 0)
            {
                allRestrictionReasonPairs.AddRange(restrictionReasonPairs);
            }

            // This also covers a job that still has no sources after the upgrade: the loop never
            // runs, so the success list is empty and the result is AllSourcesFailed.
            if (loadPlotSourceSuccessList.Count == 0)
            {
                return new VaultPrintJobRebuildResult()
                {
                    Status = VaultPrintJobRebuildResult.RebuildResultStatus.Error,
                    ErrorCode = VaultPrintJobRebuildResult.RebuildResultErrorCode.AllSourcesFailed,
                    RestrictionPairs = allRestrictionReasonPairs
                };
            }

            // Cancellation is checked again before discovery, since the loading loop above never
            // looks at the flag.
            if (progressReporter.CancellationPending)
            {
                rebuildResult = new VaultPrintJobRebuildResult()
                {
                    Status = VaultPrintJobRebuildResult.RebuildResultStatus.Canceled,
                };

                return rebuildResult;
            }

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 100);
            progressBarLabel1Text = Resources.ProgressBarLabel1ForDiscoverFilesComplete;
            progressReporter.ReportProgress(100, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // forceGetTargets is true, so every valid source looks up its targets again. The
            // snapshot lets unchanged file versions reuse their saved pages, while other versions
            // are rediscovered. Invalid sources are skipped inside GetTargetFiles.
            VaultPrintJobAddPagesResult addPagesResult = DiscoverPages(printJob, printJob.Sources, originalSources, true, progressReporter);
            rebuildResult = new VaultPrintJobRebuildResult(addPagesResult);

            if (rebuildResult.Status == VaultPrintJobRebuildResult.RebuildResultStatus.Canceled)
            {
                // e.g. user cancel login
                return rebuildResult;
            }

            // Load failures are added after the discovery restrictions, so they appear at the end
            // of the result's list.
            foreach (IRestrictionReasonPair failedSourcePair in allRestrictionReasonPairs)
            {
                rebuildResult.RestrictionPairs.Add(failedSourcePair);
            }

            // New pages mean the saved page list no longer matches, so the job must be saved.
            if (addPagesResult.NewPages.Count > 0)
            {
                toSave = true;
            }

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 0);
            progressBarLabel1Text = Resources.ProgressBarLabel1ForUpdatePage;
            progressReporter.ReportProgress(0, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // Pages are rebuilt from scratch. Saved pages come from targets whose version is
            // unchanged, and freshly discovered pages are appended after numbering, from NewPages.
            printJob.Pages.Clear();

            // save excluded flag & page setup for auto detected pages
            foreach (PlotSource plotSource in printJob.Sources)
            {
                foreach (PlotFile plotFile in plotSource.Targets)
                {
                    // DiscoverPages false means GetTargetFiles already copied this target's saved
                    // pages, so they are taken back as they are.
                    if (plotFile.DiscoverPages == false)
                    {
                        foreach (VaultPage savedPage in plotFile.Pages)
                        {
                            printJob.Pages.Add(savedPage);
                        }

                        continue;
                    }

                    // Maps sheet name to the saved page from any earlier version of the same file,
                    // so settings can be moved onto the sheet with the same name.
                    Dictionary<string, VaultPage> sheetToReferredPage = new Dictionary<string, VaultPage>();
                    foreach (VaultPage referredPage in plotFile.ReferredPages)
                    {
                        sheetToReferredPage.Add(referredPage.Sheet, referredPage);
                    }

                    // Sheets found again keep their saved Excluded flag, page setup and copies.
                    // Sheets with no saved counterpart start out excluded.
                    foreach (VaultPage discoveredPage in plotFile.Pages)
                    {
                        if (sheetToReferredPage.Keys.Count > 0 && sheetToReferredPage.ContainsKey(discoveredPage.Sheet))
                        {
                            VaultPage referredPage = sheetToReferredPage[discoveredPage.Sheet];
                            discoveredPage.Excluded = referredPage.Excluded;
                            // The discovered page gets a clone of the saved setup; that same
                            // cloned setup is then pushed to its linked DWF page, so both print
                            // with identical settings.
                            discoveredPage.Setup = referredPage.Setup.Clone() as PageSetup;
                            discoveredPage.Copies = referredPage.Copies;

                            VaultPage associatedDwfPage = discoveredPage.AssociatedDwfPage as VaultPage;
                            if (associatedDwfPage != null)
                            {
                                associatedDwfPage.SetPageSetup(discoveredPage.Setup);
                            }
                        }
                        else
                        {
                            discoveredPage.Excluded = true;
                        }
                    }
                }
            }

            // Only the saved pages are sorted and numbered 1..n. The new pages appended next
            // continue the count; for example, 3 saved pages get orders 1 to 3, and 2 new pages
            // get 4 and 5.
            printJob.Pages.Sort();
            uint printOrder = 0;
            foreach (VaultPage vaultPage in printJob.Pages)
            {
                printOrder++;
                vaultPage.PrintOrder = printOrder;
            }

            foreach (VaultPage newVaultPage in addPagesResult.NewPages)
            {
                printJob.Pages.Add(newVaultPage);
                newVaultPage.PrintOrder = (uint)printJob.Pages.Count;
            }

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 30);
            progressReporter.ReportProgress(30, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // discard invalid sources
            List<PlotSource> invalidSources = new List<PlotSource>();
            // Sources marked invalid during loading are collected first, because the job's source
            // list cannot be changed while it is being enumerated.
            foreach (PlotSource plotSource in printJob.Sources)
            {
                if (!plotSource.Valid)
                {
                    invalidSources.Add(plotSource);
                }
            }

            printJob.Remove(invalidSources);

            // After removal, any target left with zero pages, and any source left with no targets,
            // is dropped as well.
            printJob.Sources = CleanNullTargetAndSource(printJob.Sources);

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 60);
            progressReporter.ReportProgress(60, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // dwf pages must comes from the corresponding dwf file rather than the 
            // original design file's local copy, so they are cached to make the subsequent
            // lookup is synced correctly
            Dictionary<long, List<VaultPage>> fileToDwfPages = new Dictionary<long, List<VaultPage>>();

            // set page default settings
            foreach (VaultPage vaultPage in printJob.Pages)
            {
                if (vaultPage != null)
                {
                    // The root folder is the page's own version id, so the path matches the one
                    // Download and GetVaultPages built for that file.
                    vaultPage.LocalPath = GetLocalPath(vaultPage.FileVersion.VersionId.ToString(), vaultPage.FileVersion, printJob.TemporaryDirectory);
                    // Location is the full name of the file's first parent folder.
                    vaultPage.Location = vaultPage.FileVersion.File.ParentFolders[0].FullName;

                    List<string> extraDeviceNames = null;
                    List<string> extraStyleSheetNames = null;
                    // These are device and style names the page may use beyond the installed
                    // printers; a device found in this list is not replaced.
                    UIUtil.RetrieveExtraDevicesAndPlotStyle(vaultPage, out extraDeviceNames, out extraStyleSheetNames);

                    // update device for default settings
                    // Try update invalid vault pages' default printer to the AutoCAD last used printer
                    if (
                        PrinterUtil.IsPrinterInstalled(vaultPage.DefaultSettings.Device) == false
                        )
                    {
                        // The default device is replaced by PrinterUtil.DefaultPrinter only when
                        // it is neither installed nor in the extra list. The setup is read,
                        // changed and then assigned back through the property.
                        if (
                            extraDeviceNames == null
                            || extraDeviceNames.Contains(vaultPage.DefaultSettings.Device) == false
                        )
                        {
                            PageSetup defaultSettings = vaultPage.DefaultSettings;
                            defaultSettings.Device = PrinterUtil.DefaultPrinter;
                            vaultPage.DefaultSettings = defaultSettings;
                        }
                    }

                    // A provider is created on demand for the DWF lookup. Because it is set back
                    // to null after each page, every page in this loop gets its own new provider.
                    if (VaultUtils.CommandMultiSiteSyncProvider == null)
                    {
                        VaultUtils.CommandMultiSiteSyncProvider = new MultiSiteSyncProvider(null, false);
                    }

                    // set associated dwf page for dwf in dwf file and design files
                    if (vaultPage.AssociatedDwfPage == null)
                    {
                        // Pages that already have a DWF page, for example those matched during
                        // discovery, are not looked up again.
                        SetAssociatedDwfPage(ref fileToDwfPages, vaultPage, printJob.TemporaryDirectory, VaultUtils.CommandMultiSiteSyncProvider);
                    }

                    VaultUtils.CommandMultiSiteSyncProvider = null;

                    // update device of individial sheet
                    if (
                        PrinterUtil.IsPrinterInstalled(vaultPage.Device) == false
                        && UIUtil.UseExtraDevice(vaultPage) == false
                        )
                    {
                        // The page's own device follows a separate rule from the default settings:
                        // it is replaced when not installed, unless UIUtil allows an extra device
                        // for this page.
                        vaultPage.Device = PrinterUtil.DefaultPrinter;
                    }

                    // Paper sizes are refreshed only against installed printers, since the size
                    // lists come from the device.
                    if (vaultPage.DefaultSettings.Size != null && PrinterUtil.IsPrinterInstalled(vaultPage.DefaultSettings.Device))
                    {
                        vaultPage.UpdateDefaultPaperSize();
                    }

                    if (vaultPage.Size != null && PrinterUtil.IsPrinterInstalled(vaultPage.Device))
                    {
                        vaultPage.SetPaperSize(vaultPage.Size, true);
                    }
                }
            }

            // update progress
            progressBarTitleText = string.Format(Resources.ProgressBarTitle, 100);
            progressBarLabel1Text = Resources.ProgressBarLabel1ForUpdatePageComplete;
            progressReporter.ReportProgress(100, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // keep the job dirty if any restrictions were found
            if (rebuildResult.RestrictionPairs.Count > 0 || rebuildResult.ComplianceRestrictionPairs.Count > 0)
            {
                toSave = true;
            }

            // Load failures, new pages, a legacy upgrade or any restriction pair all lead here.
            // Otherwise the job is left clean.
            if (toSave)
            {
                printJob.SetDirty();
            }

            // The rebuilt job object is attached, so callers read results from the returned object
            // rather than from a separate reference.
            rebuildResult.PrintJob = printJob;

            return rebuildResult;
        }

        /// <summary>
        /// Groups the legacy Pages and DisabledPages by Identifier; enabled pages are marked not
        /// excluded and disabled pages are marked excluded. Each group then becomes one PlotSource
        /// with a single target.
        /// </summary>
        private static void UpgradeLegacyPrintJob(VaultPrintJob printJob)
        {
            // identities
            Dictionary<string, List<VaultPage>> listHash = new Dictionary<string, List<VaultPage>>();

            List<VaultPage> pageList = null;
            // Every list put into listHash receives its first page at once, so no group handed to
            // GenerateSourceFromLegacyData is empty.
            foreach (VaultPage page in printJob.Pages)
            {
                if (listHash.ContainsKey(page.Identifier) == false)
                {
                    pageList = new List<VaultPage>();
                    listHash[page.Identifier] = pageList;
                }
                else
                {
                    pageList = listHash[page.Identifier];
                }
                page.Excluded = false;
                pageList.Add(page);
            }

            foreach (VaultPage disabledPage in printJob.DisabledPages)
            {
                if (listHash.ContainsKey(disabledPage.Identifier) == false)
                {
                    pageList = new List<VaultPage>();
                    listHash[disabledPage.Identifier] = pageList;
                }
                else
                {
                    pageList = listHash[disabledPage.Identifier];
                }
                disabledPage.Excluded = true;
                pageList.Add(disabledPage);
            }

            // Each group becomes a new source appended to the job; a null result is skipped.
            foreach (List<VaultPage> plist in listHash.Values)
            {
                PlotSource plotSource = GenerateSourceFromLegacyData(plist);
                if (plotSource != null)
                {
                    printJob.Sources.Add(plotSource);
                }
            }
        }

        /// <summary>
        /// Builds one source with one target from a group of legacy pages that share an identifier.
        /// Version, master id and name are taken from the first page, and the whole group is
        /// attached as the target's pages. Returns null only for a null list.
        /// </summary>
        private static PlotSource GenerateSourceFromLegacyData(List<VaultPage> pageList)
        {
            PlotSource plotSource = null;
            PlotFile plotFile = null;
            if (pageList != null)
            {
                // pageList[0] requires at least one page, which UpgradeLegacyPrintJob guarantees.
                VaultPage firstPage = pageList[0];

                // Counts the pages that are not excluded. For example, 3 pages with 1 disabled
                // give 2 applicable sheets.
                int numApplicableSheets = 0;
                foreach (VaultPage page in pageList)
                {
                    if (!page.Excluded)
                    {
                        numApplicableSheets++;
                    }
                }

                plotFile = new PlotFile();
                plotSource = new PlotSource();
                plotSource.Targets.Add(plotFile);
                plotFile.PlotSource = plotSource;
                plotFile.VersionId = firstPage.FileVersionId;
                plotFile.MasterId = firstPage.MasterId;
                plotFile.Pages.AddRange(pageList);
                plotFile.ApplicablePagesCount = numApplicableSheets;
                // Legacy sources always reload through FileVersionExplorerObjectFactory, keyed by
                // the master id stored as PlotId.
                plotSource.FactoryType = typeof(FileVersionExplorerObjectFactory).AssemblyQualifiedName;
                plotSource.Identity = new PlotableObjectIdentity();
                plotSource.Identity.PlotId = firstPage.MasterId;
                plotSource.Identity.PlotName = firstPage.FileName;
                plotSource.Settings.Latest = true;
                plotSource.Settings.ReleasedBiased = false;
                // Legacy sources are pinned to Latest and not released-biased, and the source's
                // Settings are assigned as TagertSettings.SourceSettings.
                plotSource.TagertSettings.SourceSettings = plotSource.Settings;
                // A group whose pages are all excluded reports no applicable target.
                plotSource.ApplicableTargetCount = (numApplicableSheets == 0) ? 0 : 1;
            }

            return plotSource;
        }

        // Add auto discovered pages to the referring source
        // journey - find targets - download targets - detect pages - associate dwf pages
        private static VaultPrintJobAddPagesResult DiscoverPages(VaultPrintJob printJob,
                                                                 List<PlotSource> plotSources,
                                                                 List<PlotSource> originalPlotSources,
                                                                 bool forceGetTargets,
                                                                 ICommonProgressReporter progressReporter)
        {

            // Any exception thrown by the steps is caught below and returned as an Error result
            // carrying the exception. This includes an OperationCanceledException from
            // DownloadFile.
            try
            {
                // Find the targets for each source at the given design time
                List<PlotFile> newTargetFiles = null;

                int numCloakedFiles = 0;

                List<IRestrictionReasonPair> plotFileRestrictionPairs = null;
                List<IRestrictionReasonPair> complianceRestrictionPairs = null;
                // GetTargetFiles returns false both for cancellation and for an empty source list;
                // both are reported as Canceled.
                if (GetTargetFiles(plotSources, originalPlotSources, forceGetTargets, progressReporter, out newTargetFiles, out numCloakedFiles, out plotFileRestrictionPairs, out complianceRestrictionPairs) == false)
                {
                    return new VaultPrintJobAddPagesResult()
                    {
                        Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Canceled,
                    };
                }

                List<IRestrictionReasonPair> restrictionPairs = new List<IRestrictionReasonPair>();
                restrictionPairs.AddRange(plotFileRestrictionPairs);

                List<IRestrictionReasonPair> complianceRestrictionReasonPairs = new List<IRestrictionReasonPair>();
                complianceRestrictionReasonPairs.AddRange(complianceRestrictionPairs);

                // The result is an error only when no file is plottable at all. Targets of zero
                // count with cloaked files present still go on, and the download step then has
                // nothing to fetch.
                if (newTargetFiles.Count == 0 && numCloakedFiles == 0)
                {
                    return new VaultPrintJobAddPagesResult()
                    {
                        Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Error,
                        ErrorCode = VaultPrintJobAddPagesResult.AddPagesResultErrorCode.NoPlottableFilesExist,
                        RestrictionPairs = restrictionPairs
                    };
                }

                // Download the targets to the user's local temp folder
                if (Download(newTargetFiles, progressReporter, printJob.TemporaryDirectory, VaultUtils.CommandMultiSiteSyncProvider) == false)
                {
                    // Download returns false on cancellation and also when the first acquired file
                    // fails; both are reported as Canceled.
                    return new VaultPrintJobAddPagesResult()
                    {
                        Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Canceled,
                    };
                }

                // Detect the sheets and add them to the print job
                List<Page> vaultPages = null;
                List<IRestrictionReasonPair> restrictions = null;
                // GetVaultPages reads the same shared provider. It returns false on cancellation
                // or on null arguments.
                if (GetVaultPages(printJob, plotSources, progressReporter, VaultUtils.CommandMultiSiteSyncProvider, out vaultPages, out restrictions) == false)
                {
                    return new VaultPrintJobAddPagesResult()
                    {
                        Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Canceled,
                    };
                }
                restrictionPairs.AddRange(restrictions);

                // On the success path NewSources holds the same source objects that were passed
                // in, and Add later trims their targets in place.
                VaultPrintJobAddPagesResult addPagesResult = new VaultPrintJobAddPagesResult();
                addPagesResult.Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Success;
                addPagesResult.NewPages.AddRange(vaultPages);
                addPagesResult.NewSources.AddRange(plotSources);
                addPagesResult.RestrictionPairs.AddRange(restrictionPairs);
                addPagesResult.ComplianceRestrictionPairs.AddRange(complianceRestrictionReasonPairs);

                // Only auto-discover targets count. Targets that reused saved pages never add to
                // vaultPages, so they must not trigger AllFilesFailed.
                int autoDiscoverTargetCount = 0;
                foreach (PlotFile plotFile in newTargetFiles)
                {
                    if (plotFile.DiscoverPages)
                    {
                        autoDiscoverTargetCount++;
                    }
                }

                // Identify error status
                if (autoDiscoverTargetCount > 0 && vaultPages.Count == 0)
                {
                    // Added files but cannot extract any sheets from them
                    addPagesResult.Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Error;
                    // Example: two new targets that both threw during sheet detection give 0
                    // pages, so the result is Error with AllFilesFailed, while the detection
                    // messages stay in RestrictionPairs.
                    addPagesResult.ErrorCode = VaultPrintJobAddPagesResult.AddPagesResultErrorCode.AllFilesFailed;
                }

                return addPagesResult;
            }
            catch (Exception e)
            {
                return new VaultPrintJobAddPagesResult()
                {
                    Status = VaultPrintJobAddPagesResult.AddPagesResultStatus.Error,
                    Exception = e,
                };
            }
            finally
            {
                // Runs on every exit path, so the shared static provider never outlives one
                // discovery run.
                VaultUtils.CommandMultiSiteSyncProvider = null;
            }
        }

        // Find the targets for each source at the given design time
        // plotSources - the list of plot source for the job
        // forceGetTargets - whether to re-find the targets even when the sources already have targets defined or not, 
        // specifically, use false for adding new sources and use true for rebuilding job
        private static bool GetTargetFiles(List<PlotSource> plotSources,
                                           List<PlotSource> referredPlotSources,
                                           bool forceGetTargets,
                                           ICommonProgressReporter progressReporter,
                                           out List<PlotFile> totalPlotFiles,
                                           out int numCloakedPlotFiles,
                                           out List<IRestrictionReasonPair> plotFileRestrictionPairs,
                                           out List<IRestrictionReasonPair> complianceRestrictionPairs)
        {
            // All outputs are assigned first, so callers receive non-null lists even when false is
            // returned.
            totalPlotFiles = new List<PlotFile>();
            numCloakedPlotFiles = 0;
            plotFileRestrictionPairs = new List<IRestrictionReasonPair>();
            complianceRestrictionPairs = new List<IRestrictionReasonPair>();

            // update progress
            int totalPlotSources = plotSources.Count;

            // With no sources the method returns false, which callers treat as Canceled, and it
            // reports no progress.
            if (totalPlotSources == 0) return false;

            string progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, 0, 0, totalPlotSources);
            string progressBarLabel1Text = Resources.ProgressBarLabel1ForDiscoverFiles;
            progressReporter.ReportProgress(0, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            for (int i = 0; i < plotSources.Count; i++)
            {
                PlotSource plotSource = plotSources[i];

                if (progressReporter.CancellationPending)
                {
                    return false;
                }

                // Invalid sources contribute no targets, restrictions or compliance files, and
                // they are not matched against the snapshot.
                if (plotSource.Valid)
                {
                    // find plot targets for the source at the designed time
                    plotSource.SetTargetFiles(forceGetTargets);
                    totalPlotFiles.AddRange(plotSource.Targets);
                    // Cloaked files are counted but not collected, so DiscoverPages can tell
                    // "nothing visible" apart from "nothing at all".
                    numCloakedPlotFiles = numCloakedPlotFiles + plotSource.CloarkedFiles.Count;

                    plotFileRestrictionPairs.AddRange(plotSource.Restrictions);

                    // interesting targets from print file is empty, so there is no need to find new referred pages
                    if (referredPlotSources != null)
                    {
                        // The referred source is taken by position, so the snapshot must have at
                        // least as many entries as plotSources and be in the same order.
                        PlotSource referredSource = referredPlotSources[i];

                        // fileVersionIdToPagesHash maps a saved version to its saved pages, and
                        // fileMarterIdToVersionIdsHash lists the distinct saved versions for each
                        // master. If two saved targets share a version, the later one's pages win.
                        Dictionary<long, List<VaultPage>> fileVersionIdToPagesHash = new Dictionary<long, List<VaultPage>>();
                        Dictionary<long, List<long>> fileMarterIdToVersionIdsHash = new Dictionary<long, List<long>>();

                        foreach (PlotFile plotFile in referredSource.Targets)
                        {
                            long mId = plotFile.MasterId;
                            long vId = plotFile.VersionId;

                            List<long> vIds = null;
                            if (fileMarterIdToVersionIdsHash.ContainsKey(mId))
                            {
                                vIds = fileMarterIdToVersionIdsHash[mId];
                            }
                            else
                            {
                                vIds = new List<long>();
                                fileMarterIdToVersionIdsHash[mId] = vIds;
                            }

                            if (vIds.Contains(vId) == false)
                            {
                                vIds.Add(vId);
                            }

                            fileVersionIdToPagesHash[vId] = plotFile.Pages;
                        }

                        foreach (PlotFile plotFile in plotSource.Targets)
                        {
                            // Example: the snapshot has master 7 at version 70. A new target of
                            // master 7 at version 70 reuses the saved pages. At version 71 it is
                            // rediscovered with the version 70 pages as referred pages. An unknown
                            // master is rediscovered with no referred pages.
                            if (fileMarterIdToVersionIdsHash.ContainsKey(plotFile.MasterId))
                            {
                                if (fileMarterIdToVersionIdsHash[plotFile.MasterId].Contains(plotFile.VersionId))
                                {
                                    // Saved pages are re-parented to the new PlotFile, so later
                                    // steps such as Rebuild's merge and CleanNullTargetAndSource
                                    // see them under the current target.
                                    plotFile.DiscoverPages = false;
                                    plotFile.Pages.AddRange(fileVersionIdToPagesHash[plotFile.VersionId]);
                                    foreach (VaultPage savedVaultPage in plotFile.Pages)
                                    {
                                        savedVaultPage.PlotFile = plotFile;
                                    }
                                }
                                else
                                {
                                    // Pages from every saved version of the same master are
                                    // gathered, so Rebuild can copy settings by sheet name onto
                                    // the rediscovered sheets.
                                    plotFile.DiscoverPages = true;
                                    foreach (long referredVersionId in fileMarterIdToVersionIdsHash[plotFile.MasterId])
                                    {
                                        plotFile.ReferredPages.AddRange(fileVersionIdToPagesHash[referredVersionId]);
                                    }
                                }
                            }
                            else
                            {
                                // Clearing makes sure no leftover referred pages from an earlier
                                // run affect the merge.
                                plotFile.DiscoverPages = true;
                                plotFile.ReferredPages.Clear();
                            }
                        }
                    }
                }

                // update progress
                int totalfilesNum = plotSources.Count;
                int finishedFilesNum = i + 1;
                // Integer percentage of sources processed; for example, with 3 sources the reports
                // are 33, 66 and 100.
                int percentage = (finishedFilesNum) * 100 / totalfilesNum;

                progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, percentage, finishedFilesNum, totalfilesNum);
                progressReporter.ReportProgress(percentage, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);
            }

            progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, 100, totalPlotSources, totalPlotSources);
            progressBarLabel1Text = Resources.ProgressBarLabel1ForDiscoverFilesComplete;
            progressReporter.ReportProgress(100, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // Gathers every distinct file version whose properties the compliance check must
            // examine: each valid source's target files, their download files, and, for Related
            // settings, the related files and what they reference.
            List<FileVersion> filesCheckList = new List<FileVersion>();

            // This list is declared outside the loop, so the related files of earlier sources are
            // still in it when a later source calls GetReferencedFiles.
            List<FileVersion> settingRelatedDependencyList = new List<FileVersion>();
            foreach (PlotSource plotSource in plotSources)
            {
                if (plotSource.Valid)
                {
                    foreach (PlotFile plotFile in plotSource.Targets)
                    {
                        FileVersion fv = plotFile.FileVersion;
                        if (!filesCheckList.Contains(fv))
                        {
                            filesCheckList.Add(fv);
                        }
                    }

                    foreach (PlotFile plotFile in plotSource.Targets)
                    {
                        foreach (FileVersion downloadFile in plotFile.DownloadFiles)
                        {
                            if (!filesCheckList.Contains(downloadFile))
                            {
                                filesCheckList.Add(downloadFile);
                            }
                        }
                    }

                    // Add files depends on setting
                    if (plotSource.TagertSettings.Related)
                    {
                        // Related is turned off only for the GetTargetFileVersions call and turned
                        // back on right after; an exception in between would leave it false.
                        plotSource.TagertSettings.Related = false;
                        foreach (var childInfo in plotSource.Source.GetTargetFileVersions(plotSource.TagertSettings))
                        {
                            if (!settingRelatedDependencyList.Contains(childInfo))
                            {
                                settingRelatedDependencyList.Add(childInfo);
                            }

                            if (!filesCheckList.Contains(childInfo))
                            {
                                filesCheckList.Add(childInfo);
                            }
                        }

                        plotSource.TagertSettings.Related = true;

                        if (settingRelatedDependencyList.Count > 0)
                        {
                            // get reference files
                            List<FileVersion> newReferencedFiles = GetReferencedFiles(settingRelatedDependencyList, plotSource.TagertSettings.SourceSettings);
                            // GetReferencedFiles returns null only for a null input, and
                            // duplicates it returns are filtered by the Contains check.
                            if (newReferencedFiles != null)
                            {
                                foreach (FileVersion newFile in newReferencedFiles)
                                {
                                    if (!filesCheckList.Contains(newFile))
                                    {
                                        filesCheckList.Add(newFile);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The compliance pairs are separate from the plot-file restrictions; DiscoverPages
            // copies them into ComplianceRestrictionPairs.
            complianceRestrictionPairs = PropertyCheckingHelper.CheckPropertyCompliance(filesCheckList
                                                                                        );
            return true;
        }

        private static List<FileVersion> GetReferencedFiles(List<FileVersion> originalFilesCheckList, PlotableObjectSettings settings)
        {

            // A null input yields null rather than an empty list.
            if (originalFilesCheckList == null)
            {
                return null;
            }

            List<FileVersion> newReferencedFiles = new List<FileVersion>();

            // The helper's result maps each input file version to its referenced files; only the
            // values are used here, flattened into one list that may contain duplicates.
            Dictionary<FileVersion, List<FileVersion>> referencedFiles = FileVersionUtil.GetReferencedFiles(originalFilesCheckList, false, settings);

            if (referencedFiles != null && referencedFiles.Count > 0)
            {
                foreach (List<FileVersion> referenceFiles in referencedFiles.Values)
                {
                    newReferencedFiles.AddRange(referenceFiles);
                }
            }

            return newReferencedFiles;
        }

        // Download the targets of a list of plot sources to the temp folder defined in the job
        // journey - collect downloading files - download files - associate vis files
        private static bool Download(List<PlotFile> plotFiles, ICommonProgressReporter progressReporter, string tempDir, IMultiSiteSyncProvider iMultiSiteSyncProvider)
        {
            // One counter object is shared by DownloadFile and the PreFileAcquire handler, so both
            // ways of downloading advance the same file count.
            var progress = new ProcessProgress();

            // Total files that need to be downloaded
            int nTotal = 0;
            foreach (var plotFile in plotFiles)
            {
                // The total counts every download file of every target, duplicates included, and
                // is the divisor for all download percentages.
                nTotal += plotFile.DownloadFiles.Count;
            }
            progress.TotalFileCount = nTotal;

            // Current files that has been downloaded so far
            progress.CurrentFileCount = 0;

            // update progress
            int percentage = 0;
            int currentFileNumber = 0;
            string titleText = string.Format(Resources.ProgressBarTitleWithFileName, percentage, currentFileNumber, nTotal);
            string label1Text = Resources.ProgressBarLabel1ForDownloadFiles;
            string label2Text = string.Empty;
            progressReporter.ReportProgress(percentage, titleText, label1Text, string.Empty, string.Empty);

            // With nothing to download, the step reports completion at once and succeeds, which
            // avoids dividing by zero later.
            if (nTotal == 0)
            {
                titleText = string.Format(Resources.ProgressBarTitleWithFileName, 100, 0, 0);
                label1Text = Resources.ProgressBarLabel1ForDownloadFilesComplete;
                progressReporter.ReportProgress(100, titleText, label1Text, string.Empty, string.Empty);

                return true;
            }

            foreach (var plotFile in plotFiles)
            {
                // Each target gets its own token source, path map, folder cache and resolution
                // settings; none of them carry over to the next target.
                CancellationTokenSource cancelDownloadTokenSource = new CancellationTokenSource();

                // FileVersion -> local path mapping
                Dictionary<FileVersion, string> notCachedDownloads = new Dictionary<FileVersion, string>();

                // Add printing resolve settings, specifying that resolver should not need to 
                // be invoked explicity else hang can occur
                FileResolutionSettings resolveSettings = new FileResolutionSettings()
                {
                    CreateResolveCache = false,
                };

                // File path Cache for files currently being downloaded
                Dictionary<FileVersion, string> currentlyDownloadingFiles = new Dictionary<FileVersion, string>();

                // key: virtual path of the files currently being downloaded which might be referred by visualization files.
                // value: corresponding local path of the above files, will be used to solve the vis reference
                Dictionary<string, string> visPathMapper = new Dictionary<string, string>();

                // Parent folders are looked up once for each distinct version. The results are
                // read back by index, so they must come back in the same order as masterIds.
                FileVersion[] uniqueFileVersion = plotFile.DownloadFiles.Distinct().ToArray();
                long[] masterIds = new long[uniqueFileVersion.Length];

                int index = 0;
                foreach (FileVersion fileVersion in uniqueFileVersion)
                {
                    masterIds[index++] = fileVersion.MasterId;
                }

                List<List<Folder>> folderPaths = DocServices.Instance.GetParentFoldersByMasterIds(ConnectionManager.Instance.Connection, masterIds);
                index = 0;
                foreach (var fileVersion in uniqueFileVersion)
                {
                    // The first parent folder of each file is cached, so GetLocalAndVirtualPaths
                    // and DownloadFile can skip a folder lookup.
                    currentlyDownloadingFiles[fileVersion] = folderPaths[index++][0].FullName;
                }

                // not cached files
                foreach (FileVersion downloadFile in plotFile.DownloadFiles)
                {
                    // Massage local path
                    EntityInstance eInstance = new EntityInstance(downloadFile);

                    string localPath = string.Empty;
                    string parentFolder = string.Empty;
                    // The root folder is the target's version id, so a target and all of its
                    // dependencies land under one folder and keep their relative Vault layout
                    // there.
                    GetLocalAndVirtualPaths(plotFile.FileVersion.VersionId.ToString(), downloadFile, tempDir, out localPath, out parentFolder, currentlyDownloadingFiles);
                    resolveSettings.PathMap[eInstance] = localPath;

                    // The key is the file's full vault path. A repeated download file maps to
                    // the same entry again.
                    visPathMapper[parentFolder] = localPath;
                }

                // A print handler chosen by the target's file name may change the path map and the
                // virtual-to-local map before anything is downloaded.
                IPrintHandler handler = BatchPlotApp.Instance.PrintHandlerManager.GetPrintHandler(plotFile.FileVersion.Name);
                if (handler != null)
                {
                    handler.PreDownload(resolveSettings, visPathMapper);
                }

                // The loop runs over the final PathMap, so entries added or removed by PreDownload
                // decide what is downloaded.
                foreach (var downloadFileEntityPair in resolveSettings.PathMap.Keys)
                {
                    FileVersion downloadFile = downloadFileEntityPair.FileVersion;

                    // stop when the user has canceled
                    if (progressReporter.CancellationPending)
                    {
                        return false;
                    }

                    string filePath = resolveSettings.PathMap[downloadFileEntityPair];
                    // Files with the .idw extension go one at a time through DownloadFile; all
                    // other files are batched into a single AcquireFiles call below.
                    if (Path.GetExtension(downloadFileEntityPair.FileVersion.Name).Equals(".idw", StringComparison.OrdinalIgnoreCase))
                    {
                        // Download idw regardless cached or not
                        resolveSettings.IgnoreResolve = true;
                        // IgnoreResolve is set on the shared settings object and stays true for
                        // the rest of this target, including the batch acquire.
                        DownloadFile(downloadFile, filePath, resolveSettings, iMultiSiteSyncProvider, progressReporter, cancelDownloadTokenSource, progress, currentlyDownloadingFiles);
                        if (cancelDownloadTokenSource.IsCancellationRequested)
                        {
                            return false;
                        }
                        continue;
                    }
                    else
                    {
                        // Keyed by file version, so a version listed twice is acquired once, at
                        // the path mapped last.
                        notCachedDownloads[downloadFile] = filePath;
                    }
                }

                // Actually perform the acquire
                if (notCachedDownloads.Count > 0)
                {
                    Connection conn = ConnectionManager.Instance.Connection;

                    // Each batch uses the current connection. Remote-site sync is limited to files
                    // that would overwrite newer copies, and local files are replaced only when
                    // outdated.
                    AcquireFilesSettings acquireFilesSettings = new AcquireFilesSettings(conn, true);
                    acquireFilesSettings.OptionsResolution.SyncWithRemoteSiteSetting = AcquireFilesSettings.SyncWithRemoteSite.SyncOnlyFilesThatWouldOverwriteNewerOnBackgroundThread;
                    acquireFilesSettings.OptionsResolution.OverwriteOption = AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.IfOutdated;

                    FileUtils.ApplyResolverSettingsToVDFUpdateRefModel(conn, acquireFilesSettings.OptionsResolution.UpdateReferencesModel, resolveSettings);

                    foreach (var downloadFilePath in notCachedDownloads)
                    {
                        FileIteration localFile = downloadFilePath.Key.ConvertToVdfIEntity(conn) as FileIteration;
                        acquireFilesSettings.AddFileToAcquire(localFile, AcquireFilesSettings.AcquisitionOption.Download, new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(downloadFilePath.Value));
                    }

                    // Runs before each acquired file. It can cancel the batch and moves the shared
                    // progress counter forward, reusing the method's progress text variables
                    // through the closure.
                    acquireFilesSettings.OptionsExtensibility.PreFileAcquire += delegate (object sender, AcquireFilesSettings.PreFileAcquireEventArgs args)
                    {
                        if (progressReporter.CancellationPending)
                        {
                            args.PreFileAcquisitionResult = AcquireFilesSettings.PreFileAcquisitionResult.Cancelled;
                        }

                        // update progress 
                        label1Text = Resources.ProgressBarLabel1ForDownloadFiles;
                        // The display path is found by matching the file's iteration id against
                        // the VersionId keys of the pending downloads.
                        label2Text = string.Format(Resources.ProgressBarLabel2, notCachedDownloads.First(d => d.Key.VersionId == args.File.EntityIterationId).Value);

                        progress.CurrentFileCount++;
                        // Example: with 8 files in total and this being the 2nd, 2*100/8 = 25
                        // percent.
                        percentage = progress.CurrentFileCount * 100 / progress.TotalFileCount;

                        titleText = string.Format(Resources.ProgressBarTitleWithFileName, percentage, progress.CurrentFileCount, progress.TotalFileCount);
                        progressReporter.ReportProgress(percentage, titleText, label1Text, label2Text, string.Empty);
                    };

                    AcquireFilesResults dpw = conn.FileManager.AcquireFiles(acquireFilesSettings);
                    // Failure of the batch is judged by the first file result only.
                    if (dpw.FileResults.First().Status == FileAcquisitionResult.AcquisitionStatus.Failure)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static void DownloadFile(FileVersion downloadFile,
                                        string filePath,
                                        FileResolutionSettings resolveSettings,
                                        IMultiSiteSyncProvider iMultiSiteSyncProvider,
                                        ICommonProgressReporter progressReporter,
                                        CancellationTokenSource ct,
                                        ProcessProgress progress,
                                        Dictionary<FileVersion, string> cache)
        {

            // Check to see if we have cancel bit in the event args and cancel the request through the token.
            if (progressReporter.CancellationPending)
            {
                // Cancellation is passed through the token, so the throw below stops the whole
                // download loop by exception.
                ct.Cancel();
            }

            ct.Token.ThrowIfCancellationRequested();

            // progress processing
            string label1Text = Resources.ProgressBarLabel1ForDownloadFiles;
            // The file must be in the parent-folder cache built in Download for the same target; a
            // missing key throws.
            string parent = cache[downloadFile];

            string readablePath = RequestWrapper.FormatUserReadablePath(parent + Path.AltDirectorySeparatorChar.ToString() + downloadFile.Name, Path.AltDirectorySeparatorChar);
            string label2Text = string.Format(Resources.ProgressBarLabel2, readablePath);

            progress.CurrentFileCount++;
            int percentage = progress.CurrentFileCount * 100 / progress.TotalFileCount;

            string titleText = string.Format(Resources.ProgressBarTitleWithFileName, percentage, progress.CurrentFileCount, progress.TotalFileCount);
            progressReporter.ReportProgress(percentage, titleText, label1Text, label2Text, string.Empty);

            bool result = true;
            // An existing local file is treated as already downloaded and is not fetched again,
            // although the progress count still goes up.
            if (File.Exists(filePath) == false)
                result = RequestWrapper.DownloadFileVersionRequestWrapper(downloadFile, filePath, iMultiSiteSyncProvider, resolveSettings);
            if (result == false)
            {
                // A failed download is turned into a cancellation exception, which DiscoverPages
                // reports as an Error result with that exception.
                ct.Cancel();
                ct.Token.ThrowIfCancellationRequested();
            }
        }

        // Construct VaultPages for all targets, sources are updated with detected pages
        // journey - detect pages
        private static bool GetVaultPages(VaultPrintJob printJob,
                                          List<PlotSource> plotSources,
                                          ICommonProgressReporter progressReporter,
                                          IMultiSiteSyncProvider iMultiSiteSyncProvider,
                                          out List<Page> vaultPages,
                                          out List<IRestrictionReasonPair> restrictions)
        {
            // Outputs are set first, so even a false return leaves non-null lists.
            vaultPages = new List<Page>();
            restrictions = new List<IRestrictionReasonPair>();

            // Null arguments give false, which DiscoverPages reports as Canceled, the same as a
            // user cancel.
            if (plotSources == null || progressReporter == null)
            {
                return false;
            }

            // update progress
            int numFiles = 0;
            // Counts the targets of valid sources, including those that reuse saved pages, so
            // progress moves forward for every target visited.
            foreach (PlotSource plotSource in plotSources)
            {
                if (plotSource.Valid == true)
                {
                    numFiles += plotSource.Targets.Count;
                }
            }

            int detectPagesFilesNumber = 0;
            int percentage = 0;
            string progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, 0, 0, numFiles);
            string progressBarLabel1Text = Resources.ProgressBarLabel1ForDetectSheets;
            string progressBarLabel2Text = string.Empty;
            string file = string.Empty;
            progressReporter.ReportProgress(0, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);

            // With no targets, completion is reported at once and true is returned with empty
            // lists.
            if (numFiles == 0)
            {
                progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, 100, 0, 0);
                progressBarLabel1Text = Resources.ProgressBarLabel1ForDetectSheetsComplete;

                // report progress
                progressReporter.ReportProgress(100, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);
            }
            else
            {
                // dwf pages must comes from the corresponding dwf file rather than the 
                // original design file's local copy (not cached yet), so they are cached to make the subsequent
                // lookup is synced correctly
                Dictionary<long, List<VaultPage>> fileToDwfPages = new Dictionary<long, List<VaultPage>>();

                foreach (PlotSource plotSource in plotSources)
                {
                    if (plotSource.Valid == true)
                    {
                        foreach (PlotFile plotFile in plotSource.Targets)
                        {
                            // Cancellation is checked before each target, so pages already
                            // detected are thrown away when false is returned.
                            if (progressReporter.CancellationPending)
                            {
                                return false;
                            }

                            // update progress
                            string pathText = plotFile.FileVersion.File.ParentFolders[0].FullName;
                            // The readable path shown in the second label is built from the file's
                            // first parent folder and its name.
                            file = RequestWrapper.FormatUserReadablePath(pathText + Path.AltDirectorySeparatorChar.ToString() + plotFile.FileVersion.Name, Path.AltDirectorySeparatorChar);
                            progressBarLabel2Text = string.Format(Resources.ProgressBarLabel2, file);
                            progressReporter.ReportProgress(percentage, progressBarTitleText, progressBarLabel1Text, progressBarLabel2Text, string.Empty);

                            if (plotFile.DiscoverPages)
                            {
                                // Uses the same root and temporary directory as Download, so it
                                // points at the file that was just fetched.
                                string localPath = GetLocalPath(plotFile.FileVersion.VersionId.ToString(), plotFile.FileVersion, printJob.TemporaryDirectory);
                                FileInfo fileInfo = new FileInfo(localPath);
                                // All sheets from one file share a new identifier, grouping them
                                // the way legacy pages were grouped by Identifier.
                                string identifier = Guid.NewGuid().ToString();
                                if (fileInfo != null)
                                {
                                    // retrieve the sheets in the file
                                    List<Page> pages = null;

                                    try
                                    {
                                        // A file that cannot be read does not stop the batch: the
                                        // file name and the exception message become a
                                        // restriction, and the file contributes no pages.
                                        pages = printJob.DiscoverPages(fileInfo);
                                    }
                                    catch (Exception ex)
                                    {
                                        string designFileName = plotFile.FileVersion.Name;
                                        string reason = ex.Message;

                                        restrictions.Add(new RestrictionReasonPair(designFileName, reason));
                                    }

                                    if (pages != null)
                                    {
                                        foreach (Page page in pages)
                                        {
                                            // Each sheet is wrapped as a VaultPage tied to its
                                            // target and local copy, and is added both to the
                                            // job-level result and to the target's own page list.
                                            VaultPage vaultPage = new VaultPage(plotFile, localPath, page);
                                            vaultPages.Add(vaultPage);
                                            plotFile.Pages.Add(vaultPage);

                                            vaultPage.Identifier = identifier;

                                            // set associated dwf page
                                            SetAssociatedDwfPage(ref fileToDwfPages, vaultPage, printJob.TemporaryDirectory, iMultiSiteSyncProvider);
                                        }
                                    }
                                }
                            }

                            // update progress
                            detectPagesFilesNumber++;
                            // Example: after 2 of 5 targets the percentage is 40; targets whose
                            // saved pages were reused still count.
                            percentage = (detectPagesFilesNumber) * 100 / numFiles;
                            progressBarTitleText = string.Format(Resources.ProgressBarTitleWithFileName, percentage, detectPagesFilesNumber, numFiles);
                            progressReporter.ReportProgress(percentage, progressBarTitleText, progressBarLabel1Text, progressBarLabel2Text, string.Empty);
                        }
                    }
                }

                // update progress
                progressBarLabel1Text = Resources.ProgressBarLabel1ForDetectSheetsComplete;
                progressReporter.ReportProgress(100, progressBarTitleText, progressBarLabel1Text, string.Empty, string.Empty);
            }

            return true;
        }

        private static void SetAssociatedDwfPage(ref Dictionary<long, List<VaultPage>> fileToDwfPages, VaultPage page, string tempDir, IMultiSiteSyncProvider iMultiSiteSyncProvider)
        {
            // Does nothing for a null cache or page, so the page keeps whatever association it
            // already had.
            if (fileToDwfPages == null || page == null)
            {
                return;
            }

            // A page that already comes from a visualization file (by extension) is its own DWF
            // page, and no lookup is needed.
            if (Utilities.CheckForVisualizationFileExtension(page.PlotFile.FileVersion.Name))
            {
                // vis file associate with itself
                page.AssociatedDwfPage = page;
                return;
            }

            // Cleared first, so a page with no matching DWF sheet ends up with no association
            // rather than a stale one.
            page.AssociatedDwfPage = null;

            // If the cache already has DWF pages for this design version, only they are searched,
            // and the DWF is not fetched again even when no sheet matches.
            if (fileToDwfPages.ContainsKey(page.FileVersionId))
            {
                // look for dwf of the same dwg
                foreach (VaultPage dwfPage in fileToDwfPages[page.FileVersionId])
                {
                    // The first DWF sheet whose name ends with the page's sheet name wins; for
                    // example, "Layout1" matches "Drawing-Layout1". A page with no sheet name
                    // takes the first DWF page.
                    if (StringUtils.IsNullOrEmpty(page.Sheet) || dwfPage.Sheet.EndsWith(page.Sheet) == true)
                    {
                        dwfPage.SetPageSetup(page.Setup);
                        page.AssociatedDwfPage = dwfPage;
                        return;
                    }
                }
            }
            else if (Utilities.CheckForVisualizationFileExtension(page.PlotFile.FileVersion.Name) == false)
            {
                // if not print from a dwf sheet, then find the dwf or dwfx
                FileVersion associatedDWFFileVersion = RequestWrapper.GetAssociatedDWFFileVersionRequestWrapper(page.FileVersion);

                // if we find the dwf contains the sheets, then we need to try to find the corresponding dwf
                if (associatedDWFFileVersion != null)
                {
                    // The DWF is placed under the design version's folder, not its own, so it sits
                    // next to the design file's other downloads.
                    string localPath = GetLocalPath(page.FileVersion.VersionId.ToString(), associatedDWFFileVersion, tempDir);
                    if (File.Exists(localPath) == false)
                    {
                        // A failed DWF download leaves the page without an association and adds
                        // nothing to the cache.
                        if (RequestWrapper.DownloadFileVersionRequestWrapper(associatedDWFFileVersion, localPath, iMultiSiteSyncProvider) == false)
                        {
                            return;
                        }
                    }

                    // Records whether the DWF is current for the design version; each DWF page
                    // carries this flag.
                    bool upToDate = FileVersionUtil.CheckVisualizationUpToDate(page.PlotFile.FileVersion, associatedDWFFileVersion);

                    FileInfo fileInfo = new FileInfo(localPath);

                    // The handler is chosen from the local DWF path, only reads the sheet list,
                    // and is disposed once the pages are cached.
                    IPrintHandler dwfPrintHandler = BatchPlotApp.Instance.PrintHandlerManager.CreateInstance(localPath);
                    List<Page> dwfPages = dwfPrintHandler.Pages(fileInfo);

                    if (dwfPages != null && dwfPages.Count > 0)
                    {
                        List<VaultPage> vaultPages = null;
                        foreach (Page associatedPage in dwfPages)
                        {
                            // Each DWF sheet gets its own PlotFile and PlotSource built from the
                            // DWF version; they are not added to the job's sources.
                            VaultPage vaultPage = new VaultPage(new PlotFile(associatedDWFFileVersion, new List<FileVersion>(), new PlotSource(associatedDWFFileVersion as IPlotable)), localPath, associatedPage);
                            vaultPage.UpToDate = upToDate;

                            // DWF pages are stored under the design page's version id, which is
                            // what the cached branch above looks up.
                            if (!fileToDwfPages.ContainsKey(page.FileVersionId))
                            {
                                vaultPages = new List<VaultPage>();
                                vaultPages.Add(vaultPage);

                                fileToDwfPages[page.FileVersionId] = vaultPages;
                            }
                            else
                            {
                                vaultPages = fileToDwfPages[page.FileVersionId];
                                vaultPages.Add(vaultPage);
                            }
                        }

                        // The call repeats now that the cache holds this design version, so it
                        // goes straight to sheet matching. It is reached only when at least one
                        // DWF page was added, which stops any further recursion.
                        SetAssociatedDwfPage(ref fileToDwfPages, page, tempDir, iMultiSiteSyncProvider);
                    }

                    // If the DWF had no sheets, nothing is cached, so the next page of the same
                    // design file fetches and reads it again.
                    UIUtil.DisposePrinterHandler(dwfPrintHandler);
                }
            }
        }

        // Get the local file path for the given file model
        private static string GetLocalPath(string root, FileVersion fv, string tempDir)
        {
            // Returns an empty string when no Vault path rooted at "$" can be found for the file.
            string localPath = string.Empty;
            string virtualPath = string.Empty;
            GetLocalAndVirtualPaths(root, fv, tempDir, out localPath, out virtualPath);

            return localPath;
        }

        // Get the local file path for the given file model
        private static void GetLocalAndVirtualPaths(string root, FileVersion fv, string tempDir, out string localPath, out string virtualPath, Dictionary<FileVersion, string> cache = null)
        {
            // Both outputs start empty, so a null file version yields two empty strings.
            localPath = string.Empty;
            virtualPath = string.Empty;

            // Valid FileVersion?
            if (fv != null)
            {
                // Get current folder path, without filename
                if (!(cache != null && cache.TryGetValue(fv, out virtualPath)))
                {
                    // Without a cached folder, the first parent folder of the file is used.
                    virtualPath = fv.File.ParentFolders[0].FullName;
                }

                // No virtual path associations, device or cache, get it via request
                if (!virtualPath.StartsWith("$"))
                {
                    // When the folder path is not rooted at "$", the child path associations for
                    // this one file are requested, and the entry for the same file id supplies the
                    // virtual path.
                    List<List<FileVersion.Path>> paths = DocServices.Instance.GetPathAssociations(
                        ConnectionManager.Instance.Connection, new[] { fv }, FileVersion.DependencyRelationEnum.Children, false, false, Connectivity.Services.Document.File.Attributes.None, false);
                    if (paths != null && paths[0] != null)
                    {
                        foreach (FileVersion.Path path in paths[0])
                        {
                            if (path.FileVersion.Id == fv.Id)
                            {
                                virtualPath = path.VirtualPath;
                                break;
                            }
                        }
                    }
                }

                // Append virtual path (FVF Parent Path), parent folder path and current versioned filename to build the local path list
                string localParentFolder = Path.Combine(tempDir, root);

                // Example: tempDir "C:\Temp\Job", root "123", folder "$/Designs/A", file "a.dwg"
                // give virtual path "$/Designs/A/a.dwg" and local path
                // "C:\Temp\Job\123\Designs\A\a.dwg". A path not rooted at "$" leaves localPath
                // empty.
                if (virtualPath != null && virtualPath.StartsWith("$"))
                {
                    virtualPath += Path.AltDirectorySeparatorChar + fv.Name;
                    // Dropping the leading "$" leaves a path that starts with a separator, which
                    // is why plain concatenation is used here instead of Path.Combine.
                    localPath = localParentFolder + virtualPath.Substring(1);
                    localPath = localPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                }

            }
        }

        // No target or no sheets case will be treated as invalid plot sources 
        private static List<PlotSource> CleanNullTargetAndSource(List<PlotSource> plotSources)
        {
            // Changes the given list and the sources inside it, and returns the same list
            // instance. Targets with no pages are removed, and then sources left with no targets.
            List<PlotSource> invalidSourceList = new List<PlotSource>();
            foreach (PlotSource plotSource in plotSources)
            {
                List<PlotFile> invalidTargets = new List<PlotFile>();
                foreach (PlotFile plotFile in plotSource.Targets)
                {
                    if (plotFile.Pages.Count == 0)
                    {
                        invalidTargets.Add(plotFile);
                    }
                }

                // Removal happens after the enumeration, because changing a list during foreach
                // throws InvalidOperationException.
                foreach (PlotFile invalidTarget in invalidTargets)
                {
                    plotSource.Targets.Remove(invalidTarget);
                }

                if (plotSource.Targets.Count == 0)
                {
                    invalidSourceList.Add(plotSource);
                }
            }

            // Sources are removed only after the scan, for the same reason; a source whose targets
            // all had zero pages disappears from the returned list.
            foreach (PlotSource invalidSource in invalidSourceList)
            {
                plotSources.Remove(invalidSource);
            }

            return plotSources;
        }

        /// <summary>
        /// A reference type, so the counters it holds are shared between DownloadFile calls and the
        /// PreFileAcquire closure rather than copied.
        /// </summary>
        private class ProcessProgress
        {
            /// <summary>
            /// TotalFileCount is set once per Download call and must not be zero when a percentage
            /// is computed; CurrentFileCount grows with every file started.
            /// </summary>
            public int TotalFileCount;
            public int CurrentFileCount;
        }
    }
}
