/*
 * Keeps StreamWriters and closes them, then their file handles, when this object is finalized;
 * there is no other cleanup path. Because it derives from CriticalFinalizerObject, the runtime
 * runs this finalizer after ordinary ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ConstrainedExecution;

namespace JALVIREX.Common.Utils
{
    public class StaticResourceManager : CriticalFinalizerObject
    {
        private List<StreamWriter> writers = new List<StreamWriter>();
        public void AddStream(StreamWriter writer)
        {
            writers.Add(writer);
            //We need to suppress finalization of the FileStream, since we are cleaning up in the finalizer. 
            var fileStream = GetIfFileStream(writer.BaseStream);

            if (fileStream != null)
            {
                // Otherwise the stream and handle could be finalized first, leaving the writer's
                // buffered text with nowhere to go.
                GC.SuppressFinalize(fileStream);
                GC.SuppressFinalize(fileStream.SafeFileHandle);
            }
        }

        private static FileStream GetIfFileStream(Stream stream)
        {
            return stream as FileStream;
        }

        ~StaticResourceManager()
        {
            foreach (var writer in writers)
            {
                var fileStream = GetIfFileStream(writer.BaseStream);
                Microsoft.Win32.SafeHandles.SafeFileHandle handle = null;

                if (fileStream != null)
                {
                    // Taken before Close and closed explicitly afterwards, because the handle's
                    // own finalizer was suppressed.
                    handle = fileStream.SafeFileHandle;
                }

                writer.Close();
                if (handle != null)
                {
                    handle.Close();
                }
            }
        }
    }
}
