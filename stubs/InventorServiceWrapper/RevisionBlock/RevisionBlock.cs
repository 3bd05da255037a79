// Stand-in for the native Inventor service wrapper's revision-block types (InventorServiceWrapper.RevisionBlock):
// what the wrapper reports after writing a drawing's revision table in the Inventor host, and what it asks of its caller.
using System;
using System.Collections.Generic;

namespace InventorServiceWrapper.RevisionBlock
{
    /// <summary>How a revision-block update ended.</summary>
    public enum BlockStatus
    {
        Success,
        Failed,
        NoRevisionBlock,
        NoOutSideSheet,
        BlockUpToDate,
        NoIdenfiyColumn
    }

    /// <summary>A drawing's revision table as read: its column headers and rows (each flagged whether it stays as it is).</summary>
    public interface IBlock
    {
        List<string> ColumnHeaders { get; }

        List<Tuple<Dictionary<string, string>, bool>> Rows { get; }
    }

    /// <summary>The rows to write into a revision table.</summary>
    public class UpdateContext
    {
        public UpdateContext(List<string> mappedColumnHeaders, List<string> identifiers, List<List<string>> data, int visibleRowStartIndex)
        {
            MappedColumnHeaders = mappedColumnHeaders;
            Identifiers = identifiers;
            Data = data;
            VisibleRowStartIndex = visibleRowStartIndex;
        }

        public List<string> MappedColumnHeaders { get; private set; }

        public List<string> Identifiers { get; private set; }

        public List<List<string>> Data { get; private set; }

        public int VisibleRowStartIndex { get; private set; }
    }

    /// <summary>Gives the rows to write, given the table that is there.</summary>
    public interface IUpdateRevisionBlockParameterProvider
    {
        UpdateContext GetUpdateContext(IBlock existingData);
    }
}
