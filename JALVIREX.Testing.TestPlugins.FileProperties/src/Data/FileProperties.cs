/*
 * Wraps a file property from the service contracts in a bindable view object, and holds image
 * bytes for thumbnail display. FileProperty copies the service object's fields in its constructors
 * or in Replace, keeps that object for cloning, and raises change notifications so that dependent
 * values such as Description, Tooltip and IsValid are re-read. Status and Exception drive the
 * derived text and decide whether the ShowException command is enabled. The change-image command
 * opens the custom property dialog and writes the dialog's result into Value. ImageData returns a
 * fallback icon when no bytes are set and reports whether real bytes exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Autodesk.Common.Windows.Extensions;
using Autodesk.PresentationCore;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.FileProperties.ViewModels;

namespace JALVIREX.Testing.TestPlugins.FileProperties.Data
{
    public class FileProperty : NotifyPropertyChangedAbstractBase, IPluginViewData
    {
        private string m_name;
        private string m_displayName;
        private object m_value;
        private string m_propDataTypeStr;
        private string m_propId;
        private string m_propSetId;
        private string m_ReadWrite;
        private bool m_canCreateNew;
        private bool m_canRemove;
        private string m_classificationStr;
        private bool m_isDefined;
        private string m_globalKey;
        private object m_tag;
        private string m_OperationProviderId;
        private string m_OperationProviderName;
        private bool m_IsSelected;
        private StatusEnum m_Status;
        private string m_Description;
        private string m_Exception;
        /// <summary>
        /// Service object last copied in by a constructor or by Replace; the copy constructor
        /// rebuilds from it, so Clone reflects this object rather than later edits made to the view
        /// object.
        /// </summary>
        private JALVIREX.Service.Contracts.FileProperty m_coreFileProp;

        /// <summary>
        /// Placed into Value by the constructor when the service value is null, so a missing value
        /// shows as text; it matches the text the Value getter returns while IsSetToNull is true.
        /// </summary>
        private readonly string nullString = "<null>";

        /// <summary>
        /// Both commands are created in the parameterless constructor, which every other
        /// constructor chains to.
        /// </summary>
        public ICommand ChangeImageCommand { get; set; }
        public ICommand ShowException { get; set; }

        //
        // Summary:
        //      Name of the file property (Internal name).
        public string Name
        {
            get { return m_name; }
            internal set
            {
                ChangeProperty<string>(nameof(Name), ref m_name, ref value);
            }
        }
        
        //
        // Summary:
        //      Display name of the file property.
        public string DisplayName
        {
            get { return m_displayName; }
            internal set
            {
                ChangeProperty(nameof(DisplayName), ref m_displayName, ref value);
            }
        }
        
        //
        // Summary:
        //      Value of the file property.
        public object Value
        {
            // While IsSetToNull is true the stored value is hidden, not cleared, so turning the
            // flag off shows m_value again.
            get { return !IsSetToNull ? m_value : "<null>"; }
            // Raises Value on every assignment, even when the same value is assigned again.
            set { m_value = value; FirePropertyChanged(nameof(Value));}
        }
        
        //
        // Summary:
        //      Data type of the file property's value.
        public string PropDataType
        {
            get { return m_propDataTypeStr; }
            internal set
            {
                ChangeProperty(nameof(PropDataType), ref m_propDataTypeStr, ref value);
            }
        }
        
        //
        // Summary:
        //      property id of the file property
        public string PropId
        {
            get { return m_propId; }
            internal set
            {
                ChangeProperty(nameof(PropId), ref m_propId, ref value);
            }
        }
        
        //
        // Summary:
        //      id of the property set that the file property belongs to
        public string PropSetId
        {
            get { return m_propSetId; }
            internal set
            {
                ChangeProperty(nameof(PropSetId), ref m_propSetId, ref value);
            }
        }
        
        //
        // Summary:
        //      Access level of the file property
        public string ReadWrite
        {
            get { return m_ReadWrite; }
            internal set
            {
                ChangeProperty(nameof(ReadWrite), ref m_ReadWrite, ref value);
            }
        }
        
        //
        // Summary:
        //      returns true if the file property can be cloned/created
        public bool CanCreateNew
        {
            get { return m_canCreateNew; }
            internal set
            {
                ChangeProperty(nameof(CanCreateNew), ref m_canCreateNew, ref value);
            }
        }
        
        //
        // Summary:
        //      returns true if the file property can be deleted/removed
        public bool CanRemove
        {
            get { return m_canRemove; }
            internal set
            {
                ChangeProperty(nameof(CanRemove), ref m_canRemove, ref value);
            }
        }
        
        //
        // Summary:
        //      Classification type to which the file property belongs to
        public string Classification
        {
            get { return m_classificationStr; }
            internal set
            {
                ChangeProperty(nameof(Classification), ref m_classificationStr, ref value);
            }
        }
        
        //
        // Summary:
        //      returns true if the file property is defined
        public bool IsDefined
        {
            get { return m_isDefined; }
            internal set
            {
                ChangeProperty(nameof(IsDefined), ref m_isDefined, ref value);
            }
        }
        
        //
        // Summary:
        //      global key of the file property
        public string GlobalKey
        {
            get { return m_globalKey; }
            internal set
            {
                ChangeProperty(nameof(GlobalKey), ref m_globalKey, ref value);
            }
        }
        
        //
        // Summary:
        //      Tag of the file property
        public object Tag
        {
            get { return m_tag; }
            internal set
            {
                ChangeProperty(nameof(Tag), ref m_tag, ref value);
            }
        }
        
        //
        // Summary:
        //      Operation Provider Id, 
        public string OperationProviderId
        {
            get { return m_OperationProviderId; }
            internal set
            {
                ChangeProperty(nameof(OperationProviderId), ref m_OperationProviderId, ref value);
            }
        }
        
        //
        // Summary:
        //      Operation Provider
        public string OperationProviderName
        {
            // A null provider name reads as empty text.
            get { return m_OperationProviderName == null ? string.Empty : m_OperationProviderName; }
            internal set
            {
                ChangeProperty(nameof(OperationProviderName), ref m_OperationProviderName, ref value);
            }
        }
        
        //
        // Summary:
        //      Used by view only
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { ChangeProperty(nameof(IsSelected), ref m_IsSelected, ref value); }
            
        }
        public StatusEnum Status
        {
            get { return m_Status; }
            // Raises only Status; Replace raises Description and Tooltip itself after assigning
            // it.
            set { m_Status = value; FirePropertyChanged(nameof(Status)); }
        }
        
        public string Description
        {
            get
            {
                // In the Error state the exception text leads: Exception "Timeout" with
                // m_Description "Write failed" gives "Timeout - Write failed", and with no
                // description it gives "Timeout"; with no exception it returns m_Description,
                // which can be null here.
                if (Status == StatusEnum.Error)
                {
                    if (!string.IsNullOrWhiteSpace(Exception))
                    {
                        if (!string.IsNullOrWhiteSpace(m_Description))
                        {
                            return $"{Exception} - {m_Description}";
                        }
                        else
                        {
                            return Exception;
                        }
                    }

                    return m_Description;
                }

                // Outside the Error state a null description reads as empty text.
                return m_Description == null ? string.Empty : m_Description;
            }
            internal set
            {
                ChangeProperty(nameof(Description), ref m_Description, ref value);
                // Tooltip is built from Description, so it is raised together with it.
                FirePropertyChanged(nameof(Tooltip));
            }
        }

        public string Tooltip
        {
            get
            {
                string msg = null;
                // Any status other than Success contributes its enum name, so Status Error with
                // Description "Timeout" yields "Error - Timeout"; a Success property with a blank
                // Description yields null.
                if (this.Status != StatusEnum.Success)
                {
                    msg = this.Status.ToString();
                }
                if (!string.IsNullOrWhiteSpace(this.Description))
                {
                    if (!string.IsNullOrEmpty(msg))
                        msg += " - ";
                    msg += this.Description;
                }

                return msg;
            }
        }
        
        public string Exception
        {
            get { return m_Exception; }
            // Also raises IsValid so that views bound to it re-read it.
            set { m_Exception = value; FirePropertyChanged(nameof(Exception)); FirePropertyChanged(nameof(IsValid)); }
        }
        
        public bool IsValid
        {
            // Depends only on Status; Exception text alone does not make the property invalid.
            get { return Status != StatusEnum.Error; }
        }

        #region Constructors

        public FileProperty()
        {
            // ShowException is enabled only while IsValid is false, that is, while Status is
            // Error.
            ShowException = new RelayCommand(OnShowException, CanShowException);
            ChangeImageCommand = new RelayCommand(OnChangeImageCommand);
        }
        
        public FileProperty(JALVIREX.Service.Contracts.FileProperty fileProp, string providerName): this()
        {
            m_coreFileProp = fileProp;
            this.Name = fileProp.Name;
            this.DisplayName = fileProp.DisplayName;
            if (fileProp.Value != null)
            {
                this.Value = fileProp.Value;
            }
            else
            {
                this.Value = nullString;
            }

            // Enum values are stored as their names, and Equals and GetHashCode compare these
            // strings.
            this.PropDataType = fileProp.PropertyDataType.ToString();
            this.Classification = fileProp.Classification.ToString();

            this.PropId = fileProp.PropId;
            this.PropSetId = fileProp.PropSetId;
            this.CanCreateNew = fileProp.CanCreateNew;
            this.CanRemove = fileProp.CanRemove;
            this.ReadWrite = fileProp.ReadWrite.ToString();
            this.GlobalKey = fileProp.GlobalKey;
            this.IsDefined = fileProp.IsDefined;
            this.Tag = fileProp.Tag;
            this.OperationProviderId = fileProp.ProviderId;
            this.OperationProviderName = providerName;
            // Exception is copied before Status is forced to Success, so a freshly wrapped
            // property counts as valid even when the service object carries exception text.
            this.Exception = fileProp.Exception;
            Status = StatusEnum.Success;
        }
        
        /// <summary>
        /// Rebuilds from the stored service object and provider name, so Value and Exception come
        /// from that object rather than from copyRef; only Status is taken from copyRef, and
        /// Description and IsSetToNull start at their defaults.
        /// </summary>
        public FileProperty(FileProperty copyRef) : this(copyRef.m_coreFileProp, copyRef.OperationProviderName)
        {
            Status = copyRef.Status;
        }

        #endregion

        #region Overrides
        
        /// <summary>
        /// Two properties are equal when PropId, PropSetId and PropDataType match; name, value and
        /// status are ignored, so a clone equals its source.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FileProperty))
                return false;

            FileProperty otherCustomProp = (FileProperty)obj;

            return this.PropId.Equals(otherCustomProp.PropId) &&
                this.PropSetId.Equals(otherCustomProp.PropSetId) &&
                this.PropDataType.Equals(otherCustomProp.PropDataType);
        }
        
        public override int GetHashCode()
        {
            // Combines the same three fields that Equals compares, so equal properties hash alike;
            // the sum wraps on overflow in the default unchecked context.
            return this.PropId.GetHashCode() + this.PropSetId.GetHashCode()
                + this.PropDataType.GetHashCode();
        }
        
        //
        // Summary:
        //     Creates a new object that is a copy of the current instance.
        //
        // Returns:
        //     A new object that is a copy of this instance.
        public object Clone()
        {
            return new FileProperty(this);
        }

        #endregion
        #region Functions
        
        //
        // Summary:
        //     Creates List of Cloned objects that from a list passed.
        //
        // Returns:
        //     A List of new cloned object.
        public static List<FileProperty> CloneList(IEnumerable<FileProperty> fileProps)
        {
            var fileProp = new List<FileProperty>();

            // A null sequence yields an empty list, not null; elements are cloned in their
            // original order.
            if (fileProps != null)
            {
                foreach (var prop in fileProps)
                    fileProp.Add(prop.Clone() as FileProperty);
            }

            return fileProp;
        }
        
        public void Replace(JALVIREX.Service.Contracts.UpdatedFileProperty updatedFileProp, string providerName)
        {
            // Swaps in the updated service object so that later clones rebuild from it; Value is
            // not reassigned, so the displayed value stays as it was.
            m_coreFileProp = updatedFileProp.FileProperty;

            this.Name = m_coreFileProp.Name;
            this.DisplayName = m_coreFileProp.DisplayName;

            this.PropDataType = m_coreFileProp.PropertyDataType.ToString();
            this.Classification = m_coreFileProp.Classification.ToString();

            this.PropId = m_coreFileProp.PropId;
            this.PropSetId = m_coreFileProp.PropSetId;
            this.CanCreateNew = m_coreFileProp.CanCreateNew;
            this.CanRemove = m_coreFileProp.CanRemove;
            this.ReadWrite = m_coreFileProp.ReadWrite.ToString();
            this.GlobalKey = m_coreFileProp.GlobalKey;
            this.IsDefined = m_coreFileProp.IsDefined;
            this.Tag = m_coreFileProp.Tag;
            this.OperationProviderId = m_coreFileProp.ProviderId;
            this.OperationProviderName = providerName;

            this.Description = updatedFileProp.Description;

            // Set after Description and before Status; Description and Tooltip are raised again
            // once both have changed.
            this.Exception = updatedFileProp.Exception;
            Status = updatedFileProp.Status;
            FirePropertyChanged(nameof(Description));
            FirePropertyChanged(nameof(Tooltip));
        }


        #endregion

        #region Command Executions
        
        private bool CanShowException(object param)
        {
            return !IsValid;
        }
        private void OnShowException(object param)
        {
            // Shows the stored exception text; the command is enabled only while Status is Error.
            MessageBoxService.ShowError(Exception);
        }

        private void OnChangeImageCommand(object param)
        {
            // Opens the dialog in image-edit mode, with the byte-array type preset and the current
            // display name.
            var createCustomPropertyViewModel = new CreateCustomPropertyViewModel(CustomPropertyOpenMode.ImageEdit);
            createCustomPropertyViewModel.DisplayName = this.DisplayName;
            createCustomPropertyViewModel.DataType = DataTypeEnum.ByteArray;
            bool res = FilePropertiesViewModel.ShowCreateCustomPropertyDialog(createCustomPropertyViewModel, "Edit Custom Property", WindowsManager.Instance.AppMainWindow);
            // When the dialog returns false, Value is left unchanged.
            if (!res)
                return;
            var objectValue = FilePropertiesViewModel.GetCustomPropertyValue(createCustomPropertyViewModel);
            // Assigning through the setter raises Value; IsSetToNull is not cleared, so the
            // placeholder still shows while that flag is true.
            this.Value = objectValue;
        }

        #endregion

        private bool m_IsSetToNull = false;
        public bool IsSetToNull
        {
            get { return m_IsSetToNull; }
            // Raises Value too, because the Value getter switches between the stored value and the
            // placeholder on this flag.
            set{ m_IsSetToNull = value;
                FirePropertyChanged(nameof(IsSetToNull));
                FirePropertyChanged(nameof(Value));
            }
            
        }
    }
    
    public class ImageData : NotifyPropertyChangedAbstractBase
    {
        private byte[] m_data = null;

        public byte[] Data
        {
            get 
            { 
                // With no bytes set, bindings get the missing-file icon's bytes;
                // IsThumbnailAvailable checks m_data instead, so it can tell real data from this
                // fallback.
                return m_data ?? Resource.MissingFileIcon.ToByteArray();
            }
            set
            {
                m_data = value;
                FirePropertyChanged(nameof(Data));
                // IsThumbnailAvailable is derived from m_data, so it is raised on every change.
                FirePropertyChanged(nameof(IsThumbnailAvailable));
            }
        }

        private string m_imageSource;
        public string ImageSource
        {
            get
            {
                // With no bytes set, a fixed message replaces whatever source text was assigned.
                if (m_data == null)
                    return "Thumbnail not available";

                return m_imageSource;
            }
            set
            {
                m_imageSource = value;
                FirePropertyChanged(nameof(ImageSource));
            }
        }

        public bool IsThumbnailAvailable
        {
            get 
            {
                return m_data != null;
            }
        }

        
        public ImageData(byte[] data, string imageSource)
        {
            this.Data = data;
            this.ImageSource = imageSource;
        }
    }
}
