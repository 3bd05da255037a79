/*
 * Key for a process by name, machine and loaded file name. Equality and hashing both compare the
 * joined Id ignoring case, so a freshly built instance finds an existing dictionary entry.
 */
using System;

namespace DataManagement.Common.Messaging.Viewer
{
    internal class ProcessNameAndMachine
    {
        public ProcessNameAndMachine(string procName, string machineName, string loadedFileName)
        {
            ProcessName = procName;
            MachineName = machineName;
            LoadedFileName = loadedFileName;
        }

        /// <summary>
        /// The setters are public. Changing a property of an instance already used as a dictionary
        /// key changes its hash and leaves that entry unreachable.
        /// </summary>
        public string ProcessName { get; set; }

        public string MachineName { get; set; }

        public string LoadedFileName { get; set; }

        public string Id
        {
            get { return ProcessName + "+" + MachineName + "+" + LoadedFileName; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ProcessNameAndMachine))
            {
                return false;
            }
            ProcessNameAndMachine objAsCorrType = (ProcessNameAndMachine)obj;

            return Id.Equals(objAsCorrType.Id, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Id);
        }

    }
}
