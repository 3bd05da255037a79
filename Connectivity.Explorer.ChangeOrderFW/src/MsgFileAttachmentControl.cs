/*
 * Wraps one FileAttachmentAndViewMarkupControl and forwards most of its properties and methods
 * straight to it, adding change-order comment handling around new markups. The constructor turns
 * off adding files, pinning and markup in the inner control, and callers turn them back on through
 * EnableAddFilesAndPinning and EnableMarkup. Once Load has wired the inner control's events, each
 * new markup file's path goes into NewMarkupList. Unless the current message is new, a comment
 * dialog also opens, and its result is posted to MsgBoard with the markup attached. Changing the
 * focused row can move the markup folder, and leaving the control prompts to save the viewed file.
 */
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class MsgFileAttachmentControl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Re-raised when the inner viewer reports an Escape key, so a hosting form can react.
        /// </summary>
        public delegate void EscInViewer();
        public event EscInViewer escInViewer;

        private System.ComponentModel.Container components;
        private Message m_message;
        private MessageBoard m_msgBoard;
        private string m_serviceName;

        /// <summary>
        /// When true, the next Populate runs RePopulate on the inner control instead of Populate
        /// and then clears the flag.
        /// </summary>
        private bool m_needRepopulate;

        /// <summary>
        /// Holds full paths of markup files created since the caller last called
        /// ClearNewMarkupList.
        /// </summary>
        private ArrayList m_newMarkupList = new ArrayList();
        /// <summary>
        /// Null until SetCOMarkupFolderConfiguration is called. The focus-change handler compares
        /// it with MappedMarkupFolder.
        /// </summary>
        private ChangeOrderMarkupFolderConfig m_markupFolderConfiguration;
        private FileAttachmentAndViewMarkupControl m_fileAndViewControl;
        /// <summary>
        /// Set only by EnableFileAssociatedItems and read by SetFiles, so it must be enabled before
        /// SetFiles for the property provider to support associated items.
        /// </summary>
        private bool m_supportFileAssocItems;



        #region Public Properties
        public List<long> AssociatedFileIdList
        {
            get
            {
                return m_fileAndViewControl.AssociatedFileIdList;
            }
            set
            {
                m_fileAndViewControl.AssociatedFileIdList = value;
            }
        }

        public FileAttachmentAndViewMarkupControl FileAndViewControl
        {
            get
            {
                return m_fileAndViewControl;
            }
        }

        public MessageBoard MsgBoard
        {
            get
            {
                return m_msgBoard;
            }
            set
            {
                m_msgBoard = value;
            }
        }

        public Message CurrentMessage
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        /// <summary>
        /// Passed to every comment dialog opened for a new markup.
        /// </summary>
        public ChangeOrder CurrentCO
        {
            get;
            set;
        }

        public string ObjectNumber
        {
            get
            {
                return m_fileAndViewControl.ObjectNumber;
            }
            set
            {
                m_fileAndViewControl.ObjectNumber = value;
            }
        }

        public ICustomizer Customizer
        {
            get
            {
                return m_fileAndViewControl.Customizer;
            }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get
            {
                return m_fileAndViewControl.DefaultProviderSet;
            }
        }

        public bool EnableExplorerObjectMenus
        {
            get
            {
                return m_fileAndViewControl.EnableExplorerObjectMenus;
            }
            set
            {
                m_fileAndViewControl.EnableExplorerObjectMenus = value;
            }
        }

        public bool EnableCustomizedContextMenu
        {
            get
            {
                return m_fileAndViewControl.EnableCustomizedContextMenu;
            }
            set
            {
                m_fileAndViewControl.EnableCustomizedContextMenu = value;
            }
        }

        public string ServiceName
        {
            get
            {
                return m_serviceName;
            }
            set
            {
                m_serviceName = value;
                // Pushed to the inner control at once, so the two service names stay the same.
                m_fileAndViewControl.ServiceName = m_serviceName;
            }
        }

        public bool NeedRepopulate
        {
            get
            {
                return m_needRepopulate;
            }
            set
            {
                m_needRepopulate = value;
            }
        }

        public ArrayList NewMarkupList
        {
            get
            {
                return m_newMarkupList;
            }
        }

        public void SetExecuteDefaultCmdOnDblClk(bool executeDefaultCmdOnDblClk)
        {
            m_fileAndViewControl.SetExecuteDefaultCmdOnDblClk(executeDefaultCmdOnDblClk);
        }

        public void SetMarkupFolder(Folder markupFolder)
        {
            m_fileAndViewControl.SetMarkupFolder(markupFolder);
        }

        public void SetCOMarkupFolderConfiguration(ChangeOrderMarkupFolderConfig coMarkupFolderConfig)
        {
            m_markupFolderConfiguration = coMarkupFolderConfig;
        }

        public void SetFiles(
            Dictionary<string,Dictionary<global::Connectivity.Services.Document.File, bool>> PinnedList)
        {
            m_fileAndViewControl.SetFiles(PinnedList);
            // The dictionary must contain a "default" entry, or the indexer throws
            // KeyNotFoundException. Only that entry feeds the provider, which is made read-only.
            PinnedFileVersionObjectTypePropertyProvider provider = new PinnedFileVersionObjectTypePropertyProvider(PinnedList["default"],
                 false, m_supportFileAssocItems);
            provider.ReadOnly  = true;
            m_fileAndViewControl.PropertyProvider = provider;
        }

        public void EnableAddFilesAndPinning(bool bEnable, bool supportAuxFiles, bool supportPinning)
        {
            m_fileAndViewControl.EnableAddFilesAndPinning(bEnable, supportAuxFiles, supportPinning);
        }

        public void EnableMarkup(bool bEnable)
        {
            m_fileAndViewControl.EnableMarkup(bEnable);
        }

        public void EnableFileAssociatedItems()
        {
            m_fileAndViewControl.EnableHotCell();
            Dictionary<string, IHotCellHandler> hotCellHandlers = new Dictionary<string, IHotCellHandler>();
            // Registers the handler that serves hot cells keyed "ItemLinked".
            hotCellHandlers["ItemLinked"] = new FileAssociatedItemsHotCellHandler();
            m_fileAndViewControl.FileAttachmentControl.Register(hotCellHandlers);
            m_supportFileAssocItems = true;
            m_fileAndViewControl.EnableTabControl();
        }

        /// <summary>
        /// Clear the new markup list.
        /// </summary>
        public void ClearNewMarkupList()
        {
            m_newMarkupList.Clear();
        }

        public void Populate()
        {
            // Runs a full RePopulate only once per request; after that, calls fall back to a plain
            // Populate.
            if (NeedRepopulate)
            {
                m_fileAndViewControl.RePopulate();
                NeedRepopulate = false;
            }
            else
            {
                m_fileAndViewControl.Populate();
            }
            PerformanceLoggingUtil.LogPerformanceMessage("MsgFileAttachmentControl_Populate_Finished");
        }

        

        public bool IsClosingParentForm
        {
            set
            {
               // Set-only. The value is ignored while the inner viewer control does not exist.
               if (m_fileAndViewControl.FileViewMarkupControl != null)
                {
                    m_fileAndViewControl.FileViewMarkupControl.IsClosingParentForm = value;
                }
            }
        }

        public void Clear()
        {
            // Clears the content first and then resets the dirty state, so an emptied control does
            // not count as unsaved.
            m_fileAndViewControl.Clear();
            m_fileAndViewControl.ClearDirty();
        }

        public List<FileVersionAndPin> GetFileNumbersAndPins()
        {
            return m_fileAndViewControl.GetFileNumbersAndPins();
        }

        public void SetAuxFiles(List<FileVersion> files)
        {
            m_fileAndViewControl.SetAuxFiles(files);
        }
        

        public void SetAuxInsertBottomRightControl(Control control)
        {
            m_fileAndViewControl.InsertBottomRightControl(control);
        }

        public bool IsDirty()
        {
            return m_fileAndViewControl.IsDirty();
        }

        public bool IsLastFileSaved()
        {
            return m_fileAndViewControl.IsLastFileSaved();
        }

        public bool FileCloaked()
        {
            return m_fileAndViewControl.FileCloaked();
        }

        public void ClearDirty()
        {
            m_fileAndViewControl.ClearDirty();
        }

        public void Save()
        {
            m_fileAndViewControl.SaveFile();
        }
        #endregion
        public void SetAuxFilesTitle(string title)
        {
            m_fileAndViewControl.SetAuxFilesTitle(title);
        }

        public void SetAuxFilesBtnText(string btnText)
        {
            m_fileAndViewControl.SetAuxFilesBtnText(btnText);
        }

        public void Activate()
        {
            // Guarded because the inner control may be missing, for example while the control is
            // being built.
            if (m_fileAndViewControl != null)
            {
                m_fileAndViewControl.Activate();
            }
        }

        public void Deactivate()
        {
            if (m_fileAndViewControl != null)
            {
                m_fileAndViewControl.Deactivate();
            }
        }

        public MsgFileAttachmentControl()
        {
            InitializeComponent();
            // Adding files, pinning and markup start off; the caller must enable them after
            // construction.
            m_fileAndViewControl.EnableAddFilesAndPinning(false, false, false);
            m_fileAndViewControl.EnableMarkup(false);
            // Event wiring waits for Load, when the inner viewer control is used.
            this.Load += MsgFileAttachmentControl_Load;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgFileAttachmentControl));
            this.m_fileAndViewControl = new FileAttachmentAndViewMarkupControl();
            this.SuspendLayout();
            this.m_fileAndViewControl.AssociatedFileIdList = null;
            resources.ApplyResources(this.m_fileAndViewControl, "m_fileAndViewControl");
            this.m_fileAndViewControl.EnableCustomizedContextMenu = false;
            this.m_fileAndViewControl.EnableExplorerObjectMenus = false;
            this.m_fileAndViewControl.Name = "m_fileAndViewControl";
            this.m_fileAndViewControl.ObjectNumber = "";
            this.m_fileAndViewControl.PropertyProvider = null;
            this.m_fileAndViewControl.ServiceName = null;
            this.Controls.Add(this.m_fileAndViewControl);
            this.Name = "MsgFileAttachmentControl";
            resources.ApplyResources(this, "$this");
            this.Leave += new System.EventHandler(this.MsgFileAttachmentControl_Leave);
            this.ResumeLayout(false);

        }

        private void MsgFileAttachmentControl_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so no runtime handlers are attached to the inner controls
            // there.
            if (this.DesignMode ||
                LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            m_fileAndViewControl.FileViewMarkupControl.OnMarkupFileCreated += 
                new FileViewMarkupControl.MarkupFileCreated(m_fileAndViewControl_OnMarkupFileCreated);

            m_fileAndViewControl.FileViewMarkupControl.escInViewer += new FileViewMarkupControl.EscInViewer(OnEscInViewer);
            m_fileAndViewControl.OnFocusedRowChanged += new FileAttachmentAndViewMarkupControl.FocusedRowChanged(m_fileAndViewControl_OnFocusedRowChanged);
        }

        private void m_fileAndViewControl_OnMarkupFileCreated(FileVersion fv)
        {
            // Builds the path from the first parent folder, a '/' and the version name. For
            // example, folder "$/Designs" and name "A.dwf" give "$/Designs/A.dwf".
            string fileNameWithPath = fv.File.ParentFolders[0].FullName + Path.AltDirectorySeparatorChar + fv.Name;
            m_newMarkupList.Add(fileNameWithPath);
        
            // A dialog opens when there is no current message or the current one is already saved.
            // For a message that is still new, the path is only recorded.
            if ((m_message == null) || (!m_message.IsNewMessage))
            {
                CommentActionDialog actionDialog;

                // A saved message opens the dialog in reply mode on that message. Otherwise it
                // opens in add mode with a fresh title.
                if ((m_message != null) && (!m_message.IsNewMessage))
                {
                    actionDialog = new CommentActionDialog(m_message);
                    actionDialog.Owner = ExplorerApp.Application.ExplorerForm;
                    actionDialog.Mode = CommentActionControl.OpenMode.REPLY_MODE;
                    actionDialog.SetChangeOrderInformation(CurrentCO, String.Empty, true);
                }
                else
                {
                    string dialogTitle = Resource.IDS_ADD_COMMENT_TEXT;
                    actionDialog = new CommentActionDialog(dialogTitle, String.Empty, String.Empty);
                    actionDialog.Owner = ExplorerApp.Application.ExplorerForm;
                    actionDialog.Mode = CommentActionControl.OpenMode.ADD_MODE;
                    actionDialog.SetChangeOrderInformation(CurrentCO, String.Empty, true);
                }
                actionDialog.ShowDialog();
            
                // On cancel, no message is posted, but the markup path stays in NewMarkupList.
                if (actionDialog.DialogResult == DialogResult.OK)
                {
                    List<long> markupFileIds = new List<long>();
                    markupFileIds.Add(fv.Id);

                    // Attaches exactly one file: the markup version just created.
                    actionDialog.Message.AttachFileIds = markupFileIds;
                    if ((m_message != null) && (!m_message.IsNewMessage))
                    {
                        MsgBoard.ReplyMessage(m_message, actionDialog.Message);
                    }
                    else
                    {
                        MsgBoard.CreateMessage(actionDialog.Message);
                    }
                    // Marks the board dirty so its owner knows it has unsaved messages.
                    MsgBoard.IsDirty = true;
                    // The email is optional and is added only when the dialog produced one.
                    if (actionDialog.MessageEmail != null)
                    {
                        MsgBoard.AddMessageEmail(actionDialog.MessageEmail);
                    }
                }
            }
        }

        void OnEscInViewer()
        {
            // The null check covers the case with no subscribers, because raising a null event
            // would throw.
            if (escInViewer != null)
            {
                escInViewer();
            }
        }

        #endregion

        private void MsgFileAttachmentControl_Leave(object sender, EventArgs e)
        {
            // Asks whether to save the file in the viewer whenever focus leaves this control.
            m_fileAndViewControl.PromptAndSaveFile();
        }

        
        private void m_fileAndViewControl_OnFocusedRowChanged(global::Connectivity.Services.Document.FileVersion fv)
        {
            // The markup folder follows the focused file's first parent folder only when the
            // mapped-folder configuration is chosen. A null version changes nothing.
            if (fv != null && ChangeOrderMarkupFolderConfig.MappedMarkupFolder == m_markupFolderConfiguration)
            {
                this.SetMarkupFolder(fv.File.ParentFolders[0]);
            }
        }
    }
}
