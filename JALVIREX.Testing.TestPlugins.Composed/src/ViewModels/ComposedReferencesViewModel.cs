using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.Composed.Data;
using JALVIREX.Testing.TestPlugins.Composed.Views;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.Testing.TestPlugins.Core.ViewModels;
using OperationStatus = JALVIREX.Testing.TestPlugins.Core.OperationStatus;
using Utils = JALVIREX.Testing.TestPlugins.Core.Utils;

namespace JALVIREX.Testing.TestPlugins.Composed.ViewModels
{
  public class ComposedReferencesViewModel : FileServicesViewModelBase
  {
    #region Fields
    private bool m_CanFireFileReferencePropertyChanged;
    private ObservableCollection<ComposedReference> m_ComposedReferences;
    private bool m_ReferenceWithPropsExists;
    #endregion Fields

    #region Properties
    /// <summary>
    /// Retrieves the collection of composed references that has been distilled and represents ALL the references including the requested file and its references associated providers.
    /// </summary>
    public ObservableCollection<ComposedReference> ComposedReferences
    {
      get => m_ComposedReferences;
      private set
      {
        m_ComposedReferences = value;
        ChangeProperty(nameof(ComposedReference), ref m_ComposedReferences, ref value);
      }
    }

    /// <summary>
    /// Note: This property will get populated by composed references that are passed back along with their matching references.
    /// This is only applicable to the "View First Level".
    /// </summary>
    public IEnumerable<ComposedReferenceProperty> SelectedFileReferenceProperties { get; private set; }

    /// <summary>
    /// Determines if reference properties are part of the references returned.
    /// </summary>
    public bool ReferenceWithPropsExists
    {
      get => m_ReferenceWithPropsExists;
      internal set => ChangeProperty(nameof(ReferenceWithPropsExists), ref m_ReferenceWithPropsExists, ref value);
    }

    /// <summary>
    /// Command to edit a reference.
    /// </summary>
    public ICommand EditFileReference { get; set; }

    /// <summary>
    /// Command to get a files properties.
    /// </summary>
    public ICommand GetFileProperties { get; set; }

    /// <summary>
    /// Command to view the file's first level references
    /// </summary>
    public ICommand ViewFirstLevel { get; set; }

    /// <summary>
    /// Command to view the file's all levels references
    /// </summary>
    public ICommand ViewAllLevels { get; set; }
    #endregion Properties

    /// <summary>
    /// Initializes a new instance of the ComposedReferencesViewModel.
    /// </summary>
    /// <param name="host">The plugin host.</param>
    /// <param name="jalvirexApi">The specific JALVIREX API (WcfService or DirectInvokation).</param>
    public ComposedReferencesViewModel(IPluginHost host, IJalvirexApi jalvirexApi)
      : base(host, jalvirexApi)
    {
      ComposedReferences = new ObservableCollection<ComposedReference>();
      // This subscribes to the instance just assigned. Replacing the collection later would not
      // carry the handler over.
      ComposedReferences.CollectionChanged += ComposedReferences_CollectionChanged;
            
      EditFileReference = new RelayCommand(OnEditFileReference, CanEditFileReference);
      GetFileProperties = new RelayCommand(OnGetFileProperties, CanGetFileProperties);
      ViewFirstLevel = new RelayCommand(OnViewFirstLevel, CanViewFirstLevel);
      ViewAllLevels = new RelayCommand(OnViewAllLevels, CanViewAllLevels);
            
      // The initial UpdateView sets ReferenceWithPropsExists to false for the empty list.
      UpdateView();
    }

    #region Command Methods

    /// <summary>
    /// Method to determine if a file reference can be edited.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    /// <returns>Returns true if a file reference can be edited; otherwise, false.</returns>
    private bool CanEditFileReference(object param)
    {
      try
      {
        // Every command is enabled only when exactly one row is selected, which the handlers rely
        // on when taking the first selected row.
        return IsSingleItemSelected;
      }
      catch (Exception e)
      {
        HandleException(e);
        return false;
      }
    }

