using System;
using BulkUpload.Upload;

namespace BulkUpload.Model
{
    /// <summary>
    /// One reference from a parent file to a child file, as a scan engine found it. The drawing and
    /// Inventor engines derive their own kinds with their own statuses.
    /// </summary>
    public class ChildDependency
    {
        public ChildDependency()
        {
        }

        public ChildDependency(SourceFile file)
        {
            DependentFile = file;
        }

        /// <summary>The child file the reference resolves to.</summary>
        public SourceFile DependentFile { get; set; }

        /// <summary>The path the parent stored for the child when last saved.</summary>
        public string LastSavedFullPath { get; set; }

        /// <summary>Whatever the view that shows the reference keeps with it.</summary>
        public object Tag { get; set; }

        public FileUploadResult FileUploadResult
        {
            get { return DependentFile == null ? FileUploadResult.UnknownResult : DependentFile.FileUploadResult; }
        }

        public bool IsForUpload
        {
            get { return DependentFile != null && DependentFile.IsForUpload; }
        }

        public virtual string GetChildDependencyStatusString()
        {
            return string.Empty;
        }

        /// <summary>
        /// True when the reference is in error; sets the status image to the error image and hands
        /// back the stored path when it is a full path.
        /// </summary>
        public virtual bool CheckErrorDependencyStatus(ref int statusImageIndex, ref string lastSaveFullPath)
        {
            lastSaveFullPath = System.IO.Path.IsPathRooted(LastSavedFullPath ?? string.Empty) ? LastSavedFullPath : string.Empty;
            if (SuccessfulDependencyStatus())
                return false;
            statusImageIndex = 10;
            return true;
        }

        public virtual bool SuccessfulDependencyStatus()
        {
            return DependentFile != null;
        }

        /// <summary>True when the child can itself refer to other files (it has dependency data).</summary>
        public bool CanHaveDependencies()
        {
            return DependentFile != null && DependentFile.CanHaveDependencies();
        }
    }

    /// <summary>Dependency data of a file the default engine took: it has no references.</summary>
    public class DefaultDependencyData : CADDependencyData
    {
    }
}
