/*
 * Model for one node of a reference tree. It holds a path with its derived file name, a status,
 * provider details, a parent link, a child list and eight direct and total counters that outside
 * code sets. The constructor stores both ids, defaults the status to Ok, sets the path and wires a
 * command that shows the stored exception text in an error dialog. Display flags raise change
 * notifications through ModelBase so bound views refresh. Parent and Children are plain properties
 * that this class never links together, so callers must set both sides.
 */
using JALVIREX.PresentationFramework.ComponentModel;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Core.Data;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework.Utils;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Models
{
    public class FileReferenceExt : ModelBase
    {
        private string m_Path;
        private bool m_ShowFileName;
        private bool m_HighlightRefPathText;
        private bool m_CanUpdate;
        private bool m_Cached;

        public ICommand OpenRefItemException { get; set; }
        public int InternalId { get; private set; }
        public string RefId { get; private set; }
        public StatusEnum Status { get; set; }
        public string Exception { get; set; }
        public string OperationProviderName { get; set; }
        public byte[] OperationProviderId { get; set; }
        public int LinkedRefId { get; set; }
        public TimeSpan TotalProviderTime { get; set; }

        /// <summary>
        /// A node with no parent reports 0, so 0 reads as "no parent" only while no real node uses
        /// InternalId 0.
        /// </summary>
        public int ParentInternalId
        {
            get
            {
                if (Parent != null)
                    return Parent.InternalId;
                else
                    return 0;
            }
        }

        public string Path
        {
            get
            {
                return m_Path;
            }
            private set
            {
                m_Path = value;
            }
        }

        public string FileName { get; private set; }

        public bool ShowFileName
        {
            get
            {
                return m_ShowFileName;
            }
            set
            {
                m_ShowFileName = value;
                // The notification names RefPathText, not ShowFileName, because RefPathText is
                // derived from this flag and has no setter to raise its own change.
                FirePropertyChanged("RefPathText");
            }
        }

        public bool HighlightRefPathText
        {
            get
            {
                return m_HighlightRefPathText;
            }
            set
            {
                m_HighlightRefPathText = value;
                FirePropertyChanged("HighlightRefPathText");
            }
        }

        /// <summary>
        /// Example: with Path C:\a\b.dwg and ShowFileName true this returns b.dwg; with the flag
        /// false it returns the full path.
        /// </summary>
        public string RefPathText => ShowFileName ? FileName : Path;

        public bool CanUpdate
        {
            get
            {
                return m_CanUpdate;
            }

            // This setter raises no change notification, so bindings do not see updates to
            // CanUpdate.
            set
            {
                if (!m_CanUpdate.Equals(value))
                {
                    m_CanUpdate = value;
                }
            }
        }

        /// <summary>
        /// Both repeated statuses count here, whereas FileReferenceInfo.Repeated checks only
        /// RepeatedFound.
        /// </summary>
        public bool Repeated => Status == StatusEnum.RepeatedFound || Status == StatusEnum.RepeatedNotFound;

        public bool IsCached
        {
            get
            {
                return m_Cached;
            }

            set
            {
                m_Cached = value;
                FirePropertyChanged("IsCached");
            }
        }

        public int TotalRefs_Direct { get; set; }
        public int TotalUniqueRefs_Direct { get; set; }
        public int TotalCommonRefs_Direct { get; set; }
        public int TotalFailures_Direct { get; set; }
        public int TotalRefs_All { get; set; }
        public int TotalUniqueRefs_All { get; set; }
        public int TotalCommonRefs_All { get; set; }
        public int TotalFailures_All { get; set; }
        public FileReferenceExt Parent { get; set; }
        public List<FileReferenceExt> Children { get; private set; }

        /// <summary>
        /// The integer refId becomes InternalId and the string fileRefId becomes RefId.
        /// </summary>
        public FileReferenceExt(int refId, string fileRefId, string path)
        {
            Children = new List<FileReferenceExt>();
            InternalId = refId;
            RefId = fileRefId;
            OpenRefItemException = new RelayCommand(OnOpenRefItemException);
            Status = StatusEnum.Ok;
            AddPath(path);
        }

        public void AddPath(string path)
        {
            Path = path;
            try
            {
                // GetFileName can throw for a path with invalid characters. The message is then
                // kept as the file name so construction still succeeds. A null path gives a null
                // FileName.
                FileName = System.IO.Path.GetFileName(Path);
            }
            catch (Exception e)
            {
                FileName = "Error : " + e.Message;
            }
        }

        private void OnOpenRefItemException(object param)
        {
            try
            {
                // Any error raised while showing the dialog goes to HandleException instead of
                // escaping the command.
                MessageBoxService.ShowError(Exception);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public override string ToString()
        {
            // The text uses the string RefId, not InternalId.
            return $"Ref Id: {RefId}, Path: {Path}, Provider: {OperationProviderName}";
        }
    }
}
