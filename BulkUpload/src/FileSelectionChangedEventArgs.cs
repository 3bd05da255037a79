/*
 * Event data holding the selected source files, fixed at construction.
 */
using System;
using System.Collections.Generic;
using BulkUpload.Model;

namespace BulkUpload
{
    public class FileSelectionChangedEventArgs : EventArgs
    {
        public ICollection<SourceFile> SelectedFiles { get; private set; }

        public FileSelectionChangedEventArgs(ICollection<SourceFile> selectedFiles)
        {
            // Stored without a null check, so null reaches handlers unchanged.
            this.SelectedFiles = selectedFiles;
        }
    }
}
