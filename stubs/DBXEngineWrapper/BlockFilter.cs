// Stand-in for the native drawing-engine wrapper DBXEngineWrapper: a filter naming the block whose
// attributes are read as properties of the set GUID.
using System;

namespace DBXEngineWrapper
{
    public class BlockFilter : IDisposable
    {
        public string BlockName;
        public string GUID;
        public bool ExtractAttributePrompt;

        public BlockFilter(string name, string guid, bool extractPrompt)
        {
            BlockName = name;
            GUID = guid;
            ExtractAttributePrompt = extractPrompt;
        }

        public void Dispose()
        {
        }
    }
}