    /// <summary>
    /// Method to edit a reference.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    private void OnEditFileReference(object param)
    {
      try
      {
        ICollection<ComposedReference> composedReferences = ComposedReferences;
        // ReSharper disable once ArrangeLambdaBody
        ComposedReference composedReference = composedReferences.FirstOrDefault(x => x.IsSelected);
        ShowEditFileReferenceDialog(composedReference);
      }
      catch (Exception e)
      {
        HandleException(e);
      }
    }

    /// <summary>
    /// Method to determine if a file's properties can be retrieved.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    /// <returns>Returns true if file's properties can be retrieved; otherwise, false.</returns>
    private bool CanGetFileProperties(object param)
    {
      try
      {
        return IsSingleItemSelected;
      }
      catch (Exception e)
      {
        HandleException(e);
        return false;
      }
    }
    
    /// <summary>
    /// Method to get all the file's properties.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    private void OnGetFileProperties(object param)
    {
      try
      {
        // ReSharper disable once ArrangeLambdaBody
        PluginHost.NotifyOperationChanged("File Properties", ComposedReferences.FirstOrDefault(x => x.IsSelected).Path);
      }
      catch (Exception e)
      {
        HandleException(e);
      }
    }
    
    /// <summary>
    /// Method to determine if the file's first level references can be viewed.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    /// <returns>Returns true if the file's first level references can be viewed; otherwise, false.</returns>
    private bool CanViewFirstLevel(object param)
    {
      try
      {
        return IsSingleItemSelected;
      }
      catch (Exception e)
      {
        HandleException(e);
        return false;
      }
    }

    /// <summary>
    /// Method to view the first level references for the specified file.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    private void OnViewFirstLevel(object param)
    {
      try
      {
        // ReSharper disable once ArrangeLambdaBody
        PluginHost.NotifyOperationChanged("First Level", ComposedReferences.FirstOrDefault(x => x.IsSelected).Path);
      }
      catch (Exception e)
      {
        HandleException(e);
      }
    }

    /// <summary>
    /// Method to determine if the file's all level references can be viewed.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    /// <returns>Returns true if the file's all levels references can be viewed; otherwise, false.</returns>
    private bool CanViewAllLevels(object param)
    {
      try
      {
        return IsSingleItemSelected;
      }
      catch (Exception e)
      {
        HandleException(e);
        return false;
      }
    }

    /// <summary>
    /// Method to view the all level references for the specified file.
    /// </summary>
    /// <param name="param">The parameters are not used for this action.</param>
    private void OnViewAllLevels(object param)
    {
      try
      {
        // ReSharper disable once ArrangeLambdaBody
        PluginHost.NotifyOperationChanged("All Levels", ComposedReferences.FirstOrDefault(x => x.IsSelected).Path);
      }
      catch (Exception e)
      {
        HandleException(e);
      }
    }
    #endregion Command Methods

