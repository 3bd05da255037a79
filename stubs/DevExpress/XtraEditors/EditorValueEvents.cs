// Stand-in for DevExpress's editor value events: ParseEditValue (the typed text turned into
// the edit value, Handled when the handler set Value) and CloseUp (a drop-down closing with
// the value it would take). This stand-in's editors have no such parsing or drop-downs, so
// nothing raises them; the argument types are what the handlers take.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public partial class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value)
        {
            Value = value;
            AcceptValue = true;
        }

        public object Value { get; set; }

        public bool AcceptValue { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Whether a row of the data source is shown; Handled when the handler decided.</summary>
    public partial class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible)
        {
            ListSourceRow = listSourceRow;
            Visible = visible;
        }

        public int ListSourceRow { get; private set; }

        public bool Visible { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
}
