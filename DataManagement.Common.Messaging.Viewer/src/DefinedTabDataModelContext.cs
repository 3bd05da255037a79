/*
 * Identifies one defined tab instance by tab name, process guid and machine. Equals and
 * GetHashCode both work on the joined Id, ignoring case, so instances can serve as dictionary
 * keys.
 */
using System;

namespace DataManagement.Common.Messaging.Viewer
{
    internal class DefinedTabDataModelContext
    {
        // defined tab name stuff
        public DefinedTabDataModelContext(string tabName, Guid uniqueProcId, string machine)
        {
            TabName = tabName;
            UniqueProcessId = uniqueProcId;
            Machine = machine;
        }

        public string TabName { get; private set; }
        public Guid UniqueProcessId { get; private set; }
        public string Machine { get; private set; }
        public string Id {
            // Example: tab Errors on machine HostA gives Errors+<guid text>+HostA. Two contexts
            // whose parts differ only in letter case are equal and hash alike.
            get { return TabName + "+" + UniqueProcessId.ToString() + "+" + Machine; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DefinedTabDataModelContext))
            {
                return false;
            }
            DefinedTabDataModelContext objAsCorrType = (DefinedTabDataModelContext)obj;

            return Id.Equals(objAsCorrType.Id, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Id);
        }


    }
}
