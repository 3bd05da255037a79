using System;
using System.Drawing;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public enum PaintStyle
    {
        Default,
        GlyphOnly,
        TextOnly,
        GlyphAndText
    }

    /// <summary>A command of an extension; the explorer raises Execute when the user runs it.</summary>
    public class CommandItem
    {
        public CommandItem(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; private set; }
        public string Label { get; private set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        /// <summary>The selection types the command works on; null or empty: always enabled.</summary>
        public SelectionTypeId[] NavigationTypes { get; set; }
        public bool MultiSelectEnabled { get; set; }
        public PaintStyle ToolbarPaintStyle { get; set; }
        public Image Image { get; set; }

        public event EventHandler<CommandItemEventArgs> Execute;

        /// <summary>Called by the explorer to run the command.</summary>
        public void RaiseExecute(ICommandContext context)
        {
            EventHandler<CommandItemEventArgs> handler = Execute;
            if (handler != null)
                handler(this, new CommandItemEventArgs(context));
        }
    }
}
