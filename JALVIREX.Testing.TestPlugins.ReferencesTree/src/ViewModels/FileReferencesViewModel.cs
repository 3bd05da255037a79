/*
 * Drives a WPF reference-tree dialog. SetFileAsync fetches the deep reference results for one file
 * from the API on a background task. PrepareResult and MapChildren then flatten those results into
 * a depth-first list of FileReferenceExt nodes with parent links, counts and link, circular or
 * cache status, published as FileReferences. m_FileReferencesKeep holds the full list, so the
 * upline and downline commands can replace FileReferences with a subset and the remove-filter
 * command can restore it. Setting SelectedReference rebuilds the SiteMap breadcrumb, and choosing
 * a breadcrumb entry sets SelectedReference again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.PresentationFramework.Utils;
using JALVIREX.Service.Contracts;

using JALVIREX.Logger;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.Testing.TestPlugins.Core.ViewModels;
using Utils = JALVIREX.Testing.TestPlugins.Core.Utils;

using JALVIREX.Testing.TestPlugins.ReferencesTree.Models;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.ViewModels
{
    /// <summary>
    /// Represents the data source and behavior of the Test Plugin Dialog presented to the user.
    /// </summary>
    internal class FileReferencesViewModel : FileServicesViewModelBase
    {
        /// <summary>
        /// Source of InternalId values for list entries. PrepareResult resets it to 0 and
        /// MapChildren pre-increments it, so the first reference gets 1. Id 0 is left for the
        /// loaded file itself.
        /// </summary>
        private int m_RefIdCounter;
        /// <summary>
        /// Full flattened result of the last successful load. FileReferences may be swapped for a
        /// filtered subset, and OnRemoveFilterCommand rebuilds the visible collection from this
        /// list.
        /// </summary>
        private IList<FileReferenceExt> m_FileReferencesKeep;
        /// <summary>
        /// True while FileReferences holds an upline or downline subset rather than the full list.
        /// This value alone decides whether RemoveFilterCommand can run.
        /// </summary>
        private bool m_IsFilterAppliedOnResult;

        #region Bound Properties
                
        private ObservableCollection<FileReferenceExt> m_FileReferences;

        /// <summary>
        /// The list the view binds to. Replacing it does not raise TotalReferencesCount, so callers
        /// fire that through AfterUpdate or AfterSuccessfullLoad.
        /// </summary>
        public ObservableCollection<FileReferenceExt> FileReferences
        {
            get { return m_FileReferences; }
            set { ChangeProperty(this.GetCallerName(), ref m_FileReferences, ref value); }
        }
                
        private FileReferenceExt m_SelectedReference;

        public FileReferenceExt SelectedReference
        {
            get { return m_SelectedReference; }
            // The order here matters: the field and its notification are updated before
            // OnSelectedReferenceChanged builds a new SiteMap from this value. Setting it from
            // OnSiteMapItemSelected therefore rebuilds the breadcrumb too.
            set
            {
                m_SelectedReference = value;
                this.FirePropertyChanged(this.GetCallerName());
                OnSelectedReferenceChanged();
            }
        }

        /// <summary>
        /// Computed from the current collection, so it counts only the filtered subset while a
        /// filter is applied, and 0 before any load.
        /// </summary>
        public int TotalReferencesCount
        {
            get
            {
                if (FileReferences != null)
                {
                    return FileReferences.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        private SiteMapStack m_SiteMap;

        public SiteMapStack SiteMap
        {
            get
            {
                return m_SiteMap;
            }
            set
            { 
                m_SiteMap = value;
                this.FirePropertyChanged(this.GetCallerName());
            }
        }

        private SiteMapItem m_SelectedSiteMapItem;

        public SiteMapItem SelectedSiteMapItem
        {
            get
            {
                return m_SelectedSiteMapItem;
            }
            // OnSiteMapItemSelected sets SelectedReference, whose setter builds a new SiteMap.
            // Choosing a breadcrumb entry therefore replaces the stack that held it.
            set
            { 
                m_SelectedSiteMapItem = value;
                this.FirePropertyChanged(this.GetCallerName());
                OnSiteMapItemSelected(null);
            }
        }

        private bool m_ShowProgressStatus;

        public bool ShowProgressStatus
        {
            get
            {
                return m_ShowProgressStatus;
            }
            set
            {
                ChangeProperty(this.GetCallerName(), ref m_ShowProgressStatus, ref value);
            }
        }

        /// <summary>
        /// Plain auto-properties raise no change notification of their own. BeforeLoad and the
        /// toggle command fire the dependent properties by hand.
        /// </summary>
        public bool ShowFileName { get; set; }
        public bool ShowRelationship { get; set; }

        /// <summary>
        /// Read-only properties derived from ShowFileName, refreshed only by explicit
        /// FirePropertyChanged calls after ShowFileName changes.
        /// </summary>
        public BitmapImage RefPathTextToggleButtonImage
        {
            get
            {
                if (!this.ShowFileName)
                {
                    return ImageManager.AMinus;
                }
                else
                {
                    return ImageManager.APlus;
                }
            }
        }
        
        public string RefPathTextToggleButtonTooltip
        {
            get
            {
                if (!this.ShowFileName)
                {
                    return "Show File Names Only";
                }
                else
                {
                    return "Show Full Reference Path";
                }
            }
        }

        private TreeViewState m_ViewState;
        public TreeViewState ViewState 
        { 
            get
            {
                return m_ViewState;
            }
            set
            {
                m_ViewState = value;
                this.FirePropertyChanged(this.GetCallerName());
            }
        }

        private bool m_IsFileOperationProviderNotAvailable;

        /// <summary>
        /// This state is decided once for a file
        /// </summary>
        public bool IsFileOperationProviderNotAvailable 
        { 
            get { return m_IsFileOperationProviderNotAvailable; } 
            internal set
            {
                ChangeProperty(this.GetCallerName(), ref m_IsFileOperationProviderNotAvailable, ref value);
            }
        }

        /// <summary>
        /// When this property changes, the results are stale and it should be in a cached state
        /// </summary>
        public bool ResultsCacheStatusVisibility
        {
            // True for both the All and Some states that SetFileAsync can set, and false after a
            // reset to NotCachedState.
            get
            {
                return (this.ResultsCacheStatus != ResultsCacheDependency.NotCachedState);
            }
        }
        private ResultsCacheDependency m_ResultsCacheStatus;
        /// <summary>
        /// When this property changes, the results are stale and it should be in a cached state
        /// </summary>
        public ResultsCacheDependency ResultsCacheStatus 
        { 
            get
            {
                return m_ResultsCacheStatus;
            }
            // Raises the computed visibility property as well, because it has no setter to notify
            // on its own.
            set
            {
                m_ResultsCacheStatus = value;
                this.FirePropertyChanged(this.GetCallerName());
                this.FirePropertyChanged("ResultsCacheStatusVisibility");
            }
        }

        public ICommand ToggleReferencePathTextCommand { get; set; }
        public ICommand ToggleTreeOutlineCommand { get; set; }
        public ICommand ShowRelationshipCommand { get; set; }
        public ICommand CopyRecordCommand { get; set; }
        public ICommand CopyAllRecordsCommand { get; set; }
        public ICommand CopyRecordExceptionCommand { get; set; }

        public ICommand ShowUplineCommand { get; set; }
        public ICommand ShowDownlineCommand { get; set; }
        public ICommand ShowFullTreeCommand { get; set; }
        public ICommand RemoveFilterCommand { get; set; }
        
        public ICommand GetFileProperties { get; set; }
        public ICommand ViewFirstLevel { get; set; }
        public ICommand ViewAllLevels { get; set; }
        #endregion Bound Properties

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="host">Pass Plugin's host, to initialize PluginHost property.</param>
        /// <param name="jalvirexApi">Pass JALVIREX API to use while processing.</param>
        public FileReferencesViewModel(IPluginHost host, IJalvirexApi jalvirexApi)
            : base(host, jalvirexApi)
        {
            // Each RelayCommand pairs an execute handler with a can-execute check.
            // CopyRecordExceptionCommand and ShowFullTreeCommand have no check and stay enabled,
            // so their handlers guard the selection themselves.
            ToggleTreeOutlineCommand = new RelayCommand(OnToggleTreeOutlineCommand, CanToggleTreeOutlineCommand);
            ToggleReferencePathTextCommand = new RelayCommand(OnToggleReferencePathTextCommand, CanToggleReferencePathTextCommand);
            ShowRelationshipCommand = new RelayCommand(OnShowRelationshipCommand, CanShowRelationshipCommand);
            CopyRecordCommand = new RelayCommand(OnCopyRecordCommand, CanCopyRecordCommand);
            CopyAllRecordsCommand = new RelayCommand(OnCopyAllRecordsCommand, CanCopyAllRecordsCommand);
            CopyRecordExceptionCommand = new RelayCommand(OnCopyRecordExceptionCommand);

            ShowUplineCommand = new RelayCommand(OnShowUplineCommand, CanShowUplineCommand);
            ShowDownlineCommand = new RelayCommand(OnShowDownlineCommand, CanShowDownlineCommand);
            ShowFullTreeCommand = new RelayCommand(OnShowFullTreeCommand);
            RemoveFilterCommand = new RelayCommand(OnRemoveFilterCommand, CanRemoveFilterCommand);


            this.GetFileProperties = new RelayCommand(OnGetFileProperties, CanGetFileProperties);
            this.ViewFirstLevel = new RelayCommand(OnViewFirstLevel, CanViewFirstLevel);
            this.ViewAllLevels = new RelayCommand(OnViewAllLevels, CanViewAllLevels);

            // Starts with an empty breadcrumb so the view has a stack to bind to before any file
            // is loaded.
            this.SiteMap = new SiteMapStack();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads the reference tree for fileName and reports status, timings and provider
        /// properties. Every failure path sets status to Fail and errStr, and errStr is logged and
        /// shown in a message box before returning. A Completed result whose map has no entry for
        /// fileName returns with status Success but leaves FileReferences null from BeforeLoad. If
        /// PrepareResult reports provider errors on the root, the message box appears while the
        /// status stays Success.
        /// </summary>
        public async Task<SetFileResult> SetFileAsync(string fileName, OperationCancellationToken cancellationToken)
        {           
            ResultStatus status = ResultStatus.Unknown;

            TimeSpan? managerTS;
            TimeSpan? totalProviderTS = TimeSpan.Zero;
            TimeSpan? totalManagerTS = null;
            // Resets the cache indicator before the call. If no later branch sets All or Some, the
            // dialog shows results as not cached.
            this.ResultsCacheStatus = ResultsCacheDependency.NotCachedState;

            string errStr = string.Empty;

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            GetReferencesResults results = null;
            
            // Clears the old tree, selection state and breadcrumb. FileName is assigned afterwards
            // because BeforeLoad empties it.
            this.BeforeLoad();
            
            this.FileName = fileName;
            
            JalvirexRollingLog.Instance.LogInformation(string.Format("Calling {0} GetReferences(goDeep:TRUE). ", this.JalvirexApi.ToString()));
            try
            {
                // The blocking API call runs on a thread-pool task so the UI thread is not held.
                // The stopwatch brackets only the call itself, and the same cancellation token can
                // be passed to CancelOperation from the UI.
                results =
                     await Task.Factory.StartNew(() =>
                      {
                          using (new StopwatchStartAndStop(sw))
                          {
                              return
                                  this.JalvirexApi.FileReferenceApi.GetReferences(fileName, this.PluginHost.GetProviderProperties(), cancellationToken, true);
                          }
                      });
            }
            catch (Exception ex)
            {
                // An exception leaves results null, so the processing block below is skipped and
                // only the message and Fail status are reported.
                errStr = ex.Message;
                status = ResultStatus.Fail;
            }
                  
            JalvirexRollingLog.Instance.LogInformation(string.Format("Received response from {0}  GetReferences(goDeep:TRUE). ", this.JalvirexApi.ToString()));
            
            if (results != null)
            {
                if (results.Status.Code == StatusCode.Completed)
                {
                    if (!string.IsNullOrEmpty(results.Exception))
                    {
                        JalvirexRollingLog.Instance.LogInformation(string.Format("FAILED : GetReferences(goDeep:TRUE). {0}", results.Exception));
                        errStr = results.Exception;
                        status = ResultStatus.Fail;
                    }
                    else
                    {
                        JalvirexRollingLog.Instance.LogInformation("SUCCESS : GetReferences method with goDeep = TRUE");
                        
                        // ElapsedExecutionTime is read as ticks by the TimeSpan constructor.
                        managerTS = new TimeSpan(results.ElapsedExecutionTime);

                        totalManagerTS = managerTS;

                        status = ResultStatus.Success;

                        GetReferencesResult rawResult;
                        // The per-file map is keyed by file name to find the requested file's own
                        // result. ToDictionary throws on a repeated file name, and that exception
                        // is not caught here.
                        if (results.GetFileReferencesMap.ToDictionary(x => x.FileName, x => x.ReferenceResult).TryGetValue(fileName, out rawResult))
                        {
                            if (!rawResult.Success)
                            {
                                JalvirexRollingLog.Instance.LogInformation(string.Format("FAILED : GetReferences(goDeep:TRUE). {0}", rawResult.Exception.ToString()));

                                status = ResultStatus.Fail;
                                errStr = rawResult.Exception.ToString();
                            }
                            else
                            {
                                // An empty provider result list means no provider handled the
                                // file.
                                this.IsFileOperationProviderNotAvailable =
                                    !rawResult.FileReferenceProviderResults.Any();
                                
                                // m_Source must be set before PrepareResult, because MapChildren
                                // looks up each referenced path's own result in this map to expand
                                // it.
                                this.m_Source = results;
                                
                                List<FileReferenceExt> list = PrepareResult(fileName, rawResult, out errStr);

                                // Provider time is the root result's provider ticks plus each
                                // entry's TotalProviderTime, with entries the path comparer treats
                                // as equal counted once. For example, root 5 ms and distinct
                                // entries of 2 ms and 3 ms give 10 ms.
                                TimeSpan? providerTS = new TimeSpan(rawResult.ElapsedProviderServiceExecutionTime);
                                totalProviderTS = totalProviderTS + providerTS;

                                list.Distinct(new FileReferencePathComparer()).ToList().ForEach(x =>
                                    {
                                        totalProviderTS = totalProviderTS + x.TotalProviderTime;
                                    });

                                // The same list instance backs both the kept full list and the new
                                // visible collection.
                                this.m_FileReferencesKeep = list;

                                this.FileReferences = new ObservableCollection<FileReferenceExt>(list);

                                // Example: three entries with two cached give Some, and three
                                // cached give All. An empty list also gives All, because All is
                                // true for no elements. If none are cached, the NotCachedState set
                                // at the start remains.
                                if (list.All(x => x.IsCached))
                                {
                                    this.ResultsCacheStatus = ResultsCacheDependency.All;
                                }
                                else if (list.Any(x => x.IsCached))
                                {
                                    this.ResultsCacheStatus = ResultsCacheDependency.Some;
                                }

                                this.AfterSuccessfullLoad();
                            }
                        }
                    }
                }
                else
                {
                    JalvirexRollingLog.Instance.LogInformation(string.Format("FAILED : GetReferences(goDeep:TRUE). {0}", results.Status.Message));
                    errStr = results.Status.Message;
                    status = ResultStatus.Fail;
                }
            }

            if (!string.IsNullOrWhiteSpace(errStr))
            {
                JalvirexRollingLog.Instance.LogError(errStr);
                MessageBoxService.ShowError(errStr);
            }
            
            TimeSpan? serviceTS = null;
            // Service time is reported only for the WCF-backed API. For any other API it stays
            // null even though the stopwatch ran.
            if (this.JalvirexApi is JalvirexWcfServiceApi)
            {
                serviceTS = sw.Elapsed;
            }

            var timeInfo = new OperTimingInfo()
            {
                TotalMgrExecutionTime = totalManagerTS,
                TotalProviderExecutionTime = totalProviderTS,
                TotalServiceExecutionTime = serviceTS
            };

            // resultProperties is filled by PrepareResult only on the successful path and is null
            // after a reset.
            return new SetFileResult(status, timeInfo, errStr, this.resultProperties);
        }

        /// <summary>
        /// Forwards the token that SetFileAsync passed to GetReferences, so the API can stop the
        /// running request.
        /// </summary>
        public void CancelOperation(OperationCancellationToken cancellationToken)
        {
            this.JalvirexApi.CancelOperation(cancellationToken);
        }
        
        /// <summary>
        /// Reuses the pre-load reset, which empties FileName, both lists, filter state and
        /// breadcrumb.
        /// </summary>
        public void ClearCurrentFileData()
        {            
            BeforeLoad();
        }

        #region Internal State Maintenance Methods
        
        /// <summary>
        /// Builds the breadcrumb from the selected node outward through its parents, resolving each
        /// parent by InternalId in the current FileReferences. Entry 0 stands for the loaded file
        /// and is added once when the walk has not produced it. With a null selection the stack
        /// holds only entry 0.
        /// </summary>
        protected void OnSelectedReferenceChanged()
        {              
            SiteMapStack siteMapStack = new SiteMapStack();

            RecursivelyCollectHierarchy(this.SelectedReference, siteMapStack);

            if (!siteMapStack.Any(x => x.InternalId == 0))
            {
                siteMapStack.Push(new SiteMapItem(0, this.FileName));
            }

            this.SiteMap = siteMapStack;    
        }

        #endregion Internal State Maintenance Methods



        #region Methods bound to UI commands

        private bool CanToggleTreeOutlineCommand(object param)
        {
            return (this.FileReferences != null) && this.FileReferences.Count > 0;
        }
        
        private void OnToggleTreeOutlineCommand(object param)
        {
        }

        private bool CanToggleReferencePathTextCommand(object param)
        {
            return (this.FileReferences != null) && this.FileReferences.Count > 0;
        }

        private void OnToggleReferencePathTextCommand(object param)
        {
            try
            {
                if (this.FileReferences == null)
                {
                    return;
                }

                // The flag is flipped once and then copied to each item in the current collection,
                // so every visible row shows the same mode.
                this.ShowFileName = !ShowFileName;

                foreach (var item in this.FileReferences)
                {
                    item.ShowFileName = this.ShowFileName;
                }

                // These two getters depend on ShowFileName and have no notification of their own.
                this.FirePropertyChanged("RefPathTextToggleButtonImage");
                this.FirePropertyChanged("RefPathTextToggleButtonTooltip");
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanShowRelationshipCommand(object param)
        {
            return (this.FileReferences != null) && this.FileReferences.Count > 0 && this.SelectedReference != null;
        }
        
        private void OnShowRelationshipCommand(object param)
        {
            try
            {
                if (this.FileReferences == null || this.SelectedReference == null)
                {
                    return;
                }
                
                // Marks the selected node and each ancestor up to the top node for highlighting.
                RecursivelyShowRelationship(this.SelectedReference);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanCopyRecordCommand(object param)
        {
            return this.FileReferences != null && this.SelectedReference != null;
        }
        
        private void OnCopyRecordCommand(object param)
        {
            try
            {
                // Clipboard failures and a null text both go to HandleException instead of leaving
                // the command.
                Clipboard.SetText(this.SelectedReference.ToString());
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanCopyAllRecordsCommand(object param)
        {
            return (this.FileReferences != null);
        }
        
        private void OnCopyAllRecordsCommand(object param)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // One line per entry in the current collection, so a filtered view copies only its
                // subset.
                foreach (FileReferenceExt f in this.FileReferences)
				{
                    sb.AppendLine(f.ToString());
				}

                Clipboard.SetText(sb.ToString());
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }
        
        private void OnCopyRecordExceptionCommand(object param)
        {
            try
            {
                if (this.SelectedReference == null)
                {
                    return;
                }

                // Only Failed entries carry a provider or lookup exception set by MapChildren. For
                // any other status nothing is copied.
                if (this.SelectedReference.Status != StatusEnum.Failed)
                {
                    return;
                }

                Clipboard.SetText(this.SelectedReference.Exception.ToString());
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanShowUplineCommand(object param)
        {
            // Every entry built by MapChildren has a Parent, at least the top node created in
            // PrepareResult, so this is false only with no selection.
            return this.SelectedReference != null && this.SelectedReference.Parent != null;
        }
        
        private void OnShowUplineCommand(object param)
        {
            try
            {
                if (this.SelectedReference == null || this.SelectedReference.Parent == null)
                {
                    return;
                }

                // The list runs from the top node down to the selected one, including the top node
                // with InternalId 0, which the full list lacks. Example: selecting C under A gives
                // [top, A, C].
                List<FileReferenceExt> list = new List<FileReferenceExt>();

                RecursivelyGetParent(this.SelectedReference, list);

                // The selection is saved before FileReferences is replaced and then set again, so
                // the setter runs against the new list and rebuilds the breadcrumb.
                var node = this.SelectedReference;

                this.ViewState = TreeViewState.UplineOnly;
                this.FileReferences = new ObservableCollection<FileReferenceExt>(list);
                m_IsFilterAppliedOnResult = true;

                this.SelectedReference = node;

                AfterUpdate();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }            
        }

        private bool CanShowDownlineCommand(object param)
        {
            return this.SelectedReference != null && this.SelectedReference.Children != null &&  this.SelectedReference.Children.Count > 0;
        }
        
        private void OnShowDownlineCommand(object param)
        {
            try
            {
                if (this.SelectedReference == null || 
                    this.SelectedReference.Children == null || 
                    this.SelectedReference.Children.Count == 0)
                {
                    return;
                }

                List<FileReferenceExt> list = new List<FileReferenceExt>();

                // The selected node and all its descendants in depth-first order. Link and
                // circular entries get no children in MapChildren, so this walk ends on repeated
                // or cyclic paths.
                RecursivelyGetChildren(this.SelectedReference, list);

                var node = this.SelectedReference;

                this.ViewState = TreeViewState.DownlineOnly;
                this.FileReferences = new ObservableCollection<FileReferenceExt>(list);
                m_IsFilterAppliedOnResult = true;

                this.SelectedReference = node;

                AfterUpdate();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }            
        }
        
        private void OnShowFullTreeCommand(object param)
        {
            try
            {
                if (this.SelectedReference != null)
                {
                    var status = this.SelectedReference.Status;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }
        
        private bool CanRemoveFilterCommand(object param)
        {
            // Becomes true after an upline or downline view and false again only after the filter
            // is removed.
            return this.m_IsFilterAppliedOnResult;
        }
        
        private void OnRemoveFilterCommand(object param)
        {
            try
            {
                // With no selection the handler returns early, and the filtered view and flag are
                // left unchanged.
                if (this.SelectedReference == null)
                {
                    return;
                }

                var node = this.SelectedReference;

                // The full list is rebuilt from the kept copy, then the saved node is selected
                // again against it.
                this.FileReferences = new ObservableCollection<FileReferenceExt>(this.m_FileReferencesKeep);

                this.SelectedReference = node;
                
                this.m_IsFilterAppliedOnResult = false;
                                
                this.ViewState = TreeViewState.All;

                AfterUpdate();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }            
        }
        
        private bool CanGetFileProperties(object param)
        {
            try
            {
                return this.SelectedReference != null;                    
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Hands the selected path to the host with an operation label. The host decides what the
        /// label opens.
        /// </summary>
        private void OnGetFileProperties(object param)
        {
            try
            {
                this.PluginHost.NotifyOperationChanged("File Properties", this.SelectedReference.Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanViewFirstLevel(object param)
        {
            try
            {
                return this.SelectedReference != null;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void OnViewFirstLevel(object param)
        {
            try
            {
                this.PluginHost.NotifyOperationChanged("First Level", this.SelectedReference.Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private bool CanViewAllLevels(object param)
        {
            try
            {
                return this.SelectedReference != null;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void OnViewAllLevels(object param)
        {
            try
            {
                this.PluginHost.NotifyOperationChanged("All Levels", this.SelectedReference.Path);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        #endregion Methods bound to UI commands


        #region Internal Methods

        /// <summary>
        /// The recursion ends at a null item or when the parent is not in the current collection.
        /// In a downline view this stops at the subset's first entry, and in the full list it stops
        /// below the top node.
        /// </summary>
        private void RecursivelyCollectHierarchy(FileReferenceExt item, SiteMapStack siteMap)
        {
            if (item == null)
            {
                return;
            }

            // Passes OnSiteMapItemSelected together with the item, so choosing the entry can
            // reselect the matching reference.
            siteMap.Push(new SiteMapItem(item.InternalId, item.Path, item.Status), OnSiteMapItemSelected);
            
            if (item.Parent != null)
            {
                var node = this.FileReferences.FirstOrDefault(x => x.InternalId == item.Parent.InternalId);

                if (node != null)
                {
                    RecursivelyCollectHierarchy(node, siteMap);
                }
            }
        }

        private void RecursivelyShowRelationship(FileReferenceExt item)
        {
            item.HighlightRefPathText = true;

            if (item.Parent != null)
            {
                RecursivelyShowRelationship(item.Parent); 
            } 
        }

        /// <summary>
        /// The ancestors are added before the item itself, so the result is ordered from the top
        /// down.
        /// </summary>
        private void RecursivelyGetParent(FileReferenceExt item, List<FileReferenceExt> result)
        {
            if (item.Parent != null)
            {
                RecursivelyGetParent(item.Parent, result); 
            }

            result.Add(item);
        }

        /// <summary>
        /// The node is added before its children, which matches the pre-order of the full list
        /// built by MapChildren.
        /// </summary>
        private void RecursivelyGetChildren(FileReferenceExt item, List<FileReferenceExt> result)
        {
            result.Add(item);

            foreach (var child in item.Children)
			{
                RecursivelyGetChildren(child, result);
			}
        }

        private void OnSiteMapItemSelected(object param)
        {
            try
            {
                if (this.SelectedSiteMapItem == null)
                {
                    return;
                }

                // Entry 0 is the loaded file, which has no matching list entry. It maps to the
                // first entry of the current collection.
                if (this.SelectedSiteMapItem.InternalId == 0)
                {
                    this.SelectedReference = this.FileReferences[0];
                }
                else
                {
                    // First throws when no entry has the id, and HandleException then reports it.
                    this.SelectedReference = this.FileReferences.First(x => x.InternalId == this.SelectedSiteMapItem.InternalId);
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }            
        }

        /// <summary>
        /// Convert API result into FileReferenceExt result.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="getReferencesResult"></param>
        /// <param name="errorString"></param>
        /// <returns></returns>
        private List<FileReferenceExt> PrepareResult(string fileName, GetReferencesResult getReferencesResult, out string errorString)
        {
            this.m_RefIdCounter = 0;
            m_ResultList = new List<FileReferenceExt>();
            this.resultProperties = null;
            this.fileReferenceProviderResults = null;

            FileReferenceExt parent = new FileReferenceExt(0, "N.A.", fileName);

            MapChildren(getReferencesResult, parent);

            // Holds only errors from providers on the requested file's own result. Errors on
            // deeper entries stay on those entries.
            errorString = parent.Exception;

            // Counting runs after the whole tree is mapped, because each parent's totals depend on
            // its children's final totals.
            CountReferences(parent);

            this.resultProperties = Utils.GetResultPropertiesDictionary(getReferencesResult.ResultPropertiesArray);
            this.fileReferenceProviderResults = getReferencesResult.FileReferenceProviderResults;

            return m_ResultList;
        }

        private void BeforeLoad()
        {
            this.ShowFileName = false;
            this.FileName = string.Empty;
            this.m_FileReferencesKeep = this.FileReferences = null;
            this.m_IsFilterAppliedOnResult = false;
            this.IsFileOperationProviderNotAvailable = false;
            this.ViewState = TreeViewState.All;

            this.SiteMap = new SiteMapStack();

            this.FirePropertyChanged("TotalReferencesCount");
            this.FirePropertyChanged("ShowFileName");
            this.FirePropertyChanged("RefPathTextToggleButtonImage");
            this.FirePropertyChanged("RefPathTextToggleButtonTooltip");
        }

        private void AfterUpdate()
        {
            this.FirePropertyChanged("TotalReferencesCount");
        }

        private void AfterSuccessfullLoad()
        {
            this.FirePropertyChanged("TotalReferencesCount");
        }

        #region Recursive Methods
        
        /// <summary>
        /// Adds one child per file reference from each provider and appends it to m_ResultList in
        /// depth-first order. A path seen earlier in the list or among its own ancestors is marked
        /// as a link or circular entry and is not expanded. Any other path is expanded from its own
        /// result in m_Source when the map holds one, marked Failed when that result failed, and
        /// left without children when the map has no entry for it.
        /// </summary>
        private void MapChildren(GetReferencesResult parentNode, FileReferenceExt parentFileRefInfo)
        {
            FileReferenceExt child = null;

            // Provider ticks and the cached flag come from this node's own result. Link and
            // circular entries never reach this call, so they keep only the cached flag copied
            // from their target.
            parentFileRefInfo.TotalProviderTime = new TimeSpan(parentNode.ElapsedProviderServiceExecutionTime);
            parentFileRefInfo.IsCached = parentNode.IsCached;

            foreach (var fileReferenceInScopeFrom in parentNode.FileReferenceProviderResults)
            {
                if (!string.IsNullOrWhiteSpace(fileReferenceInScopeFrom.Exception))
                {
                    parentFileRefInfo.Status = StatusEnum.Failed;
                    // Each failing provider appends one line, so several failures add up into a
                    // multi-line message.
                    parentFileRefInfo.Exception = parentFileRefInfo.Exception + string.Format("Message from provider {0}: {1}", fileReferenceInScopeFrom.Name, fileReferenceInScopeFrom.Exception) +  Environment.NewLine;
                }
                    
                foreach (var fileReferenceInScopeElement in fileReferenceInScopeFrom.FileReferences)
                {
                    string filePath = fileReferenceInScopeElement.FullPath;

                    // Pre-increment gives ids 1, 2, 3 in visit order. Example: the top node has A
                    // and B, and A has C. Then A=1, C=2 and B=3, and the list is [A, C, B].
                    child = new FileReferenceExt(++this.m_RefIdCounter, fileReferenceInScopeElement.RefId, filePath)
                    {
                        OperationProviderName = fileReferenceInScopeFrom.Name,
	                    OperationProviderId = fileReferenceInScopeElement.OperationProviderId,
                        Parent = parentFileRefInfo
                    };

                    parentFileRefInfo.Children.Add(child);

                    // The lookup runs before the child is added, so the new child cannot match
                    // itself.
                    var first = this.m_ResultList.FirstOrDefault(x => x.Path.Equals(filePath)) ?? this.FindCircularReference(filePath, parentFileRefInfo);

                    this.m_ResultList.Add(child);

                    // The ancestor check takes precedence over an earlier list match. Example: X
                    // under the top node references Y, which references X. The second X matches X
                    // in the list, but it is also Y's parent, so it becomes Circular with
                    // LinkedRefId 1.
                    if (first != null)
                    {
                        // It is a link and might also be a circualr reference, in that case the status and linked ref id must be set
                        var circ = this.FindCircularReference(filePath, parentFileRefInfo);

                        if (circ != null)
                        {
                            child.Status = StatusEnum.Circular;
                            child.LinkedRefId = circ.InternalId;
                            child.IsCached = circ.IsCached;
                        }
                        else
                        {
                            child.Status = StatusEnum.IsLink;
                            child.LinkedRefId = first.InternalId;
                            child.IsCached = first.IsCached;
                        }
                    }
                    else
                    {
                        // Finds this path's own deep result. A missing key yields the default pair
                        // with a null Value, leaving the child with no status change and no
                        // children.
                        KeyValuePair<string, GetReferencesResult> kvp = m_Source.GetFileReferencesMap.ToDictionary(p => p.FileName, p => p.ReferenceResult).FirstOrDefault(x => x.Key.Equals(filePath));

                        if (kvp.Value != null)
                        {
                            if (!kvp.Value.Success)
                            {
                                child.Status = StatusEnum.Failed;
                                child.Exception = kvp.Value.Exception.ToString();
                            }
                            else
                            {
                                this.MapChildren(kvp.Value, child);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each child adds one to the direct and overall counts, and failed, repeated or unique
        /// children add to those counters. A child with children is counted first, and its overall
        /// totals are added to this node's. Example: the top node has A and B, and A has C and D.
        /// A's overall total is 2, so the top node's is 2 + 2 = 4 with a direct total of 2.
        /// </summary>
        private void CountReferences(FileReferenceExt parentFileRefInfo)
        {
            foreach (var child in parentFileRefInfo.Children)
            {
                parentFileRefInfo.TotalRefs_Direct++;
                parentFileRefInfo.TotalRefs_All++;

                if (child.Status == StatusEnum.Failed)
                {
                    parentFileRefInfo.TotalFailures_Direct++;
                    parentFileRefInfo.TotalFailures_All++;
                }

                if (child.Repeated)
                {
                    parentFileRefInfo.TotalCommonRefs_Direct++;
                    parentFileRefInfo.TotalCommonRefs_All++;
                }
                else
                {
                    parentFileRefInfo.TotalUniqueRefs_Direct++;
                    parentFileRefInfo.TotalUniqueRefs_All++;
                }
                        
                if (child.Children.Count > 0)
                {
                    CountReferences(child);
                    parentFileRefInfo.TotalRefs_All += child.TotalRefs_All;
                    parentFileRefInfo.TotalFailures_All += child.TotalFailures_All;
                    parentFileRefInfo.TotalCommonRefs_All += child.TotalCommonRefs_All;
                    parentFileRefInfo.TotalUniqueRefs_All += child.TotalUniqueRefs_All;
                }
            }
        }

        // It is a circular reference only when the update is recursive through its children. 
        // It needs the reference results be created iteratively.
        private FileReferenceExt FindCircularReference(string path, FileReferenceExt parent)
        {
            if (parent.Path.Equals(path))
            {
                return parent;
            }
            
            if (parent.Parent != null)
            {
                return FindCircularReference(path, parent.Parent);
            }

            return null;
        }

        // Copy the sub tree reference counts.
        // Should not be used other than in a Circular reference 
        private void CopyRefDetails(FileReferenceInfo to, FileReferenceInfo from)
        {
            to.TotalRefs_All = from.TotalRefs_All;
            to.TotalUniqueRefs_All = from.TotalUniqueRefs_All;
            to.TotalCommonRefs_All = from.TotalCommonRefs_All;
            to.TotalFailures_All = from.TotalFailures_All;

            to.TotalRefs_Direct = from.TotalRefs_Direct;
            to.TotalUniqueRefs_Direct = from.TotalUniqueRefs_Direct;
            to.TotalCommonRefs_Direct = from.TotalCommonRefs_Direct;
            to.TotalFailures_Direct = from.TotalFailures_Direct;
        }
        
        #endregion
        #endregion Internal Methods

        /// <summary>
        /// Deep results from the last call, set before PrepareResult so MapChildren can find each
        /// referenced path's own result.
        /// </summary>
        GetReferencesResults m_Source;

        /// <summary>
        /// Flattened output being built by MapChildren. It is replaced on each PrepareResult call.
        /// </summary>
        List<FileReferenceExt> m_ResultList;

        /// <summary>
        /// Provider properties from the requested file's result, returned in SetFileResult and
        /// reset to null at the start of PrepareResult.
        /// </summary>
        IDictionary<string, ProviderPropertyResult> resultProperties;
        
        IEnumerable<GetReferencesServiceResult> fileReferenceProviderResults;

        #endregion Methods
    }
}
