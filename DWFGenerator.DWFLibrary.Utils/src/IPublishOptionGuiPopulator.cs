using System.Collections.Generic;

namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary>An option that lists its settings for the options dialog.</summary>
    public interface IPublishOptionGuiPopulator
    {
        List<PublishOptionProperty> OptionList { get; }

        object PublishOptionClass { get; }

        bool VisibleInGUI { get; }
    }
}
