namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The view settings of a grid or tree control (its context, state, capabilities, filter),
    /// as the control hands them to the commands and panes that follow its selection.
    /// </summary>
    public interface ICustomizer
    {
        GridState State { get; }

        /// <summary> Reads the layout the user gave the control (column order and widths) back into the state. </summary>
        void SyncGridStates();
    }
}
