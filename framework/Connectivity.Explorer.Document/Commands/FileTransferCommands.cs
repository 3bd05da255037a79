using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary> Checks the selected checked-out files in from where they were checked out, each as its next version. </summary>
    public class CheckInCommand : ExplorerCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Any(v => v.File.CheckedOut);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            List<FileVersion> fvSelectionList;
            if (!CheckForBadData(context, CommandUtils.GetFolderList(context.CurrentSelectionSet), CommandUtils.GetCustomEntityList(context.CurrentSelectionSet), out fvSelectionList))
                return;
            foreach (File file in fvSelectionList.Select(v => RequestWrapper.GetLatestFileRequestWrapper(v.File)).Where(f => f.CheckedOut))
            {
                RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(file, string.Empty, false, file.CheckedOutSpec, null);
                FileTransferCommandUtils.OnUpdate(context, file);
            }
        }

        /// <summary> Picks the file versions to check in; false stops the check-in. </summary>
        public virtual bool CheckForBadData(ExplorerCommandContext context, List<Folder> initialFolders, List<CustomEntity> initialCustomEntities, out List<FileVersion> fvSelectionList)
        {
            fvSelectionList = CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet);
            return true;
        }

        /// <summary> Tells the user why the command stops. </summary>
        public static void CriticalError(string message)
        {
            MessageBox.Show(message, "Check In", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary> Gives up the checkout of the selected checked-out files; their local copies get the checked-in version again. </summary>
    public class UndoCheckOutCommand : ExplorerCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Any(v => v.File.CheckedOut);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            Execute(context, null, CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet), null);
        }

        /// <summary> Undoes the checkout of the given files (the folders and custom objects hold no checkouts). </summary>
        public void Execute(ExplorerCommandContext context, List<Folder> initialFolders, List<FileVersion> fileVersions, List<CustomEntity> initialCustomEntities)
        {
            foreach (File file in fileVersions.Select(v => RequestWrapper.GetLatestFileRequestWrapper(v.File)).Where(f => f.CheckedOut))
            {
                RequestWrapper.UndoCheckoutRequestWrapper(file, file.CheckedOutSpec);
                FileTransferCommandUtils.OnUpdate(context, file);
            }
        }

        /// <summary> Tells the user why the command stops. </summary>
        public static void CriticalError(string message)
        {
            MessageBox.Show(message, "Undo Check Out", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Pack and Go: copies the selected file versions, with every file they reference (at the
    /// versions they use), into a folder the user picks, and adds the transmittal report of the
    /// provider registered for the command (when it writes one).
    /// </summary>
    public class PackAndGoCommand : ExplorerCommand
    {
        /// <summary> The help topic of the command's dialog. </summary>
        protected string m_dialogHelpKeyword;

        /// <summary> Whether the files that the selected ones reference are copied too. </summary>
        protected virtual bool IncludeReferences
        {
            get { return true; }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Count > 0;
        }

        /// <summary> The source of a pack-and-go of other objects than files (items); null packs the selected files. </summary>
        protected virtual ViewModel.IPackAndGo GetViewModel(ExplorerCommandContext context)
        {
            return null;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            ViewModel.IPackAndGo model = GetViewModel(context);
            if (model != null)
            {
                ExecuteViewModel(model);
                return;
            }
            List<FileVersion> selected = CommandUtils.GetFileVersionList(context.CurrentSelectionSet);
            if (selected.Count == 0)
                return;
            // The transmittal report of the plug-in registered for this command's type name.
            ITransmittalReportService reports = CommonApp.Instance == null ? null : CommonApp.Instance.Services.Get<ITransmittalReportService>();
            ITransmittalReportProvider report = reports == null ? null : reports.GetProvider(GetType().ToString());
            string target = report is IPackAndGoTransmittalReportProvider ? PickTarget((IPackAndGoTransmittalReportProvider)report) : PickFolder(null);
            if (target == null)
                return;
            Dictionary<long, FileVersion> files = new Dictionary<long, FileVersion>();
            foreach (FileVersion version in selected)
            {
                files[version.Id] = version;
                if (!IncludeReferences)
                    continue;
                foreach (FileVersion.Dependency dependency in RequestWrapper.GetChildDependenciesRequestWrapper(version, true, false, File.Attributes.None, false))
                {
                    if (dependency.Child != null)
                        files[dependency.Child.Id] = dependency.Child;
                }
            }
            foreach (FileVersion version in files.Values)
                RequestWrapper.DownloadFileVersionRequestWrapper(version, Path.Combine(target, version.File.Name), VaultUtils.CommandMultiSiteSyncProvider);
            if (report != null)
                report.Export(files.Values.Select(v => (IExplorerObject)new FileExplorerObject(v.File)).ToList(), selected.Select(v => report.GetFilePath(v.File)).ToList(),
                    IncludeReferences ? "Pack and Go" : "Send To", target, string.Format("{0} files, {1} bytes", files.Count, files.Values.Sum(v => v.FileSize)), target);
        }

        /// <summary> The folder the user picks; null when cancelled. </summary>
        private static string PickFolder(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.SelectedPath : null;
        }

        /// <summary>
        /// The target folder, picked in a dialog beside the report provider's control (its template
        /// and append choice, kept once the template is valid); null when cancelled.
        /// </summary>
        private static string PickTarget(IPackAndGoTransmittalReportProvider report)
        {
            using (ExplorerDialog dialog = new ExplorerDialog { Text = "Pack and Go", ClientSize = new System.Drawing.Size(420, 150), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false })
            {
                TextBox folder = new TextBox { Left = 10, Top = 10, Width = 315 };
                Button browse = new Button { Text = "Browse...", Left = 335, Top = 8 };
                Control control = report.TransmittalReportControl;
                control.Location = new System.Drawing.Point(10, 40);
                Button ok = new Button { Text = "OK", Left = 250, Top = 118 };
                Button cancel = new Button { Text = "Cancel", Left = 335, Top = 118, DialogResult = DialogResult.Cancel };
                browse.Click += (s, e) => folder.Text = PickFolder(dialog) ?? folder.Text;
                ok.Click += (s, e) =>
                {
                    if (folder.Text.Length > 0 && report.ValidateSelectedTemplate())
                        dialog.DialogResult = DialogResult.OK;
                };
                dialog.Controls.AddRange(new Control[] { folder, browse, control, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                DialogResult result = dialog.ShowDialog();
                dialog.Controls.Remove(control);
                return result == DialogResult.OK ? folder.Text : null;
            }
        }

        /// <summary> Shows the source's settings (when it has any), then packs into the folder the user picks. </summary>
        private static void ExecuteViewModel(ViewModel.IPackAndGo model)
        {
            ViewModel.SettingsButtonClickedDelegate settings = model.IsSettingsButtonVisible ? model.GetSettingsButtonClickedMethod() : null;
            if (settings != null && settings() != DialogResult.OK)
                return;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = model.DisplayTitle;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                model.PackTo(dialog.SelectedPath);
            }
        }
    }

    /// <summary> Send To: copies the selected file versions themselves (not what they reference) into a folder the user picks. </summary>
    public class SendToCommand : PackAndGoCommand
    {
        protected override bool IncludeReferences
        {
            get { return false; }
        }
    }

    internal static class FileTransferCommandUtils
    {
        /// <summary> Tells the views that the file changed. </summary>
        public static void OnUpdate(ExplorerCommandContext context, File file)
        {
            Autodesk.Connectivity.WebServices.File latest = VaultUtils.DocumentService.GetLatestFileByMasterId(file.MasterId);
            if (latest != null && context.ChangeList != null)
                context.ChangeList.OnUpdate(new FileExplorerObject(latest), true);
        }
    }
}
