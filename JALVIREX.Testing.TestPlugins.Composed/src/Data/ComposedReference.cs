/*
 * Wraps a composed file reference as view data for a plugin view, holding its identifier, path,
 * status, description and update flag, and raising change notifications so that derived texts such
 * as the tooltips are refreshed. The client constructor matches each identifier of the composed
 * reference against a list of file references, turns each match's provider name, stored path and
 * metadata into a flat property list, and marks the item updatable if any match supports updates.
 * The copy constructor, Clone and Replace move values between instances and share the property
 * list rather than copying it. A command shows the description as an error and is enabled only
 * while the status is Error.
 */
using JALVIREX.PresentationFramework.Utils;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.Core.Data;
using System.Linq;
using System.Collections.Generic;
using JALVIREX.PresentationFramework.Services;
using Autodesk.PresentationCore;
using Autodesk.PresentationCore.ComponentModel;

namespace JALVIREX.Testing.TestPlugins.Composed.Data
{
  /// <summary>
  /// ComposedReference provide data of status file reference in same path
  /// </summary>
  public class ComposedReference : NotifyPropertyChangedAbstractBase, IPluginViewData
  {
    #region private variable
    /// <summary>
    /// Fixed labels: the first two name the entries added for each matched reference, and the third
    /// replaces the provider name when several identifiers are composed.
    /// </summary>
    private readonly string STORED_PATH = "Stored Path";
    private readonly string PROVIDER_NAME = "Provider Name";
    private readonly string PROVIDER = "Multiple Provider";
    private ComposedFileReference m_coreFileRef = null;

    private string m_RefId = null;
    private string m_Path = null;
    private StatusEnum m_Status = default(StatusEnum);
    private bool m_CanUpdate = default(bool);
    private string m_Description = null;
    private string m_OperationProviderName = null;
    private bool m_IsSelected = default(bool);
    #endregion
    #region public property
    /// <summary>
    /// One entry per provider name, stored path and metadata item of each matched reference, each
    /// tagged with that reference's provider identifier.
    /// </summary>
    public List<ComposedReferenceProperty> Properties { get; private set; }
    public RelayCommand ShowFileReferenceException { get; set; }
    #endregion
    #region public variable
    public string RefId
    {
      get
      {
        if (m_RefId != null)
          return m_RefId;
        return string.Empty;
      }
      set
      {
        ChangeProperty(nameof(RefId), ref m_RefId, ref value);
        FirePropertyChanged("Id");
      }
    }
    
    /// <summary>
    /// Gets the path of the reference
    /// </summary>
    public string Path
    {
      get
      {
        if (m_Path != null)
          return m_Path;
        return string.Empty;
      }
      set
      {
        ChangeProperty(nameof(Path), ref m_Path, ref value);
      }
    }
    
    /// <summary>
    /// Gets the status of the reference
    /// </summary>
    public StatusEnum Status
    {
      get
      {
        return m_Status;
      }
      set
      {
        // Tooltip is built from Status, so it is notified here along with Status itself.
        ChangeProperty(nameof(Status), ref m_Status, ref value);
        FirePropertyChanged(nameof(Status));
        FirePropertyChanged(nameof(Tooltip));
      }
    }
    
    /// <summary>
    /// Gets if the reference can be updated or not
    /// </summary>
    public bool CanUpdate
    {
      get
      {
        return m_CanUpdate;
      }
      internal set
      {
        ChangeProperty(nameof(CanUpdate), ref m_CanUpdate, ref value);
        FirePropertyChanged("CanUpdateIcon");
        FirePropertyChanged(nameof(CanUpdateTooltip));
      }
    }
    
    /// <summary>
    /// Gets the description of the reference
    /// </summary>
    public string Description
    {
      get
      {
        if (m_Description != null)
          return m_Description;
        return string.Empty;
      }
      internal set
      {
        ChangeProperty(nameof(Description), ref m_Description, ref value);
        FirePropertyChanged(nameof(Tooltip));
      }
    }
    
    /// <summary>
    /// Gets the checkbox tooltip
    /// </summary>
    public string Tooltip
    {
      // Example: status Error with description "x" gives "Error - x"; status Complete with a blank
      // description gives null.
      get
      {
        string tooltip = null;


        if (Status != StatusEnum.Complete)
        {
          tooltip = Status.ToString();
        }


        if (!string.IsNullOrWhiteSpace(Description))
        {
          if (!string.IsNullOrEmpty(tooltip))
          {
            tooltip += " - ";
          }

          tooltip += Description;
        }

        return tooltip;
      }
    }
    
    /// <summary>
    /// Gets the Can Update tooltip
    /// </summary>
    public string CanUpdateTooltip
    {
      get
      {
        if (!CanUpdate)
        {
          return "Cannot be updated";
        }

        return "Can be updated";
      }
    }
    
