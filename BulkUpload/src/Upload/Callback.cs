/*
 * Argument objects passed with upload progress events: FileProcessProgressChangedEventArgs carries
 * a file, UpdateCurrentNameEventArgs a name, and CallbackEventArgs a file, an untyped result and a
 * running count. Each field is assigned only in its constructor and exposed without a setter.
 */
using System;
using BulkUpload.Model;

namespace BulkUpload.Upload
{
    public class FileProcessProgressChangedEventArgs
    {
        private SourceFile m_file;

        public FileProcessProgressChangedEventArgs( SourceFile file )
        {
            m_file = file;
        }

        public SourceFile File
        {
            get { return m_file; }
        }
    }

    public class UpdateCurrentNameEventArgs
    {
        private readonly string m_fileName;

        public UpdateCurrentNameEventArgs(string fileName)
        {
            m_fileName = fileName;
        }

        public string FileName
        {
            get { return m_fileName; }
        }
    }

    public class CallbackEventArgs
    {
        /// <summary>
        /// ProgressCallback.OnProgressChanged copies all three values into a new instance before
        /// raising FileProcessProgressChanged. Result is Object, so receivers must cast it.
        /// </summary>
        public CallbackEventArgs( SourceFile file, Object result, int processedFilesCount )
        {
            m_file = file;
            m_result = result;
            m_processedFilesCount = processedFilesCount;
        }

        private readonly SourceFile m_file;
        public SourceFile File { get { return m_file; } }

        private readonly Object m_result;
        public Object Result { get { return m_result; } }

        private readonly int m_processedFilesCount;
        public int ProcessedFilesCount { get { return m_processedFilesCount; } }
    }
}
