using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> An explorer object that can be copied or cut to the clipboard and pasted. </summary>
    public interface IPastable
    {
    }

    /// <summary>
    /// The handler an extension handler hands out for "document.filecopyandcut": whether it takes
    /// part (Valid), whether the objects on the clipboard can be pasted for the check
    /// (Check), and the sources a paste takes (GetSources).
    /// </summary>
    public interface IPastableObjectHandler
    {
        bool Valid { get; }

        bool Check(ref List<IPastable> objs, ExplorerObjectClipboard.CheckTypeEnum checkType);

        List<object> GetSources(List<IPastable> objs);
    }
}
