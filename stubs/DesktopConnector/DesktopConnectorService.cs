// Stand-in for the desktop connector service. The connector's workspace is the folder named by the
// environment variable DESKTOP_CONNECTOR_WORKSPACE (else the app setting "DesktopConnectorWorkspace");
// with neither set, the connector counts as not installed, and a missing folder as not running.
// Each folder directly in the workspace is a drive; its connector type is the first line of the file
// ".drivetype" in it (else "Autodesk.DataSourceType.Drive"). A folder holding a ".nofiles" file
// refuses new files (a hub). The permanent id of an item is "<drive id>:<relative path>". Syncing
// a file records its relative path in the drive's ".synced" file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Autodesk.DesktopConnector.API
{
    public class DesktopConnectorService : IDisposable
    {
        public const string DefaultDriveType = "Autodesk.DataSourceType.Drive";

        /// <summary> Every drive shows the same blank 16x16 PNG icon. </summary>
        private const string BlankIcon = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR4nGNgGAWjYBSMAggAAAQQAAFVN1rQAAAAAElFTkSuQmCC";
        private readonly string m_workspace;

        public DesktopConnectorService(ExecutionContext context)
        {
            m_workspace = Environment.GetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE");
            if (string.IsNullOrEmpty(m_workspace))
            {
                m_workspace = ConfigurationManager.AppSettings["DesktopConnectorWorkspace"];
            }
            if (string.IsNullOrEmpty(m_workspace))
            {
                throw new DesktopConnectorNotInstalledException();
            }
            if (!Directory.Exists(m_workspace))
            {
                throw new DesktopConnectorNotRunningException();
            }
            m_workspace = Path.GetFullPath(m_workspace);
        }

        public IEnumerable<Drive> GetDrives()
        {
            return Directory.GetDirectories(m_workspace).OrderBy(d => d, StringComparer.Ordinal).Select(ToDrive).ToArray();
        }

        public IEnumerable<Item> GetFolderContents(ItemId folderId)
        {
            string folder = FolderPath(folderId);
            return Directory.GetDirectories(folder).Concat(Directory.GetFiles(folder))
                .Where(p => !Path.GetFileName(p).StartsWith("."))
                .OrderBy(p => p, StringComparer.Ordinal)
                .Select(p => ToItem(folderId.DriveId, p)).ToArray();
        }

        public IEnumerable<Item> GetChildFolders(ItemId folderId)
        {
            return GetFolderContents(folderId).Where(i => i.IsFolder).ToArray();
        }

        public IEnumerable<Item> GetItemsByRelativePaths(Guid driveId, string[] relativePaths)
        {
            Drive drive = GetDrives().FirstOrDefault(d => d.Id == driveId);
            return relativePaths.Select(r =>
            {
                if (drive == null)
                    return null;
                string path = Path.Combine(drive.WorkspaceLocation, (r ?? string.Empty).Replace('\\', '/').Trim('/'));
                return File.Exists(path) || Directory.Exists(path) ? ToItem(driveId, path) : null;
            }).ToArray();
        }

        public IEnumerable<WorkspacePathToItemResult> GetItemsByWorkspacePaths(string[] workspacePaths)
        {
            return workspacePaths.Select(p =>
            {
                string full = Path.GetFullPath(p.Replace('\\', '/'));
                Drive drive = GetDrives().FirstOrDefault(d => full == d.WorkspaceLocation || full.StartsWith(d.WorkspaceLocation + "/"));
                if (drive == null)
                    return new WorkspacePathToItemResult { WorkspacePath = p, Result = Result.NotInWorkspace };
                if (!File.Exists(full) && !Directory.Exists(full))
                    return new WorkspacePathToItemResult { WorkspacePath = p, Result = Result.NotFound };
                return new WorkspacePathToItemResult { WorkspacePath = p, Item = ToItem(drive.Id, full), Result = Result.Success };
            }).ToArray();
        }

        public ItemIdToPermanentIdResult[] GetPermanentIds(ItemId[] ids)
        {
            return ids.Select(id => Exists(id)
                ? new ItemIdToPermanentIdResult { ItemId = id, PermanentId = id.DriveId.ToString("N") + ":" + id.RelativePath, Result = Result.Success }
                : new ItemIdToPermanentIdResult { ItemId = id, Result = Result.NotFound }).ToArray();
        }

        public IEnumerable<PermanentIdToItemResult> GetItemsByPermanentIds(string[] permanentIds)
        {
            return permanentIds.Select(pid =>
            {
                int colon = (pid ?? string.Empty).IndexOf(':');
                Guid driveId;
                if (colon < 0 || !Guid.TryParse(pid.Substring(0, colon), out driveId))
                    return new PermanentIdToItemResult { PermanentId = pid, Result = Result.NotFound };
                ItemId id = new ItemId(driveId, pid.Substring(colon + 1));
                return Exists(id)
                    ? new PermanentIdToItemResult { PermanentId = pid, Item = ToItem(driveId, ItemPath(id)), Result = Result.Success }
                    : new PermanentIdToItemResult { PermanentId = pid, Result = Result.NotFound };
            }).ToArray();
        }

        public bool CanAddFiles(ItemId folderId, string[] files)
        {
            string folder = ItemPath(folderId);
            return folder != null && Directory.Exists(folder) && !File.Exists(Path.Combine(folder, ".nofiles"));
        }

        public void SyncFiles(ItemId[] ids)
        {
            foreach (ItemId id in ids)
            {
                if (!Exists(id))
                    throw new ApiExpectedException("The item " + id.RelativePath + " is not in the workspace.");
                Drive drive = GetDrives().First(d => d.Id == id.DriveId);
                File.AppendAllText(Path.Combine(drive.WorkspaceLocation, ".synced"), id.RelativePath + Environment.NewLine);
            }
        }

        public void Dispose()
        {
        }

        private Drive ToDrive(string folder)
        {
            string name = Path.GetFileName(folder);
            Guid id = DriveGuid(name);
            string typeFile = Path.Combine(folder, ".drivetype");
            string type = File.Exists(typeFile) ? File.ReadAllLines(typeFile).FirstOrDefault()?.Trim() : null;
            return new Drive
            {
                Id = id,
                Name = name,
                DriveType = string.IsNullOrEmpty(type) ? DefaultDriveType : type,
                WorkspaceLocation = folder,
                Root = new Item { Id = new ItemId(id, string.Empty), Name = name, WorkspacePath = folder, RelativePath = string.Empty, IsFolder = true },
                Icon = Convert.FromBase64String(BlankIcon)
            };
        }

        private static Guid DriveGuid(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
            }
        }

        private Item ToItem(Guid driveId, string path)
        {
            Drive drive = GetDrives().First(d => d.Id == driveId);
            string relative = path.Length > drive.WorkspaceLocation.Length ? path.Substring(drive.WorkspaceLocation.Length + 1) : string.Empty;
            return new Item
            {
                Id = new ItemId(driveId, relative),
                Name = relative.Length == 0 ? drive.Name : Path.GetFileName(path),
                WorkspacePath = path,
                RelativePath = relative,
                IsFolder = Directory.Exists(path)
            };
        }

        private string ItemPath(ItemId id)
        {
            Drive drive = GetDrives().FirstOrDefault(d => d.Id == id.DriveId);
            return drive == null ? null : (id.RelativePath.Length == 0 ? drive.WorkspaceLocation : Path.Combine(drive.WorkspaceLocation, id.RelativePath));
        }

        private string FolderPath(ItemId id)
        {
            string path = ItemPath(id);
            if (path == null || !Directory.Exists(path))
                throw new ApiExpectedException("The folder " + id.RelativePath + " is not in the workspace.");
            return path;
        }

        private bool Exists(ItemId id)
        {
            string path = ItemPath(id);
            return path != null && (File.Exists(path) || Directory.Exists(path));
        }
    }
}
