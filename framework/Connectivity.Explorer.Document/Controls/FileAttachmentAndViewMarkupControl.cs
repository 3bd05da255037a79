/*
 * Pairs a grid of an object's attached file versions with a set of tab pages that show the focused
 * file. The holder fills m_pinnedFiles through SetFiles, then calls Populate to push the "default"
 * list into FileAttachmentControl. Focus changes from that grid go to every tab page implementing
 * IViewFileHandler, and navigations go to the first INavigateObjectHandler page. The tab pages are
 * built once, on the first call of SetMarkupFolder, EnableMarkup or EnableTabControl, from
 * TabManager's registrations for this type. Add, Remove and the auxiliary-files dialog all go
 * through FileAttachmentControl, and they set the dirty flag only when the holder took at least
 * one file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using DevExpress.XtraTab;
using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The files attached to an object (left) and, for the focused file, the tab pages registered
    /// for this control with TabManager (right: the viewer, associated items, …). Adding and
    /// removing files, pinning and the auxiliary files (markups) are switched on by the holder.
    /// </summary>
    public class FileAttachmentAndViewMarkupControl : UserControl
    {
        /// <summary>
        /// Raised after the tab pages have been told of a new focus; the argument is null when no
        /// file row is focused.
        /// </summary>
        public delegate void FocusedRowChanged(FileVersion fileVersion);

        private readonly SplitContainer m_split = new SplitContainer();
        private readonly FileAttachmentControl m_fileAttachmentControl = new FileAttachmentControl();
        private readonly XtraTabControl m_tabControl = new XtraTabControl();
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();
        private readonly Button m_addButton = new Button();
        private readonly Button m_removeButton = new Button();
        private readonly Button m_auxButton = new Button();
        /// <summary>
        /// Every control created for a tab page, in TabManager order; focus, activation, clearing
        /// and navigation are all dispatched by walking this list.
        /// </summary>
        private readonly List<Control> m_tabPageControls = new List<Control>();
        /// <summary>
        /// List name, then file, then whether that file is pinned. Only the "default" list is read,
        /// by Populate for the rows and by GetFileNumbersAndPins for the pin flags.
        /// </summary>
        private Dictionary<string, Dictionary<File, bool>> m_pinnedFiles = new Dictionary<string, Dictionary<File, bool>>();
        private List<FileVersion> m_auxFiles = new List<FileVersion>();
        private string m_auxFilesTitle;
        private FileViewMarkupControl m_fileViewMarkupControl;
        private bool m_tabsCreated;
        /// <summary>
        /// Set only by Add, Remove and the auxiliary dialog when at least one file changed; only
        /// ClearDirty resets it, and Clear does not.
        /// </summary>
        private bool m_dirty;
        private bool m_supportPinning;

        public event FocusedRowChanged OnFocusedRowChanged;

        public event EventHandler<TabPageControlCreatedEventAgrs> OnTabPageControlCreated;

        public FileAttachmentAndViewMarkupControl()
        {
            m_split.Dock = DockStyle.Fill;
            m_fileAttachmentControl.Dock = DockStyle.Fill;
            m_tabControl.Dock = DockStyle.Fill;
            m_split.Panel1.Controls.Add(m_fileAttachmentControl);
            m_split.Panel2.Controls.Add(m_tabControl);
            // The tab side stays hidden until EnableTabControl opens it, even if the pages were
            // already built by EnableMarkup or SetMarkupFolder.
            m_split.Panel2Collapsed = true;
            m_buttons.Dock = DockStyle.Bottom;
            m_buttons.AutoSize = true;
            m_buttons.FlowDirection = FlowDirection.RightToLeft;
            m_addButton.Text = "Add...";
            m_removeButton.Text = "Remove";
            m_auxButton.Visible = false;
            m_addButton.Click += (sender, e) => AddFiles();
            m_removeButton.Click += (sender, e) =>
            {
                if (m_fileAttachmentControl.DetachSelectedFiles().Count > 0)
                    m_dirty = true;
            };
            m_auxButton.Click += (sender, e) => ShowAuxFiles();
            // With RightToLeft flow the first control added sits at the right edge, so the buttons
            // read, from the right, Remove, Add..., then the auxiliary button.
            m_buttons.Controls.AddRange(new Control[] { m_removeButton, m_addButton, m_auxButton });
            Controls.Add(m_split);
            Controls.Add(m_buttons);
            // Add, Remove and the auxiliary button start hidden and pinning starts off until the
            // holder opts in.
            EnableAddFilesAndPinning(false, false, false);
            m_fileAttachmentControl.FocusedFileChanged += OnFocusedFileChanged;
            m_fileAttachmentControl.Navigated += OnNavigated;
        }

        public FileAttachmentControl FileAttachmentControl
        {
            get { return m_fileAttachmentControl; }
        }

        /// <summary> The viewer page once the tab pages are made; null before. </summary>
        public FileViewMarkupControl FileViewMarkupControl
        {
            get { return m_fileViewMarkupControl; }
        }

        /// <summary> The version ids of the files attached (as the holder saved them). </summary>
        public List<long> AssociatedFileIdList { get; set; }

        /// <summary> The number of the object the files are attached to. </summary>
        public string ObjectNumber { get; set; }

        public string ServiceName { get; set; }

        public bool EnableCustomizedContextMenu { get; set; }

        public bool EnableExplorerObjectMenus
        {
            get { return m_fileAttachmentControl.Driver.EnableExplorerObjectMenus; }
            set { m_fileAttachmentControl.Driver.EnableExplorerObjectMenus = value; }
        }

        public ICustomizer Customizer
        {
            get { return m_fileAttachmentControl.Driver.Customizer; }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get { return m_fileAttachmentControl.Driver.DefaultProviderSet; }
        }

        public PropertyProvider PropertyProvider
        {
            get { return m_fileAttachmentControl.Driver.PropertyProvider; }
            set
            {
                // A null provider is ignored rather than clearing the context; ServiceName is
                // passed along, so it has to be set before this property.
                if (value != null)
                    m_fileAttachmentControl.Driver.SetContext(value, ServiceName, false);
            }
        }

        /// <summary> Whether the viewer shows the watermark of the files (as the item settings ask). </summary>
        public bool ShowWatermark { get; private set; }

        public void SetShowWatermark(bool showWatermark)
        {
            ShowWatermark = showWatermark;
        }

        public void SetExecuteDefaultCmdOnDblClk(bool executeDefaultCmdOnDblClk)
        {
            m_fileAttachmentControl.Driver.ExecuteDefaultCommandOnDblClk = executeDefaultCmdOnDblClk;
        }

        public void SetMarkupFolder(Folder markupFolder)
        {
            // Builds the pages if needed; if none of the registered pages is a
            // FileViewMarkupControl, the folder is dropped without notice.
            EnsureTabPages();
            if (m_fileViewMarkupControl != null)
                m_fileViewMarkupControl.SetMarkupFolder(markupFolder);
        }

        /// <summary> The files to show, by list ("default" holds the attached files and whether each is pinned). </summary>
        public void SetFiles(Dictionary<string, Dictionary<File, bool>> pinnedFiles)
        {
            // A null argument becomes an empty map, so Populate and GetFileNumbersAndPins never
            // see null.
            m_pinnedFiles = pinnedFiles ?? new Dictionary<string, Dictionary<File, bool>>();
        }

        public void EnableAddFilesAndPinning(bool enable, bool supportAuxFiles, bool supportPinning)
        {
            // One switch governs both Add and Remove, so a holder cannot offer one without the
            // other.
            m_addButton.Visible = enable;
            m_removeButton.Visible = enable;
            m_auxButton.Visible = supportAuxFiles;
            m_supportPinning = supportPinning;
        }

        public void EnableMarkup(bool enable)
        {
            EnsureTabPages();
            if (m_fileViewMarkupControl != null)
                m_fileViewMarkupControl.EnableMarkup(enable);
        }

        /// <summary> Turns on the hot cells of the file grid (the handlers come through FileAttachmentControl.Register). </summary>
        public void EnableHotCell()
        {
            HotCellsEnabled = true;
        }

        public bool HotCellsEnabled { get; private set; }

        /// <summary> Shows the tab pages beside the file list. </summary>
        public void EnableTabControl()
        {
            EnsureTabPages();
            m_split.Panel2Collapsed = false;
        }

        /// <summary> Whether the files shown are read; false makes the next Populate read them as new. </summary>
        public bool Initialed { get; private set; }

        public void SetInitialed(bool initialed)
        {
            Initialed = initialed;
        }

        public void Populate()
        {
            // Marked read before the rows are set, so a reader during SetFileVersions already sees
            // true.
            Initialed = true;
            Dictionary<File, bool> files;
            // A missing "default" list shows an empty grid rather than failing.
            if (!m_pinnedFiles.TryGetValue("default", out files))
                files = new Dictionary<File, bool>();
            // Only the files are shown here; their pin flags stay in m_pinnedFiles and are applied
            // later by GetFileNumbersAndPins.
            m_fileAttachmentControl.SetFileVersions(files.Keys.Select(f => new FileVersion(f)));
        }

        /// <summary> Reads the files again (after the records changed) and shows them. </summary>
        public void RePopulate()
        {
            Populate();
        }

        public void Clear()
        {
            // Drops the holder's lists and the rows, then tells each viewing page to show nothing;
            // the dirty and Initialed flags are left as they were.
            m_pinnedFiles = new Dictionary<string, Dictionary<File, bool>>();
            m_auxFiles = new List<FileVersion>();
            m_fileAttachmentControl.SetFileVersions(new FileVersion[0]);
            foreach (IViewFileHandler handler in m_tabPageControls.OfType<IViewFileHandler>())
                handler.ViewFile(null);
        }

        public bool IsDirty()
        {
            return m_dirty;
        }

        public void ClearDirty()
        {
            m_dirty = false;
        }

        /// <summary> The files shown, each with whether it is pinned to its version. </summary>
        public List<FileVersionAndPin> GetFileNumbersAndPins()
        {
            Dictionary<File, bool> pins;
            m_pinnedFiles.TryGetValue("default", out pins);
            // A row is reported pinned only if pinning is on, the "default" list exists, holds the
            // row's File and maps it to true. A file just added through Add... is not in that
            // list, so it comes back unpinned even when pinning is on.
            return m_fileAttachmentControl.GetFileVersions().ConvertAll(fv =>
                new FileVersionAndPin(fv, m_supportPinning && pins != null && pins.ContainsKey(fv.File) && pins[fv.File]));
        }

        public void SetAuxFiles(List<FileVersion> files)
        {
            m_auxFiles = files ?? new List<FileVersion>();
        }

        public void SetAuxFilesTitle(string title)
        {
            m_auxFilesTitle = title;
        }

        public void SetAuxFilesBtnText(string btnText)
        {
            m_auxButton.Text = btnText;
        }

        public void InsertBottomRightControl(Control control)
        {
            m_buttons.Controls.Add(control);
            // Index 0 is laid out first, which under RightToLeft flow is the rightmost slot, to
            // the right of Remove.
            m_buttons.Controls.SetChildIndex(control, 0);
        }

        /// <summary> Whether the markup last made in the viewer is saved (the viewer stand-in keeps none unsaved). </summary>
        public bool IsLastFileSaved()
        {
            return true;
        }

        /// <summary> Whether a file shown is hidden from the user (cloaked). </summary>
        public bool FileCloaked()
        {
            // True as soon as one shown version is cloaked; false on an empty grid.
            return m_fileAttachmentControl.GetFileVersions().Any(fv => fv.IsCloaked);
        }

        /// <summary> Saves the viewer's markup data. </summary>
        public void SaveFile()
        {
            if (m_fileViewMarkupControl != null)
                m_fileViewMarkupControl.NotifySaveMarkupData();
        }

        /// <summary> Saves the viewer's markup data before the view is left. </summary>
        public void PromptAndSaveFile()
        {
            if (!IsLastFileSaved())
                SaveFile();
        }

        public void Activate()
        {
            foreach (IViewFileHandler handler in m_tabPageControls.OfType<IViewFileHandler>())
                handler.Activate();
        }

        public void Deactivate()
        {
            foreach (IViewFileHandler handler in m_tabPageControls.OfType<IViewFileHandler>())
                handler.Deactivate();
        }

        private void EnsureTabPages()
        {
            // The flag is set before the loop, so a call back into EnableMarkup or SetMarkupFolder
            // from an OnTabPageControlCreated handler returns here instead of building the pages a
            // second time.
            if (m_tabsCreated)
                return;
            m_tabsCreated = true;
            foreach (TabPageDescription description in TabManager.GetTabPages(typeof(FileAttachmentAndViewMarkupControl)))
            {
                // Needs a public parameterless constructor; a registered type that does not yield
                // a Control is skipped and gets no tab.
                Control control = Activator.CreateInstance(description.Type) as Control;
                if (control == null)
                    continue;
                control.Dock = DockStyle.Fill;
                // A TabPageControl supplies its own Label; any other control is titled by its
                // Text.
                XtraTabPage page = new XtraTabPage(control is TabPageControl ? ((TabPageControl)control).Label : control.Text);
                page.Controls.Add(control);
                m_tabControl.TabPages.Add(page);
                m_tabPageControls.Add(control);
                // When several registered pages are viewers, only the first one receives the
                // markup folder, markup switch and save calls.
                if (control is FileViewMarkupControl && m_fileViewMarkupControl == null)
                    m_fileViewMarkupControl = (FileViewMarkupControl)control;
                // Raised once for each page, after it is in the tab control and the lists, so the
                // handler can already reach its parent page.
                OnTabPageControlCreated?.Invoke(this, new TabPageControlCreatedEventAgrs(control));
            }
        }

        private void OnFocusedFileChanged(FileVersion fileVersion)
        {
            // A null focus wraps nothing and so no page is told; pages keep showing the previous
            // file, while OnFocusedRowChanged below still reports null.
            IExplorerObject row = fileVersion == null ? null : new FileVersionExplorerObject(fileVersion);
            foreach (IViewFileHandler handler in m_tabPageControls.OfType<IViewFileHandler>())
            {
                // Each page decides through Visible whether the row concerns it; pages that
                // decline keep their current content.
                if (row != null && handler.Visible(row))
                    handler.ViewFile(row);
            }
            OnFocusedRowChanged?.Invoke(fileVersion);
        }

        private void OnNavigated(IExplorerObject source, IExplorerObject target)
        {
            // Only the first page that can navigate is used: it is selected, given the source file
            // if it also views files, then sent to the target, and the loop stops.
            foreach (Control control in m_tabPageControls)
            {
                INavigateObjectHandler handler = control as INavigateObjectHandler;
                if (handler == null)
                    continue;
                m_tabControl.SelectedTab = (TabPage)control.Parent;
                if (source != null && control is IViewFileHandler)
                    ((IViewFileHandler)control).ViewFile(source);
                handler.NavigateObject(target);
                return;
            }
        }

        private void AddFiles()
        {
            // The picker dialog takes this control's Text as its title and allows several files to
            // be chosen.
            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings { Title = Text, Parent = this, Multiselect = true };
            SelectVaultEntityWrapper.Results results = new SelectVaultEntityWrapper().SelectVaultFiles(settings);
            if (results.Cancelled)
                return;
            // New attachments always start unpinned.
            List<FileVersionAndPin> files = results.SelectedFiles.Select(f => new FileVersionAndPin(new FileVersion(f), false)).ToList();
            // The count is of the files the holder accepted, so a selection the holder rejects
            // entirely leaves the flag unchanged.
            if (m_fileAttachmentControl.AttachFiles(files).Count > 0)
                m_dirty = true;
        }

        /// <summary> Offers the auxiliary files (the holder's own, e.g. the change order's) in a list; the checked ones are attached. </summary>
        private void ShowAuxFiles()
        {
            // The title falls back to the button text when no title was set; the using block
            // disposes the form and its list when it closes.
            using (Form form = new Form { Name = "AuxFilesForm", Text = m_auxFilesTitle ?? m_auxButton.Text, StartPosition = FormStartPosition.CenterParent })
            {
                CheckedListBox list = new CheckedListBox { Name = "m_auxFilesList", Dock = DockStyle.Fill, CheckOnClick = true };
                // Items are added in m_auxFiles order, so each checked index maps straight back to
                // m_auxFiles. Example: with files A, B, C and the last two checked, the indices 1
                // and 2 attach B and C.
                list.Items.AddRange(m_auxFiles.Select(f => (object)f.Name).ToArray());
                Button ok = new Button { Name = "m_okButton", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.AddRange(new Control[] { list, ok });
                form.AcceptButton = ok;
                // Closing the dialog any other way than OK attaches nothing.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                if (m_fileAttachmentControl.AttachFiles(list.CheckedIndices.Cast<int>().Select(i => new FileVersionAndPin(m_auxFiles[i], false)).ToList()).Count > 0)
                    m_dirty = true;
            }
        }
    }
}
