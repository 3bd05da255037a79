namespace Connectivity.InCAD.API
{
    /// <summary> An item that a search listener adds to the context menu of the search results. </summary>
    public class MenuItem
    {
        public MenuItem(int identifier, string text)
        {
            Identifier = identifier;
            Text = text;
        }

        /// <summary> Handed back to the listener when the item is chosen. </summary>
        public int Identifier { get; }

        public string Text { get; }
    }
}
