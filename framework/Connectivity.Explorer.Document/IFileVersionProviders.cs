using System.Collections.Generic;

namespace Connectivity.Explorer.Document
{
    /// <summary> A filter of the history panel: which of a file's versions it lists. </summary>
    public interface IHistoryFilterProvider
    {
        string DisplayName { get; }

        List<FileVersionExplorerObject> FilterFileVersions(List<FileVersionExplorerObject> allFileVersions);
    }

    /// <summary> The labels of the version slider and the version each label stands for. </summary>
    public interface IVersionSliderProvider
    {
        string DisplayName { get; }

        int GetVersionNumberByVersionLabel(string selectedVersionLabel);

        List<string> LabelsForSlider(List<FileVersionExplorerObject> allFileVersions);
    }

    /// <summary> How the update-view command treats revisions. </summary>
    public interface IUpdateViewProvider
    {
        bool SupportsRevision { get; }
    }
}
