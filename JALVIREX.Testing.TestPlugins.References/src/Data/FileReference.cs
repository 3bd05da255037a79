/*
 * Wraps a service contract file reference as bindable view data for a plugin UI, raising change
 * notifications for each settable property and for the derived Id, Tooltip and CanUpdateTooltip
 * values. Instances are built from a contract reference, refreshed in place from an update result
 * through Replace, or duplicated through the copy constructor, Clone and CloneList. Identity comes
 * from the provider id and RefId alone, so equality and hash codes ignore path, status and
 * properties. Contract metadata is flattened into a list of name and value entries with the stored
 * path appended last. A command lets the user view the description as an error when the file is
 * missing.
 */
using System;
using System.Collections.Generic;

using Autodesk.PresentationCore;
using Autodesk.PresentationCore.ComponentModel;

using JALVIREX.Client.ContractProxies;
using JALVIREX.Client.DataServices;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Core.Data;



namespace JALVIREX.Testing.TestPlugins.References.Data
{
    public class FileReference : NotifyPropertyChangedAbstractBase, IPluginViewData
    {
        /// <summary>
        /// Contract object this reference was built from; the copy constructor passes the same
        /// instance on to the copy.
        /// </summary>
        private Service.Contracts.FileReference m_coreFileRef;

        private string m_RefId;
        public string RefId
        {
            // Null is reported as an empty string, so Id and bindings never see null here.
            get => m_RefId ?? string.Empty;
            set
            {
                ChangeProperty(nameof(RefId), ref m_RefId, ref value);
                // Id is derived from RefId, so listeners of Id are notified as well.
                FirePropertyChanged(nameof(Id));
            }
        }

        private string m_Path;
        public string Path
        {
            get => m_Path ?? string.Empty;
            set
            {
                ChangeProperty(nameof(Path), ref m_Path, ref value);
            }
        }


        private StatusEnum m_Status;
        public StatusEnum Status
        {
            get => m_Status;
            set
            {
                ChangeProperty(nameof(Status), ref m_Status, ref value);
                FirePropertyChanged(nameof(Status));
                // Tooltip includes the status name, so it must be refreshed whenever Status
                // changes.
                FirePropertyChanged(nameof(Tooltip));
            }
        }

        private bool m_CanUpdate;
        public bool CanUpdate
        {
            get => m_CanUpdate;
            internal set
            {
                ChangeProperty(nameof(CanUpdate), ref m_CanUpdate, ref value);
                FirePropertyChanged("CanUpdateIcon");
                FirePropertyChanged(nameof(CanUpdateTooltip));
            }
        }

        private string m_Description;
        public string Description
        {
            get => m_Description ?? string.Empty;
            internal set
            {
                ChangeProperty(nameof(Description), ref m_Description, ref value);
                FirePropertyChanged(nameof(Tooltip));
            }
        }

        public string Tooltip
        {
            get
            {
                // The tooltip joins the status name (left out when OK) and the description with "
                // - ". For example, MISSING with description "Not found" gives "MISSING - Not
                // found". OK with a description gives the description alone, and OK with a blank
                // description gives null.
                string tip = null;
                if (Status != StatusEnum.OK)
                    tip = Status.ToString();

                if (!string.IsNullOrWhiteSpace(Description))
                {
                    if (!string.IsNullOrEmpty(tip))
                        tip += " - ";

                    tip += Description;
                }


                return tip;
            }
        }

        public string CanUpdateTooltip => CanUpdate == true ? "Can be updated" : "Cannot be updated";


        private byte[] m_OperationProviderId;
        public byte[] OperationProviderId
        {
            get => m_OperationProviderId;
            internal set
            {
                ChangeProperty(nameof(OperationProviderId), ref m_OperationProviderId, ref value);
                FirePropertyChanged(nameof(Id));
            }
        }

        private string m_OperationProviderName;
        public string OperationProviderName
        {
            get => m_OperationProviderName ?? string.Empty;
            internal set
            {
                ChangeProperty(nameof(OperationProviderName), ref m_OperationProviderName, ref value);
            }
        }

        /// <summary>
        /// Hex of the provider id bytes joined to RefId. For example, bytes 0A FF and RefId "r1"
        /// give "0A-FF-r1", while a null provider id gives "-r1".
        /// </summary>
        public string Id => $"{(OperationProviderId == null ? string.Empty : BitConverter.ToString(OperationProviderId))}-{RefId}";


        public List<FileReferenceProperty> Properties { get; private set; }

        private bool m_IsSelected;
        public bool IsSelected
        {
            get => m_IsSelected;
            set
            {
                ChangeProperty(nameof(IsSelected), ref m_IsSelected, ref value);
            }
        }

