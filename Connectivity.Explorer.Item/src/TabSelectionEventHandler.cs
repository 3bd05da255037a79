namespace Connectivity.Explorer.Item
{
    /// <summary> Tells which tab of the item view was selected. </summary>
    public delegate void TabSelectionEventHandler(object sender, TabSelectionEventArgs e);
}
