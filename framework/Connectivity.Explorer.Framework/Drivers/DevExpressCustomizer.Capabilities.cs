using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> What a grid or tree lets the user do with its columns, rows and selection. </summary>
    [Flags]
    public enum Capability
    {
        None = 0,
        GridColumn = 1,
        Column = 2,
        Row = 4,
        Selection = 8,
        Copy = 16,
        Print = 32,
        PrintPreview = 64,
        Page = 128,
        AllowMultiColumnFilter = 256,
        DragDropRowMetaphore = 512,
        Prevent_GridMoveDrag = 1024,
        NoCopyCP = 2048,
    }

    public abstract partial class DevExpressCustomizer
    {
        /// <summary> The capabilities the control starts with. </summary>
        public Capability DefaultCapabilities { get; set; } = Capability.GridColumn | Capability.Column | Capability.Row | Capability.Selection;
    }
}
