namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The view settings of a grid or tree control (its context, state, capabilities, filter),
    /// as the control hands them to the commands and panes that follow its selection.
    /// </summary>
    public interface ICustomizer
    {
    }
}
