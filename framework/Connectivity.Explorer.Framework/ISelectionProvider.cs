using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Hands out a control's selection and tells when it changes. </summary>
    public interface ISelectionProvider
    {
        ExplorerSelectionSet SelectionSet { get; }

        event EventHandler SelectionChanged;
    }
}