    #region FileServicesViewModelBase Members
    /// <summary>
    /// Method to get file references using the passed in file name (which is the fullpath).
    /// </summary>
    /// <param name="fileName">The name of the file (this is the full path of the original file without file properties).
    /// <remarks>Note: the filename passed to this method should only have props part of fullpath if first level is being requested.  All level does NOT use this.</remarks>
    /// </param>
    /// <returns>Returns the results of FileServicesViewModelBase.SetFile.</returns>
    public async Task<SetFileResult> SetFileAsync(string fileName)
    {
      // The view is cleared before the call, so a failed lookup leaves an empty list instead of
      // the previous file's references.
      ClearView();
      FileName = fileName;

      ResultStatus status = ResultStatus.Warning;
      string errStr = string.Empty;
      // Provider time starts at zero, while manager and service times start as null. A failed call
      // therefore reports a provider time of 0 and no manager time.
      TimeSpan? totalProviderTS = new TimeSpan();
      TimeSpan? totalManagerTS = null;
      ResultsCacheStatus = ResultsCacheDependency.NotCached;

      Stopwatch sw = new Stopwatch();
      GetReferencesResults getReferencesResults = null;
      IDictionary<string, ProviderPropertyResult> resultProperties = null;

      JalvirexRollingLog.Instance.LogInformation($"Calling {(JalvirexApi).ToString()} GetReferences method ...");
      // On Async thread
      try
      {
        // The blocking API call runs on a worker thread. Everything after the await continues on
        // the captured context, which is what allows the collection and UI updates below.
        await Task.Factory.StartNew(() =>
        {
          using (new StopwatchStartAndStop(sw))
          {
            // Call GetReferencesOperation API example.
            getReferencesResults = JalvirexApi.FileReferenceApi.GetReferences(fileName, PluginHost.GetProviderProperties(), null, false);
          }
        });
      }
      catch (Exception ex)
      {
        errStr = ex.Message;
      }

      JalvirexRollingLog.Instance.LogInformation($"Received response from {(JalvirexApi).ToString()} GetReferences method ...");
      if (getReferencesResults != null)
      {
        if (getReferencesResults.Status.Code == StatusCode.Completed)
        {
          totalManagerTS = new TimeSpan(getReferencesResults.ElapsedExecutionTime);
          GetReferencesResult gRefResult;
          // ToDictionary throws if two entries share a FileName. This line is outside the try
          // block, so such an error propagates to the caller.
          var gRefResultDict = getReferencesResults.GetFileReferencesMap.ToDictionary(x => x.FileName, x => x.ReferenceResult);
          // The lookup uses the exact fileName string that was requested, so a result keyed under
          // a differently written path is treated as missing.
          if (gRefResultDict.TryGetValue(fileName, out gRefResult))
          {
            totalProviderTS = new TimeSpan(gRefResult.ElapsedProviderServiceExecutionTime);
            ResultsCacheStatus = gRefResult.IsCached ? ResultsCacheDependency.Cached : ResultsCacheDependency.NotCached;

            // When the file-level result failed, provider exceptions are not collected and the
            // list stays empty.
            if (!gRefResult.Success)
            {
              status = ResultStatus.Error;
              errStr = gRefResult.Exception.ToString();
            }
            else
            {
              status = ResultStatus.Success;

              // Get all providers exceptions
              var providerExceptions =
                (from p in gRefResult.FileReferenceProviderResults where !string.IsNullOrWhiteSpace(p.Exception) select new { p.Name, p.Exception })
                .ToList();
              // Provider errors are joined with a blank line between them, for example "Provider =
              // A\n<ex>\n\nProvider = B\n<ex>".
              foreach (var err in providerExceptions)
              {
                if (errStr.Length > 0)
                {
                  errStr += Environment.NewLine + Environment.NewLine;
                }
                errStr += "Provider = " + err.Name + Environment.NewLine + err.Exception;
              }

              // Save the References in a composed array using a dictionary keyed by OperationProviderId
              var operationProviderIdIdDictionary = new Dictionary<byte[], string>();
              foreach (GetReferencesServiceResult res in gRefResult.FileReferenceProviderResults)
              {
                if (string.IsNullOrWhiteSpace(res.Exception))
                {
                  if (res.FileReferences.Length > 0)
                  {
                    // Each provider is keyed by the OperationProviderId of its first reference
                    // only. Providers that reported an exception or returned no references are
                    // left out.
                    operationProviderIdIdDictionary.Add(res.FileReferences.FirstOrDefault().OperationProviderId, res.Name);
                  }
                }
              }

              // Fire before and after since we want to first clear the collection and then define it all at once
              BeginFileReferenceUpdate();
              foreach (var composed in gRefResult.ComposedFileReferences)
              {
                // A composed reference gathers every raw reference whose RefId appears in its
                // ComposedRefId list. An id with no match gives a shorter list, not an error.
                var reference = gRefResult.FileReferences.Where(x => composed.ComposedRefId.Any(c => c.Equals(x.RefId))).ToList();
                ComposedReference cRef = new ComposedReference(composed, reference, operationProviderIdIdDictionary);
                ComposedReferences.Add(cRef);
              }
              EndFileReferenceUpdate();

              // resultProperties is still null here, so this is always filled on the success path
              // and stays null on every other path.
              if (resultProperties == null)
              {
                resultProperties = Utils.GetResultPropertiesDictionary(gRefResult.ResultPropertiesArray);
              }
              // This is true only when the service returned no provider results at all.
              IsFileOperationProviderNotAvailable = !gRefResult.FileReferenceProviderResults.Any();
            }
          }
          else
          {
            errStr = "Cannot find reference information for file name in the return result set.";
          }
        }
        else
        {
          string msg = "Get References Failed";
          if (getReferencesResults.Exception != null)
          {
            msg = getReferencesResults.Exception.ToString();
          }
          // Any exception message from the call is kept after the status message, separated by a
          // blank line.
          if (errStr.Length > 0)
          {
            errStr = msg + Environment.NewLine + Environment.NewLine + errStr;
          }
          else
          {
            errStr = msg;
          }
        }
      }
      UpdateView();

      // Any collected error text, including provider errors that came with a successful result,
      // turns the returned status into Error.
      if (!string.IsNullOrWhiteSpace(errStr))
      {
        // log the error
        status = ResultStatus.Error;
        JalvirexRollingLog.Instance.LogError(errStr);
        MessageBoxService.ShowError(errStr);
      }

      TimeSpan? totalServiceTS = null;
      // Service time is measured only over WCF. For direct invocation it is left null.
      if (JalvirexApi is JalvirexWcfServiceApi)
      {
        totalServiceTS = sw.Elapsed;
      }
      var timingInfo = new OperTimingInfo
      {
        TotalMgrExecutionTime = totalManagerTS,
        TotalProviderExecutionTime = totalProviderTS,
        TotalServiceExecutionTime = totalServiceTS
      };
      return new SetFileResult(status, timingInfo, errStr, resultProperties);
    }

