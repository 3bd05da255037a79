/*
 * Adds the per-file hooks of an acquisition to AcquireFilesSettings: a lazily created
 * Extensibility object holds a progress reporter and the PreFileAcquire and PostFileAcquire
 * events, and its On methods raise them. OnPreFileAcquire wraps the file in arguments that start
 * at Continue and returns whatever the handlers left there. OnPostFileAcquire hands a finished
 * FileAcquisitionResult to its handlers. A second constructor adds the ReleaseBiasedAcquire flag
 * on top of the two-argument one.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public partial class AcquireFilesSettings
    {
        /// <summary> What a PreFileAcquire handler decides for the file about to be acquired. </summary>
        public enum PreFileAcquisitionResult
        {
            Continue,
            Skip,
            Cancelled
        }

        private Extensibility m_extensibility;

        /// <summary> Settings whose acquisition prefers released versions when asked. </summary>
        public AcquireFilesSettings(Connection connection, bool useWorkingFolder = false, bool releaseBiasedAcquire = false)
            : this(connection, useWorkingFolder)
        {
            // The chained two-argument constructor has already set Connection, UseWorkingFolder
            // and OptionsResolution; only the release bias is added here.
            ReleaseBiasedAcquire = releaseBiasedAcquire;
        }

        public bool ReleaseBiasedAcquire { get; private set; }

        /// <summary> Progress reporting and the per-file events of the acquisition. </summary>
        public Extensibility OptionsExtensibility
        {
            // Created on first read and kept, so handlers attached through one read are still
            // attached on later reads.
            get { return m_extensibility ?? (m_extensibility = new Extensibility()); }
        }

        public partial class PreFileAcquireEventArgs : EventArgs
        {
            public PreFileAcquireEventArgs(FileIteration file)
            {
                File = file;
                // Continue is the default, so with no PreFileAcquire handler OnPreFileAcquire
                // returns Continue.
                PreFileAcquisitionResult = PreFileAcquisitionResult.Continue;
            }

            public FileIteration File { get; private set; }

            public PreFileAcquisitionResult PreFileAcquisitionResult { get; set; }
        }

        public class PostFileAcquireEventArgs : EventArgs
        {
            public PostFileAcquireEventArgs(FileAcquisitionResult fileResult)
            {
                FileResult = fileResult;
            }

            public FileAcquisitionResult FileResult { get; private set; }
        }

        public partial class Extensibility
        {
            /// <summary> Receives the acquisition's progress; none when null. </summary>
            public IProgressReporter ProgressHandler { get; set; }

            public event EventHandler<PreFileAcquireEventArgs> PreFileAcquire;

            public event EventHandler<PostFileAcquireEventArgs> PostFileAcquire;

            /// <summary> Asks the handlers about the file; the last handler's answer stands. </summary>
            public PreFileAcquisitionResult OnPreFileAcquire(object sender, FileIteration file)
            {
                PreFileAcquireEventArgs args = new PreFileAcquireEventArgs(file);
                // The handlers run in turn on the same arguments, so each one sees what the
                // earlier ones set.
                if (PreFileAcquire != null)
                    PreFileAcquire(sender, args);
                return args.PreFileAcquisitionResult;
            }

            public void OnPostFileAcquire(object sender, FileAcquisitionResult result)
            {
                // The arguments are built only when a handler is attached.
                if (PostFileAcquire != null)
                    PostFileAcquire(sender, new PostFileAcquireEventArgs(result));
            }
        }
    }
}
