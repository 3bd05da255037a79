/*
 * Model for a reference tree node, like FileReferenceExt but identified by one integer RefId. It
 * uses a nullable Guid as the provider id and has no cached or highlight flags. Children are
 * attached through UpdateChild, which also rolls up the child's total reference count. The child's
 * Parent is not set there, so callers set it separately. AddPath keeps Path and FileName in step,
 * and ShowFileName chooses which of the two RefPathText shows.
 */
using JALVIREX.PresentationFramework.ComponentModel;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Core.Data;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autodesk.PresentationCore.ComponentModel;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Models
{
    public class FileReferenceInfo : ModelBase
    {
        private string m_Path;
        private bool m_ShowFileName;
        private bool m_CanUpdate;
        #region Properties

        public ICommand OpenRefItemException { get; set; }
        public int RefId { get; private set; }
        public StatusEnum Status { get; set; }
        public string Exception { get; set; }
        public string OperationProviderName { get; set; }
        public Guid? OperationProviderId { get; set; }
        public int LinkedRefId { get; set; }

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
                // RefPathText is derived from this flag, so its change is raised here.
                FirePropertyChanged("RefPathText");
            }
        }

        public string RefPathText => ShowFileName ? FileName : Path;

        public bool CanUpdate
        {
            get
            {
                return m_CanUpdate;
            }

            // Like FileReferenceExt.CanUpdate, this setter stores the value without raising a
            // notification.
            set
            {
                if (!m_CanUpdate.Equals(value))
                {
                    m_CanUpdate = value;
                }
            }
        }

        /// <summary>
        /// Only RepeatedFound counts, so a RepeatedNotFound node is not treated as repeated here.
        /// </summary>
        public bool Repeated => Status == StatusEnum.RepeatedFound;


        public int TotalRefs_Direct { get; set; }
        public int TotalUniqueRefs_Direct { get; set; }
        public int TotalCommonRefs_Direct { get; set; }
        public int TotalFailures_Direct { get; set; }
        public int TotalRefs_All { get; set; }
        public int TotalUniqueRefs_All { get; set; }
        public int TotalCommonRefs_All { get; set; }
        public int TotalFailures_All { get; set; }
        public FileReferenceInfo Parent { get; set; }
        public List<FileReferenceInfo> Children { get; private set; }

        #endregion

        #region Constructors

        public FileReferenceInfo(int refId, string path)
        {
            Children = new List<FileReferenceInfo>();
            RefId = refId;            
            OpenRefItemException = new RelayCommand(OnOpenRefItemException);
            Status = StatusEnum.Ok;
            AddPath(path);
        }

        #endregion

        /// <summary>
        /// Only TotalRefs_All is summed, and the other totals are left unchanged. Example: a parent
        /// at 2 gaining a child at 3 becomes 5. The sum is taken once, so later changes to the
        /// child's total are not reflected. Adding the same child twice counts it twice.
        /// </summary>
        public void UpdateChild(FileReferenceInfo childInfo)
        {
            Children.Add(childInfo);
            TotalRefs_All += childInfo.TotalRefs_All;
        }

        public void AddPath(string path)
        {
            Path = path;
            try
            {
                // If GetFileName throws, the error message is stored as FileName instead of
                // failing.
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
                // Shows the node's stored exception text. Any failure doing so goes to
                // HandleException.
                MessageBoxService.ShowError(Exception);
            }
            catch(Exception e)
            {
                HandleException(e);
            }
        }

        public override string ToString()
        {
            return $"Ref Id: {RefId}, Path: {Path}, Provider: {OperationProviderName}";
        }
    }
}