    /// <summary>
    /// Method to select a file's reference.  
    /// </summary>
    public void SelectedFileReferencesChanged()
    {
      // The property is set to null first so that it ends up null when nothing is selected.
      SelectedFileReferenceProperties = null;
      ComposedReference selectedReference = ComposedReferences.FirstOrDefault(x => x.IsSelected);
      if (selectedReference != null)
      {
        // With several rows selected, only the first selected row's properties are shown.
        SelectedFileReferenceProperties = selectedReference.Properties;
      }
      FirePropertyChanged("SelectedFileReferenceProperties");
      UpdateView();
    }

    /// <summary>
    /// Method to edit the selected file reference.
    /// </summary>
    /// <param name="composed">The selected file reference to edit.</param>
    public void ShowEditFileReferenceDialog(ComposedReference composed)
    {
      if (composed == null)
      {
        return;
      }
      // The dialog edits a clone, so the listed item stays untouched unless the edit is applied
      // below.
      ComposedReference workingComposedFileReference = (ComposedReference)composed.Clone();

      var editFileReferenceViewModel = new EditFileReferenceViewModel(workingComposedFileReference);
      IView editFileReferenceView = ViewFactory.GetView(typeof(EditFileReferenceView).FullName);
      editFileReferenceView.SetDataContext(editFileReferenceViewModel);
      DialogSettings dialogSettings = DialogSettings.DefaultModal;
      dialogSettings.Width = 750;
      dialogSettings.ShowInTaskbar = false;
      dialogSettings.Title = "Edit File Reference";
      dialogSettings.Icon = new BitmapImage(new Uri(@"pack://application:,,,/JALVIREX.Testing.TestHarness;component/Images/ToolsSmall.png", UriKind.RelativeOrAbsolute));
      dialogSettings.ResizeMode = System.Windows.ResizeMode.CanMinimize;
      dialogSettings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
      dialogSettings.SizeToContent = System.Windows.SizeToContent.Height;
      bool isChanged = false;
      // isChanged becomes true only when the view model raises ViewClose. Closing the dialog any
      // other way leaves the list as it was.
      editFileReferenceViewModel.ViewClose += (s, e) =>
      {
        isChanged = true;
      };
      DialogService.ShowDialog(editFileReferenceView, editFileReferenceViewModel, dialogSettings);

      if (isChanged == true)
      {
        // Only a change to RefId or Path replaces the item. Other edits made on the clone are
        // dropped when the dialog closes.
        if (composed.RefId != workingComposedFileReference.RefId || composed.Path != workingComposedFileReference.Path)
        {
          // The index is read before removal so the replacement lands in the same row and the list
          // order is kept.
          int idx = ComposedReferences.IndexOf(composed);
          // Replace with edited item
          var replacedFileRef = new ComposedReference(composed)
          {
            Status = StatusEnum.QueueForUpdate,
            RefId = workingComposedFileReference.RefId,
            Path = workingComposedFileReference.Path
          };

          ComposedReferences.Remove(composed);
          ComposedReferences.Insert(idx, replacedFileRef);
        }
        UpdateView();
      }
    }

