/*
 * Event-argument types that carry a command's completion and its per-file progress, plus a context
 * through which commands reach the wizard page now shown. The context keeps no state of its own:
 * each read of the active control asks the wizard controller singleton again.
 */
using System;
using System.ComponentModel;
using System.IO;
using Autodesk.Connectivity.WebServices;
using BulkUpload.Model;

namespace BulkUpload
{
    public class CommandCompletedEventArgs : AsyncCompletedEventArgs
    {
        public CommandCompletedEventArgs(Exception e, bool canceled, object state)
            : base(e, canceled, state)
        {
        }
    }

    public class CommandProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>
        /// The file this progress report concerns. Only the constructor sets it.
        /// </summary>
        public SourceFile File { get; private set; }

        public CommandProgressChangedEventArgs(SourceFile file, int percentage, object userState)
            : base(percentage, userState)
        {
            File = file;
        }
    }

    public class CommandContext
    {
        public WizardControl ActiveWizardControl
        {
            get { return WizardController.Instance.CurrentControl; }
        }
    }
}
