// Stand-in for the document server's database and file store: one XML store file plus a content
// folder in the data folder named by the DOCSERVER_DATA environment variable (or the
// "DocServerData" app setting). Every call reloads the store; writes hold a lock file so that two
// processes can share one store.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace Autodesk.Connectivity.WebServices.Store
{
    public class StoreUser
    {
        public long Id;
        public string Name;
        public string Password;
    }

    public class StoreSession
    {
        public string Ticket;
        public long UserId;
    }

    public class StoreLabelMember
    {
        public long LabelId;
        public long FileId;
        public long FolderId;
    }

    public class StoreUpload
    {
        public Guid Id;
        public long Length;
    }

    /// <summary>The serialized content of the store file.</summary>
    public partial class StoreData
    {
        public long NextId = 1;
        public bool JobQueueEnabled = true;
        public string VaultName = DocumentStore.DefaultVaultName;
        public List<StoreUser> Users = new List<StoreUser>();
        public List<StoreSession> Sessions = new List<StoreSession>();
        public List<Folder> Folders = new List<Folder>();
        public List<File> Files = new List<File>();
        public List<Label> Labels = new List<Label>();
        public List<StoreLabelMember> LabelMembers = new List<StoreLabelMember>();
        public List<Job> Jobs = new List<Job>();

        public long NewId()
        {
            return NextId++;
        }
    }

    /// <summary>
    /// Opens the store in the data folder. The store starts empty: a root folder "$", the
    /// administrator ("Administrator", empty password), the default categories and the default
    /// revision scheme are created with it.
    /// </summary>
    public static class DocumentStore
    {
        public const string DataFolderSetting = "DOCSERVER_DATA";
        public const string DefaultVaultName = "Vault";
        public const string AdministratorName = "Administrator";
        private const string StoreFileName = "store.xml";
        private const string LockFileName = "store.lock";
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(StoreData));
        private static readonly object s_lock = new object();

        /// <summary>The data folder: environment variable, else app setting, else a folder under the user's local application data.</summary>
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(DataFolderSetting);
                if (string.IsNullOrEmpty(folder))
                    folder = ConfigurationManager.AppSettings["DocServerData"];
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DocumentServer");
                return folder;
            }
        }

        public static string ContentFolder
        {
            get { return Path.Combine(DataFolder, "content"); }
        }

        /// <summary>Reads the store without changing it.</summary>
        public static T Read<T>(Func<StoreData, T> read)
        {
            return Use(read, false);
        }

        /// <summary>Changes the store and saves it, under the lock file.</summary>
        public static T Write<T>(Func<StoreData, T> change)
        {
            return Use(change, true);
        }

        public static void Write(Action<StoreData> change)
        {
            Use<object>(d => { change(d); return null; }, true);
        }

        private static T Use<T>(Func<StoreData, T> func, bool save)
        {
            lock (s_lock)
            {
                string folder = DataFolder;
                Directory.CreateDirectory(folder);
                using (FileStream lockFile = OpenLock(Path.Combine(folder, LockFileName)))
                {
                    string storeFile = Path.Combine(folder, StoreFileName);
                    StoreData data = Load(storeFile);
                    if (data == null)
                    {
                        data = Create();
                        save = true;
                    }
                    T result = func(data);
                    if (save)
                    {
                        string temp = storeFile + ".tmp";
                        using (FileStream stream = new FileStream(temp, FileMode.Create, FileAccess.Write))
                            s_serializer.Serialize(stream, data);
                        if (System.IO.File.Exists(storeFile))
                            System.IO.File.Delete(storeFile);
                        System.IO.File.Move(temp, storeFile);
                    }
                    return result;
                }
            }
        }

        private static StoreData Load(string storeFile)
        {
            if (!System.IO.File.Exists(storeFile))
                return null;
            using (FileStream stream = new FileStream(storeFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                return (StoreData)s_serializer.Deserialize(stream);
        }

        /// <summary>
        /// Creates the lock file, which only one process can do at a time; it goes away when closed.
        /// A lock file left by a process that died is taken over after a minute.
        /// </summary>
        private static FileStream OpenLock(string path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
                }
                catch (IOException)
                {
                    if (attempt > 1200)
                        throw;
                    try
                    {
                        if (System.IO.File.Exists(path) && System.IO.File.GetLastWriteTimeUtc(path) < DateTime.UtcNow.AddMinutes(-1))
                            System.IO.File.Delete(path);
                    }
                    catch (IOException)
                    {
                    }
                    Thread.Sleep(50);
                }
            }
        }

        private static StoreData Create()
        {
            StoreData data = new StoreData();
            StoreUser admin = new StoreUser { Id = data.NewId(), Name = AdministratorName, Password = "" };
            data.Users.Add(admin);
            data.Folders.Add(new Folder
            {
                Id = data.NewId(), ParId = -1, Name = "$", FullName = "$",
                CreateDate = DateTime.UtcNow, CreateUserId = admin.Id, CreateUserName = admin.Name
            });
            // Every new file is given the file class's default category, as the server does.
            data.Cats.Add(new Cat { Id = data.NewId(), Name = "Base", SysName = "Base", EntClassId = "FILE", IsDflt = true });
            // New items get the item class's default category.
            data.Cats.Add(new Cat { Id = data.NewId(), Name = "General", SysName = "General", EntClassId = "ITEM", IsDflt = true });
            // A new vault has system scheme formats (A to Z, 1 to 99) and a default revision scheme made of them.
            RevSeq letters = new RevSeq { Id = data.NewId(), Name = "Alphabetic", RevValArray = Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).ToArray(), IsSys = true };
            RevSeq numbers = new RevSeq { Id = data.NewId(), Name = "Numeric", RevValArray = Enumerable.Range(1, 99).Select(n => n.ToString()).ToArray(), IsSys = true };
            data.RevSeqs.AddRange(new[] { letters, numbers });
            data.RevDefs.Add(new RevDef { Id = data.NewId(), Name = "Default", Descr = "Letters, then numbers", Delim = ".", PrimarySeqId = letters.Id, SecondarySeqId = numbers.Id, TertiarySeqId = numbers.Id });
            return data;
        }

        public static string ContentPath(long fileId)
        {
            return Path.Combine(ContentFolder, fileId + ".bin");
        }

        public static string UploadPath(Guid uploadId)
        {
            return Path.Combine(ContentFolder, "upload-" + uploadId.ToString("N") + ".part");
        }
    }
}