    public string OperationProviderName
    {
      get
      {
        if (m_OperationProviderName != null)
          return m_OperationProviderName;
        return string.Empty;
      }
      internal set
      {
        ChangeProperty(nameof(OperationProviderName), ref m_OperationProviderName, ref value);
      }
    }
    
    public bool IsSelected
    {
      get
      {
        return m_IsSelected;
      }
      set
      {
        ChangeProperty(nameof(IsSelected), ref m_IsSelected, ref value);
      }
    }
    #endregion
    #region public constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="ComposedReference"/> class.
    /// </summary>
    public ComposedReference()
    {
      ShowFileReferenceException = new RelayCommand(OnShowFileReferenceException, CanShowFileReferenceException);

      Properties = new List<ComposedReferenceProperty>();
    }
    
    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="copyRef"></param>
    public ComposedReference(ComposedReference copyRef)
    {
      // The core reference has no property, so the field is copied directly; IsSelected is not
      // copied and starts false.
      m_coreFileRef = copyRef.m_coreFileRef;
      ShowFileReferenceException = new RelayCommand(OnShowFileReferenceException, CanShowFileReferenceException);

      RefId = copyRef.RefId;
      Path = copyRef.Path;
      OperationProviderName = copyRef.OperationProviderName;
      // The same list instance is kept, so entries added through either object are seen by both.
      Properties = copyRef.Properties ?? new List<ComposedReferenceProperty>();
      Status = copyRef.Status;
      CanUpdate = copyRef.CanUpdate;
      Description = copyRef.Description;
    }
    
    /// <summary>
    /// Constructor for client execution
    /// </summary>
    /// <param name="composedRef"></param>
    /// <param name="listRef"></param>
    /// <param name="listPov"></param>
    public ComposedReference(ComposedFileReference composedRef, List<FileReference> listRef, Dictionary<byte[], string> listPov) : this()
    {
      m_coreFileRef = composedRef;

      RefId = composedRef.RefId;
      Path = composedRef.FullPath;

      // With an empty list, CanUpdate stays false, Properties stays empty and
      // OperationProviderName reads as an empty string.
      if (listRef.Count > 0)
      {
        bool canUpdate = false;
        // Every identifier is checked against every reference, so a reference matched by two
        // identifiers adds its properties twice.
        foreach (var composed in m_coreFileRef.ComposedRefId)
        {
          foreach (var reference in listRef)
          {
            if (composed.Equals(reference.RefId))
            {
              // Array keys are compared by content with SequenceEqual, because dictionary lookup
              // on byte arrays would compare references.
              string pov = listPov.Where(x => x.Key.SequenceEqual(reference.OperationProviderId)).FirstOrDefault().Value.ToString();
              // With more than one composed identifier, the shared label is stored instead of a
              // single provider's name.
              OperationProviderName = m_coreFileRef.ComposedRefId.Length > 1 ? PROVIDER : pov;
              Properties.Add(new ComposedReferenceProperty(PROVIDER_NAME, pov, reference.OperationProviderId));

              //Add other property
              Properties.Add(new ComposedReferenceProperty(STORED_PATH, reference.StoredPath, reference.OperationProviderId));
              foreach (var meta in reference.Metadata)
              {
                Properties.Add(new ComposedReferenceProperty(meta.Key, meta.Value, reference.OperationProviderId));
              }
              // The non-short-circuit OR keeps a true once it is set: matches with False and then
              // True leave canUpdate true.
              canUpdate = reference.UpdateSupportType == UpdateSupport.True | canUpdate;
            }
          }
        }
        CanUpdate = canUpdate;
      }
      // Status is set to Complete after any matching, so the tooltip shows only the description.
      Status = StatusEnum.Complete;
    }
    
    /// <summary>
    /// RefId, OperationProviderName and IsSelected are left unchanged, and the other instance's
    /// property list is taken over by reference.
    /// </summary>
    public void Replace(ComposedReference item)
    {
      Path = item.Path;
      Status = item.Status;
      CanUpdate = item.CanUpdate;
      Description = item.Description;
      Properties = item.Properties;
    }
    #endregion
    #region private method
    /// <summary>
    /// Can-execute check of the command, so the error can only be shown while Status is Error.
    /// </summary>
    private bool CanShowFileReferenceException(object param)
    {
      return Status == StatusEnum.Error;
    }

    private void OnShowFileReferenceException(object param)
    {
      // The description is used as the error text.
      MessageBoxService.ShowError(Description);
    }
    #endregion
    #region public method
    /// <summary>
    /// Copy the instance
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      return new ComposedReference(this);
    }
    #endregion
  }
}
