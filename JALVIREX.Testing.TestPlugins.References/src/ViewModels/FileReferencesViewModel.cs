/*
 * Holds the references of one file for display and editing, loading them through the file
 * reference API and saving edits back. SetFileAsync clears the view, fetches references on a
 * worker task, adds each provider's references to FileReferences, and returns status, errors and
 * timings to its caller. The three save overrides pick all, modified or selected references and
 * pass them to DoSaveFileReferences, which applies the returned updates in place and reports
 * timings to the host. The edit dialog replaces a changed reference with a Modified copy at the
 * same position, which is what the save-edited path looks for. A flag set by the Begin/End update
 * pair controls when collection changes refresh the item count.
 */
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.Testing.TestPlugins.Core.ViewModels;
using JALVIREX.Testing.TestPlugins.References.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace JALVIREX.Testing.TestPlugins.References.ViewModels
{
     /// <summary>
     /// The four commands act on the single selected reference, and each is enabled only while
     /// IsSingleItemSelected holds.
     /// </summary>
     public class FileReferencesViewModel : FileServicesViewModelBase
    {
        #region Member Variables

        /// <summary>
        /// Gates FileReferences_CollectionChanged. It starts false, so collection changes made
        /// before the first EndFileReferenceUpdate do not refresh the item count.
        /// BeginFileReferenceUpdate clears it, and EndFileReferenceUpdate sets it again after one
        /// explicit count refresh.
        /// </summary>
        private bool m_CanFireFileReferencePropertyChanged;
        /// <summary>
        /// Backing field for ReferenceWithPropsExists; UpdateView recomputes it and ClearView
        /// resets it.
        /// </summary>
        private bool m_ReferenceWithPropsExists;

        #endregion Member Variables

        #region Properties
        /// <summary>
        /// Reference list shown by the view and read by GetDataSource, the save paths and the
        /// command handlers. The instance created in the constructor is the one whose
        /// CollectionChanged handler is wired, and later code clears and refills it rather than
        /// replacing it.
        /// </summary>
        public ObservableCollection<FileReference> FileReferences
        {
            get { return m_FileReferences; }
            private set
            {
                m_FileReferences = value;
                ChangeProperty("FileReferences", ref m_FileReferences, ref value);
            }
        }

        private ObservableCollection<FileReference> m_FileReferences;

        /// <summary>
        /// Property list of the selected reference, set by SelectedFileReferencesChanged; it is
        /// null when nothing is selected.
        /// </summary>
        public IEnumerable<FileReferenceProperty> SelectedFileReferenceProperties { get; private set; }

        /// <summary>
        /// True when at least one reference in FileReferences has a non-empty Properties
        /// collection; setting it goes through ChangeProperty so bindings are notified.
        /// </summary>
        public bool ReferenceWithPropsExists
        {
            get { return m_ReferenceWithPropsExists; }
            internal set
            {
                ChangeProperty("ReferenceWithPropsExists", ref m_ReferenceWithPropsExists, ref value);
            }
        }

        /// <summary>
        /// Commands bound by the view, created in the constructor as RelayCommands that pair a
        /// handler with a predicate checking for a single selection.
        /// </summary>
        public ICommand EditFileReference { get; set; }

        public ICommand GetFileProperties { get; set; }

        public ICommand ViewFirstLevel { get; set; }

        public ICommand ViewAllLevels { get; set; }

        #endregion Properties

        #region Constructor Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        ///
        /// <param name="host">IPluginHost object</param>
        /// <param name="jalvirexApi">JalvirexApi object</param>
        public FileReferencesViewModel(IPluginHost host, IJalvirexApi jalvirexApi) : base(host, jalvirexApi)
        {
            // Initialze ICommand objects to handle CanExecute/Execute operations
            FileReferences = new ObservableCollection<FileReference>();
            // Hooked before any references are added so that later adds and clears can refresh the
            // item count; m_CanFireFileReferencePropertyChanged decides whether the handler acts.
            FileReferences.CollectionChanged += FileReferences_CollectionChanged;
            this.EditFileReference = new RelayCommand(OnEditFileReference, CanEditFileReference);
            this.GetFileProperties = new RelayCommand(OnGetFileProperties, CanGetFileProperties);
            this.ViewFirstLevel = new RelayCommand(OnViewFirstLevel, CanViewFirstLevel);
            this.ViewAllLevels = new RelayCommand(OnViewAllLevels, CanViewAllLevels);
            // Runs once on the empty list, which leaves ReferenceWithPropsExists false before
            // handing over to the base UpdateView.
            this.UpdateView();
        }

        #endregion Constructor Destructor

        #region Commands

        /// <summary>
        /// Command handler to determine if the EditFileReferenceCommand can be executed or not
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        ///
        /// <returns>True if the command can be execued false otherwise</returns>
        private bool CanEditFileReference(object param)
        {
            // An exception from the selection check goes to HandleException and the command
            // reports itself disabled; the other Can handlers below follow the same pattern.
            try
            {
                return this.IsSingleItemSelected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Command handler to edit file references
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        private void OnEditFileReference(object param)
        {
            try
            {
                // Edits the first selected reference, which is the only one while
                // CanEditFileReference holds; ShowEditFileReferenceDialog does nothing when it
                // receives null.
                this.ShowEditFileReferenceDialog(this.FileReferences.FirstOrDefault(x => x.IsSelected));
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Command handler to determine if the command can be executed or not
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        ///
        /// <returns>True if the command can be execued false otherwise</returns>
        private bool CanGetFileProperties(object param)
        {
            try
            {
                return this.IsSingleItemSelected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Command handler to get file properties
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        private void OnGetFileProperties(object param)
        {
            try
            {
                // Passes an operation label and the selected reference's path to the host. With no
                // selection, reading Path throws and the catch hands the exception to
                // HandleException.
                this.PluginHost.NotifyOperationChanged("File Properties", (FileReferences.FirstOrDefault(x => x.IsSelected)).Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Command handler to determine if the command can be executed or not
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        ///
        /// <returns>True if the command can be execued false otherwise</returns>
        private bool CanViewFirstLevel(object param)
        {
            try
            {
                return this.IsSingleItemSelected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Command handler to view first level references
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        private void OnViewFirstLevel(object param)
        {
            try
            {
                // Same pattern as OnGetFileProperties, sending the "First Level" label with the
                // selected path.
                this.PluginHost.NotifyOperationChanged("First Level", (FileReferences.FirstOrDefault(x => x.IsSelected)).Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Command handler to determine if the command can be executed or not
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        ///
        /// <returns>True if the command can be execued false otherwise</returns>
        private bool CanViewAllLevels(object param)
        {
            try
            {
                return this.IsSingleItemSelected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Command handler to view all levels
        /// </summary>
        ///
        /// <param name="param">Command CommandParameter, if any</param>
        private void OnViewAllLevels(object param)
        {
            try
            {
                // Sends the "All Levels" label with the selected path; the three host-notifying
                // handlers differ only in this label.
                this.PluginHost.NotifyOperationChanged("All Levels", (FileReferences.FirstOrDefault(x => x.IsSelected)).Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        #endregion Commands

        #region Public Methods

        /// <summary>
        /// Method to process file change
        /// </summary>
        ///
        /// <param name="fileName">File name</param>
        public async Task<SetFileResult> SetFileAsync(string fileName)
        {
            // Empties the list and calls the base ClearView before loading, so references from a
            // previous file never mix with the new ones.
            this.ClearView();

            this.FileName = fileName;
            ResultStatus status = ResultStatus.Unknown;
            string errStr = string.Empty;

            // Provider time starts at zero while manager time stays null. Manager time is set only
            // on a successful response, so a failed call reports zero provider time and no manager
            // time.
            TimeSpan? totalProviderTS = new TimeSpan();
            TimeSpan? totalManagerTS = null;

            // Defaults to NoCache and becomes CacheHit only when this file's result reports that
            // it was cached.
            this.ResultsCacheStatus = ResultsCacheDependency.NoCache;

            Stopwatch sw = new Stopwatch();
            GetReferencesResults getReferencesResults = null;
            IDictionary<string, ProviderPropertyResult> resultProperties = null;

            // Call Get References API.
            JalvirexRollingLog.Instance.LogInformation("Calling " + this.JalvirexApi + " GetReferences method ...");
            try
            {
		// Runs the blocking GetReferences call on a worker task, and the stopwatch measures only
		// that call. An exception thrown there surfaces at this await and its message becomes
		// errStr, leaving getReferencesResults null.
		await Task.Factory.StartNew(() =>
		 {
		    using (new StopwatchStartAndStop(sw))
		    {
		        getReferencesResults = JalvirexApi.FileReferenceApi.GetReferences(fileName, this.PluginHost.GetProviderProperties(), null, false);
		    }
		});
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
            }
            JalvirexRollingLog.Instance.LogInformation("Received response from " + this.JalvirexApi + " GetReferences method ...");

            if (getReferencesResults != null)
            {
                if (getReferencesResults.Status.Code == StatusCode.Success)
                {
                    // ElapsedExecutionTime is read as a tick count; for example, 15,000,000 ticks
                    // becomes a 1.5 second TimeSpan.
                    totalManagerTS = new TimeSpan(getReferencesResults.ElapsedExecutionTime);

                    GetReferencesResult GetReferencesResult;

                    // Finds this file's entry in the returned map by exact file name. ToDictionary
                    // requires every FileName in the map to be distinct.
                    if (getReferencesResults.GetFileReferencesMap.ToDictionary(x => x.FileName, x => x.ReferenceResult).TryGetValue(fileName, out GetReferencesResult))
                    {
                        totalProviderTS = new TimeSpan(GetReferencesResult.ElapsedProviderServiceExecutionTime);
                        this.ResultsCacheStatus = GetReferencesResult.IsCached ? ResultsCacheDependency.CacheHit : ResultsCacheDependency.NoCache;

                        if (GetReferencesResult.Success == false)
                        {
                            status = ResultStatus.Fail;
                            // A per-file failure sets Fail and replaces errStr with the exception
                            // text.
                            errStr = GetReferencesResult.Exception.ToString();
                        }
                        else
                        {
                            status = ResultStatus.Success;
                            // Each provider contributes its own references. A provider exception
                            // is appended to errStr without stopping the loop, so the other
                            // providers' references are still added.
                            foreach (GetReferencesServiceResult getRefSrvRes in GetReferencesResult.FileReferenceProviderResults)
                            {
                                if (string.IsNullOrWhiteSpace(getRefSrvRes.Exception) == false)
                                {
                                    // Entries are separated by a blank line. With failing
                                    // providers A and B, errStr reads "Provider = A", A's
                                    // exception, a blank line, then "Provider = B" and B's
                                    // exception.
                                    if (errStr.Length > 0)
                                    {
                                        errStr += Environment.NewLine + Environment.NewLine;
                                    }
                                    errStr += "Provider = " + getRefSrvRes.Name + Environment.NewLine + getRefSrvRes.Exception;
                                }

                                // Suspends per-item count refreshes while this provider's
                                // references are added; EndFileReferenceUpdate then refreshes the
                                // count once.
                                this.BeginFileReferenceUpdate();
                                foreach (FileReference fileRef in getRefSrvRes.FileReferences)
                                {
                                    // Copies each returned reference together with the name of the
                                    // provider that supplied it.
                                    FileReference fileReference = new FileReference(fileRef, getRefSrvRes.Name);
                                    this.FileReferences.Add(fileReference);
                                }
                                this.EndFileReferenceUpdate();
                            }

                            // if not set earlier, set it now
                            if (resultProperties == null)
                            {
                                // Converts the result's property array into the dictionary that is
                                // returned to the caller in SetFileResult.
                                resultProperties = Utils.GetResultPropertiesDictionary(GetReferencesResult.ResultPropertiesArray);
                            }

                            // When there are zero provider results, the base flag marks the file
                            // operation provider as unavailable.
                            this.IsFileOperationProviderNotAvailable = !GetReferencesResult.FileReferenceProviderResults.Any();
                        }
                    }
                    else
                    {
                        // A successful call with no entry for this file is treated as an error;
                        // status stays Unknown until the error check below turns it into Fail.
                        errStr = "Cannot find reference information for file name in the return result set.";
                    }
                }
                else
                {
                    // On overall failure, the call's own exception text, or a default message, is
                    // placed before any earlier error text with a blank line between them.
                    string fileErrStr = "Get References Failed";
                    if (getReferencesResults.Exception != null)
                    {
                        fileErrStr = getReferencesResults.Exception.ToString();
                    }

                    if (errStr.Length > 0)
                    {
                        errStr = fileErrStr + Environment.NewLine + Environment.NewLine + errStr;
                    }
                    else
                    {
                        errStr = fileErrStr;
                    }
                }
            }

            // Recomputes ReferenceWithPropsExists from the refilled list before any errors are
            // shown.
            this.UpdateView();

            // Any collected text, including provider exceptions after an otherwise successful
            // load, turns the status into Fail, is logged, and is shown in a message box.
            if (string.IsNullOrWhiteSpace(errStr) == false)
            {
                status = ResultStatus.Fail;
                JalvirexRollingLog.Instance.LogError(errStr);
                MessageBoxService.ShowError(errStr);
            }

            TimeSpan? totalServiceTS = null;

            // Service time is the stopwatch reading and is reported only for the WCF service API;
            // for any other API it stays null.
            if (JalvirexApi is JalvirexWcfServiceApi)
            {
                totalServiceTS = sw.Elapsed;
            }

            OperTimingInfo opTimeInfo = new OperTimingInfo()
            {
                TotalMgrExecutionTime = totalManagerTS,
                TotalProviderExecutionTime = totalProviderTS,
                TotalServiceExecutionTime = totalServiceTS
            };

            // Returns status, timings, the combined error text and the result properties; the
            // properties are null unless a successful per-file result was found.
            return new SetFileResult(status, opTimeInfo, errStr, resultProperties);
        }

        /// <summary>
        /// Performs File Results changed actions
        /// </summary>
        public void SelectedFileReferencesChanged()
        {
            // Cleared first so that a missing selection leaves null; otherwise the first selected
            // reference's Properties are taken. The change is then announced and the view
            // refreshed.
            this.SelectedFileReferenceProperties = null;

            FileReference selectedRef = this.FileReferences.FirstOrDefault(x => x.IsSelected);
            if (selectedRef != null)
            {
                this.SelectedFileReferenceProperties = selectedRef.Properties;
            }

            FirePropertyChanged("SelectedFileReferenceProperties");

            this.UpdateView();
        }

        /// <summary>
        /// Show file Reference Editing Dialog
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ShowEditFileReferenceDialog(FileReference fileReference)
        {
            // With no reference to edit, no dialog is shown.
            if (fileReference == null)
            {
                return;
            }

            // The dialog edits a separate object holding only RefId and Path, so the listed
            // reference changes only through the replacement below.
            FileReference outReference = new FileReference
            {
                RefId = fileReference.RefId,
                Path = fileReference.Path
            };

            EditFileReferenceViewModel viewModel = new EditFileReferenceViewModel(outReference);


            // Resolves the view by its type name and binds it to the dialog view model.
            IView view = ViewFactory.GetView("JALVIREX.Testing.TestPlugins.References.Views.EditFileReferenceView");
            view.SetDataContext(viewModel);

            // Modal settings: a fixed 750 width with height sized to content, centred on screen,
            // minimize-only resizing and no taskbar entry.
            DialogSettings dSettings = DialogSettings.DefaultModal;
            dSettings.Width = 750;
            dSettings.ShowInTaskbar = false;
            dSettings.Title = "Edit File Reference";
            dSettings.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/JALVIREX.Testing.TestHarness;component/Images/ToolsSmall.png", UriKind.RelativeOrAbsolute));
            dSettings.ResizeMode = System.Windows.ResizeMode.CanMinimize;
            dSettings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            dSettings.SizeToContent = System.Windows.SizeToContent.Height;

            bool isChanged = false;
            // isChanged becomes true when the view model raises ViewClose, and the flag is checked
            // once ShowDialog returns.
            viewModel.ViewClose += ((s, e) =>
                {
                    isChanged = true;
                });

            DialogService.ShowDialog(view, viewModel, dSettings);

            if (isChanged)
            {
                // Only a changed RefId or Path leads to replacement. For example, editing Path
                // from a to b produces a copy with Status Modified, which OnSaveAllEditedItems
                // then picks up.
                if ((fileReference.RefId != outReference.RefId) ||
                     (fileReference.Path != outReference.Path))
                {
                    // The index is taken before removal and the copy is inserted there, so the
                    // list keeps its order.
                    int refIndexFound = FileReferences.IndexOf(fileReference);
                    FileReference newRef = new FileReference(fileReference)
                    {
                        Status = StatusEnum.Modified,
                        RefId = outReference.RefId,
                        Path = outReference.Path
                    };

                    FileReferences.Remove(fileReference);
                    FileReferences.Insert(refIndexFound, newRef);
                }

                // The view is refreshed whenever ViewClose fired, even when neither RefId nor Path
                // differed.
                UpdateView();
            }
        }

        #endregion Public Methods

        #region Protected functions

        /// <summary>
        /// Gets the Reference items as view data
        /// </summary>
        ///
        /// <returns>reference items</returns>
        protected override ICollection<IPluginViewData> GetDataSource()
        {
            // Exposes each reference through IPluginViewData in a new list, so the base class
            // works on a snapshot of the collection.
            return FileReferences.Select(x => x as IPluginViewData).ToList();
        }

        /// <summary>
        /// Event handler for SaveAll command
        /// </summary>
        protected async override Task OnSaveAllItems()
        {
            // Saves every listed reference regardless of status.
            await DoSaveFileReferences(this.FileReferences);
        }

        /// <summary>
        /// Event handler for SaveAllEdited command
        /// </summary>
        protected async override Task OnSaveAllEditedItems()
        {
            // Saves only references marked Modified, such as those replaced by the edit dialog.
            await DoSaveFileReferences(this.FileReferences.Where(x => x.Status == StatusEnum.Modified));
        }

        /// <summary>
        /// Event handler for SaveAllSelected command
        /// </summary>
        protected async override Task OnSaveAllSelectedItems()
        {
            // Saves only references whose IsSelected flag is set.
            await DoSaveFileReferences(this.FileReferences.Where(x => x.IsSelected));
        }

        /// <summary>
        /// Update view commands and status
        /// </summary>
        protected override void UpdateView()
        {
            // Stops at the first reference that has any properties; an empty list leaves the flag
            // false.
            bool refWithPropsExists = false;

            foreach (FileReference fileRef in this.FileReferences)
            {
                if (fileRef.Properties.Count > 0)
                {
                    refWithPropsExists = true;
                    break;
                }
            }

            this.ReferenceWithPropsExists = refWithPropsExists;

            base.UpdateView();
        }

        #endregion Protected functions

        #region Private helper functions

        /// <summary>
        /// This method should be called before beginning any operation that could fire a FileReferences CollectionChanged
        /// event.  This will allow us to batch up the events in a single change.
        /// </summary>
        private void BeginFileReferenceUpdate()
        {
            m_CanFireFileReferencePropertyChanged = false;
        }

        /// <summary>
        /// This method should be called after ending any operation that could fire a  FileReferences CollectionChanged events.  This will
        /// allow us to fire a single change event for the batched up changes
        /// </summary>
        private void EndFileReferenceUpdate()
        {
            // Refreshes the count once for the whole batch before per-change refreshes are
            // re-enabled.
            UpdateViewItemsCount();

            m_CanFireFileReferencePropertyChanged = true;
        }

        /// <summary>
        /// Handles the FileReferences CollectionChanged event
        /// </summary>
        ///
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">NotifyCollectionChangedEventArgs</param>
        private void FileReferences_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Does nothing while a batch is open or before the first batch has ended.
            if (!m_CanFireFileReferencePropertyChanged)
            {
                return;
            }

            UpdateViewItemsCount();
        }

        /// <summary>
        /// Sends the given references to UpdateReferences and folds each provider's results back
        /// into FileReferences. It then refreshes the view, shows any errors, and hands the timings
        /// to the host instead of returning them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private async Task DoSaveFileReferences(IEnumerable<FileReference> inputUpdateRefs)
        {
            // Only Path and RefId are sent for each reference.
            List<FileReferenceIn> updateRefs = new List<FileReferenceIn>();

            foreach (FileReference fileRef in inputUpdateRefs)
            {
                FileReferenceIn updateRef = new FileReferenceIn();
                updateRef.Path = fileRef.Path;
                updateRef.RefId = fileRef.RefId;
                updateRefs.Add(updateRef);
            }

            string errStr = string.Empty;

            TimeSpan? totalProviderTS = new TimeSpan();
            TimeSpan? totalManagerTS = null;

            Stopwatch sw = new Stopwatch();
            UpdateReferencesResult updReferencesResult = null;

            // Clears the host's result properties before saving; new ones are set only if a result
            // comes back.
            this.PluginHost.UpdateProviderResultProperties(null);

            // The stopwatch covers the start notice, the worker-task call and the completion
            // notice. Completed is sent in finally whether or not the call threw.
            using (StopwatchStartAndStop stopWatch = new StopwatchStartAndStop(sw))
            {
                PluginHost.NotifyOperationStatus(OperationStatus.Started, "Saving ...");
                try
                {
                    await Task.Factory.StartNew(() =>
                                                {
                                                    updReferencesResult = JalvirexApi.FileReferenceApi.UpdateReferences(this.FileName, updateRefs, this.PluginHost.GetProviderProperties());
                                                });
                }
                catch (Exception ex)
                {
                    errStr = ex.Message;
                }
                finally
                {
                    this.PluginHost.NotifyOperationStatus(OperationStatus.Completed);
                }
            }

            if (updReferencesResult != null)
            {
                if (updReferencesResult.Success)
                {
                    // inputUpdateRefs may be a deferred query; it is read again here, before
                    // anything below changes a status. References that no provider returns are
                    // left in this list.
                    List<FileReference> SavedRefs = FileReference.CloneList(inputUpdateRefs);

                    totalProviderTS = new TimeSpan(updReferencesResult.ElapsedProviderServiceExecutionTime);
                    totalManagerTS = new TimeSpan(updReferencesResult.ElapsedExecutionTime);

                    foreach (UpdateReferencesServiceResult updServiceResult in updReferencesResult.UpdateReferenceProvidersResults)
                    {
                        //append exception string
                        if (string.IsNullOrEmpty(updServiceResult.Exception) == false)
                        {
                            if (errStr.Length > 0)
                            {
                                errStr += Environment.NewLine + Environment.NewLine;
                            }
                            errStr += "Provider = " + updServiceResult.Name + Environment.NewLine + updServiceResult.Exception;
                        }

                        // Each returned reference is removed from SavedRefs and located in
                        // FileReferences by IndexOf, both relying on FileReference equality. A
                        // match is updated in place through Replace; a miss adds an error naming
                        // its RefId and provider.
                        foreach (UpdatedFileReference updateRef in updServiceResult.UpdatedReferences)
                        {
                            FileReference inRef = new FileReference(updateRef.Reference, updServiceResult.Name);
                            SavedRefs.Remove(inRef);

                            //Get list level ref
                            int indxLevelFileRef = FileReferences.IndexOf(inRef);
                            if (indxLevelFileRef < 0)
                            {
                                if (errStr.Length > 0)
                                {
                                    errStr += Environment.NewLine + Environment.NewLine;
                                }
                                errStr += "Updated reference returned does not exist in passed in update list: " +
                                            "RefId=" + inRef.RefId + ", Provider=" + inRef.OperationProviderName;
                                continue;
                            }

                            FileReferences[indxLevelFileRef].Replace(updateRef, updServiceResult.Name);
                        }
                    }


                    //iterate through remaining file dependecies and clear dirty bit
                    foreach (FileReference saveRef in SavedRefs)
                    {
                        // References that were sent but not returned are located through a fresh
                        // copy and have Status reset to None. For example, saving A, B and C when
                        // a provider returns only B updates B through Replace and sets A and C to
                        // None.
                        int indxFileRef = FileReferences.IndexOf(new FileReference(saveRef));
                        if (indxFileRef >= 0)
                        {
                            FileReferences[indxFileRef].Status = StatusEnum.None;
                        }
                    }
                }
                else
                {
                    // On a failed update, the result's exception text, or a default message, goes
                    // before any earlier error text.
                    string updReferenceErrStr = "Update References Failed";
                    if (string.IsNullOrEmpty(updReferencesResult.Exception) == false)
                    {
                        updReferenceErrStr = updReferencesResult.Exception;
                    }

                    if (errStr.Length > 0)
                    {
                        errStr = updReferenceErrStr + Environment.NewLine + Environment.NewLine + errStr;
                    }
                    else
                    {
                        errStr = updReferenceErrStr;
                    }
                }

                // Result properties reach the host for both success and failure results, but not
                // when the call threw and no result exists.
                this.PluginHost.UpdateProviderResultProperties(Utils.GetResultPropertiesDictionary(updReferencesResult.ResultPropertiesArray));
            }

            // Refreshes derived view state after the in-place updates; errors are then logged and
            // shown in the same way as in SetFileAsync.
            UpdateView();

            if (string.IsNullOrWhiteSpace(errStr) == false)
            {
                JalvirexRollingLog.Instance.LogError(errStr);
                MessageBoxService.ShowError(errStr);
            }

            TimeSpan? totalServiceTS = null;

            if (JalvirexApi is JalvirexWcfServiceApi)
            {
                totalServiceTS = sw.Elapsed;
            }

            OperTimingInfo opTimeInfo = new OperTimingInfo()
            {
                TotalMgrExecutionTime = totalManagerTS,
                TotalProviderExecutionTime = totalProviderTS,
                TotalServiceExecutionTime = totalServiceTS
            };

            // Unlike SetFileAsync, which returns its timings, the save reports them directly to
            // the host.
            this.PluginHost.UpdateElapsedTime(opTimeInfo);
        }

        /// <summary>
        /// Clear the view
        /// </summary>
        public override void ClearView()
        {
            // Clearing raises CollectionChanged, which refreshes the item count only when no batch
            // is open. The flag is reset directly because UpdateView is not called here.
            this.FileReferences.Clear();
            this.ReferenceWithPropsExists = false;
            base.ClearView();
        }

        #endregion Private helper functions
    }
}