        public RelayCommand ShowFileReferenceException { get; set; }



        /// <summary>
        /// Name of the entry appended after all metadata entries, both in the contract constructor
        /// and in Replace.
        /// </summary>
        private readonly string STORED_PATH = "Stored Path";


        public FileReference()
        {
            // The command can execute only while Status is MISSING, so its availability follows
            // the status.
            ShowFileReferenceException = new RelayCommand(OnShowFileReferenceException, CanShowFileReferenceException);
            Properties = new List<FileReferenceProperty>();
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets up the command and an empty Properties list
        /// first; the body then overwrites every field with the source's current values, so the
        /// copy follows any Replace applied since.
        /// </summary>
        public FileReference(FileReference copyRef) : this()
        {
            m_coreFileRef = copyRef.m_coreFileRef;
            this.RefId = copyRef.RefId;
            this.Path = copyRef.Path;
            this.OperationProviderId = copyRef.OperationProviderId;
            this.OperationProviderName = copyRef.OperationProviderName;
            // A null source list is replaced with an empty one; otherwise the copy holds the same
            // list object as the source.
            this.Properties = copyRef.Properties ?? new List<FileReferenceProperty>();
            // Status must be copied here because the chained constructor leaves it at its default.
            this.Status = copyRef.Status;
            this.CanUpdate = copyRef.CanUpdate;
            this.Description = copyRef.Description;
        }

        public FileReference(Service.Contracts.FileReference fileRef, string providerName) : this()
        {
            // Metadata entries are added first in their given order, then the stored path entry.
            // Status starts as OK, and CanUpdate is true only for ONLINE update support.
            m_coreFileRef = fileRef;
            RefId = fileRef.RefId;
            Path = fileRef.FullPath;
            OperationProviderId = fileRef.OperationProviderId;
            OperationProviderName = providerName;

            if (fileRef.Metadata != null)
            {
                foreach (Service.Contracts.MetaData data in fileRef.Metadata)
                    Properties.Add(new FileReferenceProperty(data.Key, data.Value));
            }
            Properties.Add(new FileReferenceProperty(STORED_PATH, fileRef.StoredPath));
            
            Status = StatusEnum.OK;
            CanUpdate = fileRef.UpdateSupportType == Service.Contracts.UpdateSupport.ONLINE;
        }



        /// <summary>
        /// Create a clone list of the passed references.
        /// </summary>
        /// <param name="refs">References to clone.</param>
        /// <returns>List of new cloned references.</returns>
        public static List<FileReference> CloneList(IEnumerable<FileReference> refs)
        {
            var newList = new List<FileReference>();
            // A null sequence yields an empty list rather than throwing; each element is cloned
            // through the copy constructor.
            if (refs != null)
            {
                foreach (var fileref in refs)
                    newList.Add(fileref.Clone() as FileReference);
            }
            return newList;
        }


        public void Replace(Service.Contracts.UpdatedFileReference updateRef, string providerName)
        {
            // RefId is kept, so identity changes only if the provider id does. All other shown
            // state is overwritten from the update, and Properties becomes a new list, so lists
            // already held by earlier copies stay as they were.
            Path = updateRef.Reference.FullPath;
            OperationProviderId = updateRef.Reference.OperationProviderId;
            OperationProviderName = providerName;
            Status = updateRef.Status;
            CanUpdate = updateRef.Reference.UpdateSupportType == Service.Contracts.UpdateSupport.ONLINE;
            Description = updateRef.Description;
            Properties = new List<FileReferenceProperty>();
            if (updateRef.Reference.Metadata != null)
            {
                foreach (Service.Contracts.MetaData data in updateRef.Reference.Metadata)
                    Properties.Add(new FileReferenceProperty(data.Key, data.Value));
            }
            Properties.Add(new FileReferenceProperty(STORED_PATH, updateRef.Reference.StoredPath));
        }

        private bool CanShowFileReferenceException(object param)
        {
            // Only a MISSING reference offers its error dialog.
            return this.Status == StatusEnum.MISSING;
        }

        private void OnShowFileReferenceException(object param)
        {
            // Shows the description, which Replace takes from the update result.
            MessageBoxService.ShowError(Description);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FileReference))
                return false;

            FileReference copy = (FileReference)obj;
            // Equality rests only on Id, so references with the same provider id and RefId match
            // even when path, status or properties differ.
            return Id.Equals(copy.Id);
        }

        public override int GetHashCode()
        {
            // Hashes the same Id string that Equals compares, keeping the two consistent.
            return Id.GetHashCode();
        }
        public object Clone()
        {
            return new FileReference(this);
        }
    }
}
