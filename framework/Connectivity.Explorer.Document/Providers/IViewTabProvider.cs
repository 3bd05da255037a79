using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The application's part of the view tab: the revision selector above the visualization and
    /// the warnings about visualization files that are missing or out of date.
    /// </summary>
    public interface IViewTabProvider
    {
        void CreateRevisionSelectionDropDownControl(TableLayoutPanel headerTable, PopulateViewCallback populateViewCallback, UpdateViewCallback updateViewCallback);

        void InitializeRevisionSelectionDropDownControl(FileVersion fv);

        string CheckFileForVisualizationWarnings(FileVersion fv, FileVersion vizFv, DesignVisualizationAttachmentStatus vizStatus, out bool bIsMessage);

        void ShowNewRelationsDialog(string warning);

        DialogResult ShowOutOfDateVisualizationFiles(Dictionary<FileVersion, FileVersion> parentToVizFiles);
    }
}