    #endregion FileServicesViewModelBase Members

    #region Private Members
    /// <summary>
    /// Begin the updating the file reference collection.
    /// </summary>
    private void BeginFileReferenceUpdate()
    {
      // This flag starts as false, so collection changes before the first bulk update do not
      // refresh the count either.
      m_CanFireFileReferencePropertyChanged = false;
    }

    /// <summary>
    /// End the updating the file reference collection.
    /// </summary>
    private void EndFileReferenceUpdate()
    {
      UpdateViewItemsCount();
      m_CanFireFileReferencePropertyChanged = true;
    }

    /// <summary>
    /// While a bulk update is in progress, change events are ignored. EndFileReferenceUpdate does
    /// the single refresh.
    /// </summary>
    private void ComposedReferences_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // If in the process of updating the collection, only process the end event.
      if (m_CanFireFileReferencePropertyChanged == false)
      {
        return;
      }
      UpdateViewItemsCount();
    }

    private async Task DoSaveFileReferences(IEnumerable<ComposedReference> inputUpdateRefs)
    {
      List<FileReferenceIn> updateRefs = new List<FileReferenceIn>();
      foreach (var item in inputUpdateRefs)
      {
        FileReferenceIn fileRef = new FileReferenceIn();
        fileRef.Path = item.Path;
        fileRef.RefId = item.RefId;
        updateRefs.Add(fileRef);
      }
      string errStr = string.Empty;
      TimeSpan? totalProviderTS = new TimeSpan();
      TimeSpan? totalManagerTS = null;

      Stopwatch sw = new Stopwatch();
      UpdateReferencesResult updReferencesResult = null;

      // Result properties are cleared before saving so that an exception leaves none from an
      // earlier operation.
      PluginHost.UpdateProviderResultProperties(null);
      // The stopwatch covers the status notifications as well as the service call.
      using (new StopwatchStartAndStop(sw))
      {
        PluginHost.NotifyOperationStatus(OperationStatus.InProgress, "Saving ...");
        try
        {
          await Task.Factory.StartNew(() =>
          {
            updReferencesResult = JalvirexApi.FileReferenceApi.UpdateReferences(
              FileName,
              updateRefs,
              PluginHost.GetProviderProperties());
          });
        }
        catch (Exception ex)
        {
          errStr = ex.Message;
        }
        finally
        {
          // The status is reset whether the call succeeded or threw.
          PluginHost.NotifyOperationStatus(OperationStatus.NoOrOperationComplete);
        }
      }

      if (updReferencesResult != null)
      {
        if (updReferencesResult.Success)
        {
          totalProviderTS = new TimeSpan(updReferencesResult.ElapsedProviderServiceExecutionTime);
          totalManagerTS = new TimeSpan(updReferencesResult.ElapsedExecutionTime);

          // Get all providers exceptions
          var providerExceptions =
            (from p in updReferencesResult.UpdateReferenceProvidersResults where !string.IsNullOrWhiteSpace(p.Exception) select new { p.Name, p.Exception })
                .ToList();
          foreach (var err in providerExceptions)
          {
            if (errStr.Length > 0)
            {
              errStr += Environment.NewLine + Environment.NewLine;
            }
            errStr += "Provider = " + err.Name + Environment.NewLine + err.Exception;
          }

          Dictionary<byte[], string> operationProviderIdDictionary = new Dictionary<byte[], string>();
          foreach (UpdateReferencesServiceResult res in updReferencesResult.UpdateReferenceProvidersResults)
          {
            if (string.IsNullOrWhiteSpace(res.Exception) && res.UpdatedReferences.Length > 0)
            {
              operationProviderIdDictionary.Add(res.UpdatedReferences.FirstOrDefault().Reference.OperationProviderId, res.Name);
            }
          }

          // Update the Composed References added.
          var replacedRefs = new HashSet<ComposedReference>();
          foreach (var composed in updReferencesResult.UpdatedComposedFileReferences)
          {
            var updatedRefs = updReferencesResult.UpdatedReferences.Where(x => composed.ComposedRefId.Any(c => c.Equals(x.Reference.RefId))).ToList();
            var refs = updatedRefs.Select(x => x.Reference).ToList();
            ComposedReference updatedFRef = new ComposedReference(composed, refs, operationProviderIdDictionary);
            var statuses = updatedRefs.Select(t => new { RefId = t.Reference.RefId, Status = t.Status == JALVIREX.Service.Contracts.OperationStatus.Failed ? StatusEnum.UpdateFailed : StatusEnum.UpdateComplete }).ToList();
            // With no matching updated references the loop never runs, so the composed status
            // stays UpdateComplete.
            StatusEnum overAllComposedStatus = StatusEnum.UpdateComplete;
            foreach (var status in statuses)
            {
              // Statuses are folded in order. Once UpdateFailed is reached it sticks, and
              // otherwise the last status wins. For example, Complete, Failed, Complete gives
              // Failed, while Failed is never overwritten by a later Complete.
              overAllComposedStatus = overAllComposedStatus == StatusEnum.UpdateFailed ? StatusEnum.UpdateFailed : status.Status;
            }
            updatedFRef.Status = overAllComposedStatus;
            // A returned reference whose Path matches no row is reported as an error and does not
            // change the list.
            if (ComposedReferences.Where(x => x.Path.Equals(updatedFRef.Path)).ToList().Count() <= 0)
            {
              if (errStr.Length > 0)
              {
                errStr += Environment.NewLine + Environment.NewLine;
              }
              errStr += "Updated reference returned does not exist in passed in update list: RefId=" + updatedFRef.RefId + ", Provider=" + updatedFRef.OperationProviderName;
            }
            else
            {
              foreach (var origRef in this.ComposedReferences)
              {
                // A row replaced on an earlier pass keeps its update status.
                if (replacedRefs.Contains(origRef))
                {
                  continue;
                }
                // Rows that cannot be updated are always reset to UnChanged, whatever was
                // returned.
                if (origRef.CanUpdate == false)
                {
                  origRef.Status = StatusEnum.UnChanged;
                  continue;
                }
                // A row matches the returned reference by Path or by RefId, so an edited row whose
                // Path changed can still match on RefId.
                if (origRef.Path.Equals(updatedFRef.Path) || origRef.RefId.Equals(updatedFRef.RefId))
                {
                  origRef.Replace(updatedFRef);
                  replacedRefs.Add(origRef);
                }
                else
                {
                  // Every row that is updatable but does not match this returned reference, and
                  // was not replaced on an earlier pass, is reset to UnChanged.
                  origRef.Status = StatusEnum.UnChanged;
                }
              }
            }
          }
        }
        else
        {
          string msg = "Update References Failed";
          // The service's own message replaces the generic text when one is present, and any
          // exception text is appended after it.
          if (!string.IsNullOrEmpty(updReferencesResult.Exception))
          {
            msg = updReferencesResult.Exception;
          }
          if (errStr.Length > 0)
          {
            errStr = msg + Environment.NewLine + Environment.NewLine + errStr;
          }
          else
          {
            errStr = msg;
          }
        }
        // Result properties are published whether the update succeeded or not, as long as a result
        // came back.
        PluginHost.UpdateProviderResultProperties(Utils.GetResultPropertiesDictionary(updReferencesResult.ResultPropertiesArray));
      }
      UpdateView();

      if (!string.IsNullOrWhiteSpace(errStr))
      {
        // log the error
        JalvirexRollingLog.Instance.LogError(errStr);
        MessageBoxService.ShowError(errStr);
      }

      TimeSpan? totalServiceTS = null;
      if (JalvirexApi is JalvirexWcfServiceApi)
      {
        totalServiceTS = sw.Elapsed;
      }
      var timingInfo = new OperTimingInfo
      {
        TotalMgrExecutionTime = totalManagerTS,
        TotalProviderExecutionTime = totalProviderTS,
        TotalServiceExecutionTime = totalServiceTS
      };
      PluginHost.UpdateElapsedTime(timingInfo);
    }

