/*
 * Decides from local data only, with no server call, by comparing the directory of the local path
 * with the checkout spec recorded on the file.
 */
using System;
using System.IO;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Whether the local path lies in another machine's checkout folder of the file (a shared
    /// working folder): writing there would overwrite that checkout's local edits.
    /// </summary>
    public class IsFileInSharedSandbox : RequestBase
    {
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly string m_localPath;

        public IsFileInSharedSandbox(global::Connectivity.Services.Document.File file, string localPath)
        {
            m_file = file;
            m_localPath = localPath;
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = false;
            // A missing file, a file that is not checked out, a blank spec or a blank path all
            // leave the result false.
            if (m_file == null || !m_file.CheckedOut || string.IsNullOrEmpty(m_file.CheckedOutSpec) || string.IsNullOrEmpty(m_localPath))
                return;
            // A checkout on this machine, compared without regard to case, is the user's own
            // checkout and gives false.
            if (string.Equals(m_file.CheckedOutMachine, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return;
            // Trailing separators are trimmed from both sides so that "C:\Work\" and "C:\Work"
            // compare equal.
            string folder = Path.GetDirectoryName(Path.GetFullPath(m_localPath)).TrimEnd('\\', '/');
            string spec = m_file.CheckedOutSpec.TrimEnd('\\', '/');
            // The spec may name the file itself. Example: spec C:\Work\part.ipt with local path
            // C:\Work\part.ipt reduces the spec to C:\Work, which matches the folder and gives
            // true.
            if (Path.HasExtension(spec) && string.Equals(Path.GetFileName(spec), Path.GetFileName(m_localPath), StringComparison.OrdinalIgnoreCase))
                spec = Path.GetDirectoryName(spec);
            // The comparison ignores case, and the spec is made absolute first, just as the local
            // folder was.
            Result = string.Equals(Path.GetFullPath(spec).TrimEnd('\\', '/'), folder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
