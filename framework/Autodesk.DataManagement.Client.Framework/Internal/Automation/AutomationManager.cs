namespace Autodesk.DataManagement.Client.Framework.Internal.Automation
{
    /// <summary>
    /// Records the framework dialogs' answers into a script while a command runs, and hands a
    /// recorded script back to the dialogs when the command is replayed. The dialogs of this
    /// framework record nothing, so a recording is empty.
    /// </summary>
    public class AutomationManager
    {
        private static readonly AutomationManager s_instance = new AutomationManager();

        public static AutomationManager Instance()
        {
            return s_instance;
        }

        public bool IsRecording { get; private set; }

        public bool IsReplaying
        {
            get { return ReplayScript != null; }
        }

        /// <summary> The script being replayed, or null. </summary>
        public string ReplayScript { get; private set; }

        public void StartRecording()
        {
            IsRecording = true;
        }

        /// <summary> Ends the recording; the recorded script. </summary>
        public string StopRecording()
        {
            IsRecording = false;
            return string.Empty;
        }

        public void StartReplaying(string script)
        {
            ReplayScript = script;
        }

        public void StopReplaying()
        {
            ReplayScript = null;
        }
    }
}
