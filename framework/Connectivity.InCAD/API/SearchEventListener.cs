using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.InCAD.API
{
    /// <summary> What the search window asks of the command that opened it. </summary>
    public interface SearchEventListener
    {
        /// <summary> The window was closed. </summary>
        void OnDialogClosed();

        /// <summary> The results are right-clicked: the listener adds its items for the selected files. </summary>
        void OnSearchContextMenuDisplay(List<FileVersion> filesSelected, ref List<MenuItem> listMenuItems);

        /// <summary> One of the listener's items was chosen. </summary>
        void OnSearchContextMenuSelection(int menuItemIdentifier, List<FileVersion> filesSelected);

        /// <summary> The selected files are dragged: the listener may refuse. </summary>
        void OnDragAndDropStarted(List<FileVersion> filesSelected, ref bool bAllowDragAndDrop);

        /// <summary> The dragged files were dropped. </summary>
        void OnDragAndDropExecuted(List<FileVersion> filesSelected);
    }
}
