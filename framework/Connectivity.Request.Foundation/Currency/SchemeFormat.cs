using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> One format of a revision scheme: the ordered values a revision level runs through. </summary>
    public class SchemeFormat
    {
        public SchemeFormat()
        {
            Name = string.Empty;
            SequenceValues = new List<string>();
        }

        public SchemeFormat(string name, List<string> sequenceValues, int startValueIndex)
        {
            Name = name;
            SequenceValues = sequenceValues != null ? new List<string>(sequenceValues) : new List<string>();
            StartValueIndex = startValueIndex;
        }

        /// <summary> A copy of another format, its id and system flag included. </summary>
        public SchemeFormat(SchemeFormat source)
            : this(source.Name, source.SequenceValues, source.StartValueIndex)
        {
            ID = source.ID;
            IsSystem = source.IsSystem;
            SystemName = source.SystemName;
        }

        public long ID { get; set; }
        public string Name { get; set; }

        /// <summary> The name the server knows a system format by, whatever its display name. </summary>
        public string SystemName { get; set; }
        public List<string> SequenceValues { get; set; }
        public int StartValueIndex { get; set; }
        public bool IsSystem { get; set; }

        /// <summary>
        /// A sequence is valid when it has values, none empty, none repeated and none holding the
        /// scheme's delimiter.
        /// </summary>
        public static bool IsValidSequence(IList<string> sequenceValues, string delimiter)
        {
            if (sequenceValues == null || sequenceValues.Count == 0)
                return false;
            if (sequenceValues.Any(string.IsNullOrEmpty))
                return false;
            if (!string.IsNullOrEmpty(delimiter) && sequenceValues.Any(v => v.Contains(delimiter)))
                return false;
            return sequenceValues.Distinct().Count() == sequenceValues.Count;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
