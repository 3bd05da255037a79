/*
 * Holds the files an acquisition is asked for, each as an Entry of file version, AcquisitionOption
 * and local path, beside the connection, the working-folder flag and the Resolution options.
 * AddFileToAcquire, which AddEntityToAcquire also goes through, appends entries in call order with
 * no deduplication, so adding a file twice gives two entries.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    /// <summary>What FileManager.AcquireFiles fetches: files, how, and where to.</summary>
    public partial class AcquireFilesSettings
    {
        /// <summary>
        /// These are flag values: OnPreAcquire tests the Download bit with a bitwise and, so an
        /// option combining Download and Checkout (1 | 2 = 3) still counts as a download.
        /// </summary>
        public enum AcquisitionOption
        {
            None = 0,
            Download = 1,
            Checkout = 2,
        }

        public enum SyncWithRemoteSite
        {
            GetLocal,
            MergeWithRemoteSite,
            RemoteWhenUnmodifiedAcquireWhenModified,
        }

        public partial class Resolution
        {
            public SyncWithRemoteSite SyncWithRemoteSiteSetting { get; set; }
        }

        public class Entry
        {
            public FileIteration File { get; internal set; }
            public AcquisitionOption Option { get; internal set; }
            public FilePathAbsolute Path { get; internal set; }
        }

        private readonly List<Entry> m_entries = new List<Entry>();

        public AcquireFilesSettings(Connection connection, bool useWorkingFolder)
        {
            Connection = connection;
            UseWorkingFolder = useWorkingFolder;
            // Created here, so OptionsResolution is never null, unlike the extensibility and
            // relationship-gathering options, which are made on first read.
            OptionsResolution = new Resolution();
        }

        public Connection Connection { get; private set; }

        public bool UseWorkingFolder { get; private set; }

        public Resolution OptionsResolution { get; private set; }

        public IList<Entry> Entries
        {
            get { return m_entries; }
        }

        /// <summary>Adds a file; a null path takes the file's name in the current folder.</summary>
        public void AddFileToAcquire(FileIteration file, AcquisitionOption option, FilePathAbsolute path)
        {
            m_entries.Add(new Entry { File = file, Option = option, Path = path });
        }
    }
}