    /// <summary>
    /// Method to clear the view.
    /// </summary>
    public override void ClearView()
    {
      ComposedReferences.Clear();
      ReferenceWithPropsExists = false;
      // Local state is reset before the base view is cleared.
      base.ClearView();
    }

    /// <summary>
    /// Retrieves the collection that is used for viewing all the file's references.
    /// </summary>
    /// <returns>Returns a collection used for viewing purposes.</returns>
    protected override ICollection<IPluginViewData> GetDataSource()
    {
      return (from x in ComposedReferences
              select (IPluginViewData) x).ToList();
    }
    #endregion Private Members

    #region Protected Members
    /// <summary>
    /// Method to update all the references.
    /// </summary>
    /// <returns></returns>
    protected override async Task OnSaveAllItems()
    {
      await DoSaveFileReferences(ComposedReferences);
    }

    /// <summary>
    /// Method to update all edited references.
    /// </summary>
    /// <returns></returns>
    protected override async Task OnSaveAllEditedItems()
    {
      // Only rows edited through the dialog carry QueueForUpdate, so this saves just those rows.
      await DoSaveFileReferences(ComposedReferences.Where(x => x.Status == StatusEnum.QueueForUpdate));
    }

    /// <summary>
    /// Method to update all the references that are selected.
    /// </summary>
    /// <returns></returns>
    protected override async Task OnSaveAllSelectedItems()
    {
      await DoSaveFileReferences(ComposedReferences.Where(x => x.IsSelected));
    }

    /// <summary>
    /// Method to update the view.
    /// </summary>
    protected override void UpdateView()
    {
      bool hasProperties = false;
      // The loop stops at the first row that has properties. Each row's Properties must be
      // non-null here.
      foreach (ComposedReference item in ComposedReferences)
      {
        if (item.Properties.Count > 0)
        {
          hasProperties = true;
          break;
        }
      }
      ReferenceWithPropsExists = hasProperties;
      base.UpdateView();
    }
    #endregion Protected Members
  }
}
