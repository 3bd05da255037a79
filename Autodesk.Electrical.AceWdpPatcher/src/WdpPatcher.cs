/*
 * Rewrites drawing references in a project text file, where each line containing ".dwg" is one
 * drawing entry numbered from zero in file order. GetRefIdDwg finds the number of an entry by its
 * path relative to the project file. PatchWdpWithUpdatedDwg swaps that entry, and later lines with
 * the same text, for a new relative path, and passes the change on to an AepxPatcher. Both calls
 * share one FileStream, which stays open until Dispose, and they also share the remembered
 * position of the first drawing line. The class also answers two lookups: which companion file
 * must be checked out, and whether the project is an EMX project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Electrical.AceAepxPatcher;

namespace Autodesk.Electrical.AceWdpPatcher
{
    public class WdpPatcher : IDisposable
    {
        /// <summary>
        /// Created on the first patch call and reused afterwards, so it stays bound to the project
        /// path given in that first call.
        /// </summary>
        private AepxPatcher _aepxPatcher;
        /// <summary>
        /// Shared by every read and write until Dispose. Readers and writers wrap it with leaveOpen
        /// set, so disposing them does not close it.
        /// </summary>
        private FileStream _fStream;
        private bool _bAlreadyDisposed = false;

        /// <summary>
        /// 1-based number of the first line containing ".dwg", or -1 until a scan finds one. Later
        /// scans read past the lines before it without testing them.
        /// </summary>
        private int _nFirstDwgLine = -1;
        private const string DWG_EXT = ".dwg";
        private const string WDP_EXT = ".wdp";        
        private const string AEPX_EXT = ".aepx";


        private const string END_OF_LINE = "\r\n";

        private const string WDP_MECH_KEY = "+[39]";
        private const char WDP_MECH_DELIMITER = '|';
        #region Constructor

        public WdpPatcher()
        {
        }

        #endregion

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call does anything. The stream is closed only on the explicit Dispose
        /// path, not from a finalizer.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (_bAlreadyDisposed)
                return;

            if (bDisposing)
            {
                // Dispose of your stream as needed here                                       
                if (_fStream != null)
                    _fStream.Close();

            }


            _bAlreadyDisposed = true;
        }

        #region Public Methods

        /// <summary>
        /// Returns the zero-based entry number, or -1 when the drawing path cannot be made relative
        /// or no entry matches. The stream is opened read-only only if none is open yet.
        /// </summary>
        public int GetRefIdDwg(string sWdpFullPath, string sDwgFullPath)
        {
            if (_fStream == null)
            {
                if (!InitStream(sWdpFullPath, FileAccess.Read))
                    return -1;
            }

            // Rewinds the stream because an earlier scan leaves its position at or near the end.
            _fStream.Position = 0;

            try
            {
                return ReadWdpAndFindRefId(sWdpFullPath, sDwgFullPath);
            }
            catch(Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Returns false when the new path cannot be made relative or the entry number is not
        /// found, and in those cases nothing is written.
        /// </summary>
        public bool PatchWdpWithUpdatedDwg(string sWdpFullPath, int nRefId, string sNewDwgFullPath)
        {
            if (_fStream == null)
            {
                _nFirstDwgLine = -1;
                if (!InitStream(sWdpFullPath, FileAccess.ReadWrite))
                    return false;
            }
            else if (!_fStream.CanWrite)
            {
                // A stream opened read-only by an earlier read is reopened for writing.
                _fStream.Close();
                if (!InitStream(sWdpFullPath, FileAccess.ReadWrite))
                    return false;
            }

            _fStream.Position = 0;

            string sDwgNewRelPath = GetRelativePath(sWdpFullPath, sNewDwgFullPath);

            // GetRelativePath hands back its input unchanged when it cannot relate the two paths,
            // so equality here means there is no relative form to store.
            if (string.Equals(sNewDwgFullPath, sDwgNewRelPath, StringComparison.CurrentCultureIgnoreCase))
                return false;

            if (_aepxPatcher == null)
                _aepxPatcher = new AepxPatcher(sWdpFullPath);

            string sUpdatedFileText = string.Empty;
            try
            {
                string sFirstOccurenceTextToBePatched = string.Empty;
                // Produces the entire new file text and the original text of the replaced line.
                // AepxPatcher needs that original text to find the same reference.
                sUpdatedFileText = GetUpdatedTextForWriting(sWdpFullPath, nRefId, sDwgNewRelPath, out sFirstOccurenceTextToBePatched);
                // The companion file is patched before the project file is rewritten, and only
                // when the target entry exists.
                if (!string.IsNullOrEmpty(sFirstOccurenceTextToBePatched))
                    _aepxPatcher.PatchAepxFile(sFirstOccurenceTextToBePatched, sDwgNewRelPath, true);
            }
            catch (Exception )
            {
                throw;
            }


            if (string.IsNullOrEmpty(sUpdatedFileText))
                return false;

            // Truncates the file so that shorter new text leaves no old bytes behind. Position is
            // reset because reading moved it forward.
            _fStream.SetLength(0);
            _fStream.Flush();
            _fStream.Position = 0;

            try
            {
                WritePatchedTextToWdp(sUpdatedFileText);
            }
            catch (Exception )
            {
                throw;
            }


            return true;
        }

        #region IsAceOnlyProject
        /// <summary>
        /// Indicates whether a project is Advance or AceOnly by checkin the AEPX.
        /// </summary>
        /// <param name="sWdpFullPath">Full path of the WDP.</param>
        /// <returns>true if ACE Only, false if Advanced</returns>
        public bool IsAceOnlyProject(string sWdpFullPath)
        {           
            try
            {
                return IsWdpAceOnly(sWdpFullPath);
            }
            catch(Exception )
            {
                throw;
            }            
        }
        #endregion
        #region GetBlockedExtentions
        /// <summary>
        /// Gets the blocked extentions.
        /// </summary>
        /// <returns>string list with all the extention(without ".") tha will fail if the WDP is loaded in ACE(e.g wdl).</returns>
        public List<string> GetBlockedExtentions()
        {
            // Returns 17 extensions, each lowercase and without a leading dot.
            var toReturn = new List<string>();

            toReturn.Add("wdt");
            toReturn.Add("wdl");
            toReturn.Add("wdd");
            toReturn.Add("wdw");
            toReturn.Add("loc");
            toReturn.Add("mst");
            toReturn.Add("inst");
            toReturn.Add("wdr");
            toReturn.Add("wdx");
            toReturn.Add("wdi");
            toReturn.Add("wdf");
            toReturn.Add("mdb");
            toReturn.Add("wdn");
            toReturn.Add("wda");
            toReturn.Add("aepx");
            toReturn.Add("emx");
            toReturn.Add("snapshot");
            

            return toReturn;
        }
        #endregion

        #region GetFilesToCheckOut
        /// <summary>
        /// Gets the files to check out.
        /// </summary>
        /// <param name="sWdpFullPath">Full path of the WDP.</param>
        /// <returns>string list with the names of the files to check out before patching.</returns>
        public List<string> GetFilesToCheckOut(string sWdpFullPath)
        {
            var filesToCheckOut = new List<string>();

            // Holds only a bare file name with no directory.
            filesToCheckOut.Add(getAepxFile(sWdpFullPath));
            
            return filesToCheckOut;
        }
        #endregion

        #endregion

        #region Private Methods

        private bool InitStream(string sWdpFullPath, FileAccess fileAccess)
        {
            try
            {
                // FileShare.ReadWrite lets other processes keep the file open while this stream
                // holds it. Failures propagate as exceptions.
                _fStream = new FileStream(sWdpFullPath, FileMode.Open, fileAccess, FileShare.ReadWrite);
            }
            catch(Exception )
            {
                throw;
            }

            return true;
        }

        private string GetRelativePath(string sFromPath, string sToPath)
        {
            if (string.IsNullOrEmpty(sFromPath))
            {
                throw new ArgumentNullException("fromPath");
            }
            if (string.IsNullOrEmpty(sToPath))
            {
                throw new ArgumentNullException("toPath");
            }

            // new Uri requires absolute paths and throws on relative ones.
            Uri fromUri = new Uri(sFromPath);
            Uri toUri = new Uri(sToPath);

            if (fromUri.Scheme != toUri.Scheme)
            {
                return sToPath;   // path can't be made relative.
            }

            // The result is relative to the folder holding the project file. For example,
            // C:\P\proj.wdp and C:\P\Dwg\a.dwg give "Dwg/a.dwg", and C:\P\Sub\proj.wdp and
            // C:\P\a.dwg give "../a.dwg".
            Uri relativeUri = fromUri.MakeRelativeUri(toUri);
            // Turns escapes such as %20 back into characters, so the path compares equal to the
            // plain text in the file.
            string sRelativePath = Uri.UnescapeDataString(relativeUri.ToString());

            if (toUri.Scheme.ToUpperInvariant() == "FILE")
            {
                // Converts URI forward slashes to backslashes, which is the form the match in
                // ReadWdpAndFindRefId compares against.
                sRelativePath = sRelativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return sRelativePath;
        }

        
        private string getAepxFile(string wdpFullPath)
        {
            // For example, C:\P\proj.wdp gives "proj.aepx".
            string wdpFilename = Path.GetFileNameWithoutExtension(wdpFullPath);
            return wdpFilename + AEPX_EXT;            
        }

        private int ReadWdpAndFindRefId(string sWdpFullPath, string sDwgFullPath)
        {
            // Reads UTF-8 without detecting a byte-order mark and leaves _fStream open for later
            // calls.
            using (StreamReader reader = new StreamReader(_fStream, Encoding.UTF8, false, 1024, true))
            {
                // Skips the lines before the first known drawing line. None of them contain
                // ".dwg", so the entry numbering is unchanged.
                for (int nMechLine = 1; nMechLine < _nFirstDwgLine; nMechLine++)
                {
                    reader.ReadLine();
                }

                int nLineNumber = 0;
                int nFileRefId = 0;

                string sDwgRelPath = GetRelativePath(sWdpFullPath, sDwgFullPath);

                if (string.Equals(sDwgFullPath, sDwgRelPath, StringComparison.CurrentCultureIgnoreCase))
                    return -1;

                while (!reader.EndOfStream)
                {
                    string sLine = reader.ReadLine();
                    nLineNumber++;

                    // Any line containing ".dwg" anywhere, in any case, counts as an entry and
                    // takes the next number, whether or not it matches.
                    if (sLine.IndexOf(DWG_EXT, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        if (_nFirstDwgLine == -1)
                            _nFirstDwgLine = nLineNumber;

                        // Normalises separators so that "Dwg/a.dwg" in the file matches
                        // "Dwg\a.dwg".
                        if (sLine.Contains('/'))
                            sLine = sLine.Replace('/', '\\');

                        // Unlike the separator step, the comparison ignores case and needs the
                        // whole line to match, so a line with surrounding spaces will not match.
                        if (string.Equals(sLine, sDwgRelPath, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return nFileRefId;
                        }
                        else
                        {
                            nFileRefId++;
                        }
                    }
                }
                
            }

            return -1;
        }

        /// <summary>
        /// Rebuilds the whole file as one string with CRLF line breaks, whatever line endings the
        /// file used. For example, the entries "a.dwg", "b.dwg", "b.dwg" with nRefId 1 and new path
        /// "c.dwg" become "a.dwg", "c.dwg", "c.dwg".
        /// </summary>
        private string GetUpdatedTextForWriting(string sWdpFullPath, int nRefId, string sDwgNewRelPath, out string firstOccurenceText)
        {
            string sFileLinesForWriting = string.Empty;


            using (StreamReader reader = new StreamReader(_fStream, Encoding.UTF8, false, 1024, true))
            {
                // The lines before the first drawing line are copied unchanged, not skipped, so
                // the output still contains them.
                for (int nMechLine = 1; nMechLine < _nFirstDwgLine; nMechLine++)
                {
                    sFileLinesForWriting += reader.ReadLine() + END_OF_LINE;
                }

                int nLineNumber = 0;
                int nFileRefId = 0;
                firstOccurenceText = string.Empty;

                while (!reader.EndOfStream)
                {
                    string sLine = reader.ReadLine();
                    nLineNumber++;

                    if (sLine.IndexOf(DWG_EXT, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        if (_nFirstDwgLine == -1)
                            _nFirstDwgLine = nLineNumber;

                        if (nFileRefId != nRefId)
                        {
                            // Before the target entry is reached, no line is compared, so an
                            // earlier line with the same text as the target is kept as it was.
                            if (string.IsNullOrEmpty(firstOccurenceText))
                            {
                                sFileLinesForWriting += sLine + END_OF_LINE;
                            }
                            else
                            {
                                // After the target, any drawing line equal to its original text,
                                // ignoring case, is rewritten too. Duplicates of the reference
                                // stay consistent.
                                if (string.Equals(sLine, firstOccurenceText, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    sFileLinesForWriting += sDwgNewRelPath + END_OF_LINE;
                                }
                                else
                                {
                                    sFileLinesForWriting += sLine + END_OF_LINE;
                                }
                            }

                        }
                        else
                        {
                            // Holds the target text exactly as read, before any separator change,
                            // because it is matched against raw lines here and also passed to
                            // AepxPatcher.
                            firstOccurenceText = sLine;
                            sFileLinesForWriting += sDwgNewRelPath + END_OF_LINE;
                        }

                        nFileRefId++;
                    }
                    else
                    {
                        sFileLinesForWriting += sLine + END_OF_LINE;
                    }
                }
                
                // An empty result means nRefId was negative or past the last entry. The caller
                // treats this as "nothing to write".
                if (string.IsNullOrEmpty(firstOccurenceText))
                {
                    return string.Empty;
                }

                //remove the last endofline
                int nEndOfLineIndex = sFileLinesForWriting.LastIndexOf(END_OF_LINE);
                if (nEndOfLineIndex >= 0)
                {
                    // Drops the break after the last line, so the rewritten file never ends with a
                    // line break.
                    sFileLinesForWriting = sFileLinesForWriting.Substring(0, nEndOfLineIndex);
                }
            }


            return sFileLinesForWriting;
        }

        private void WritePatchedTextToWdp(string sUpdatedFileText)
        {
            // Writes UTF-8 through a 1024-byte buffer and leaves the stream open. Flush is needed
            // because the writer is disposed without closing the stream.
            using (StreamWriter writer = new StreamWriter(_fStream, Encoding.UTF8, 1024, true))
            {
                writer.Write(sUpdatedFileText);
                writer.Flush();                
            }
        }

        #region IsWdpAceOnly
        /// <summary>
        /// Determines whether the project is ACE only.
        /// </summary>
        /// <param name="wdpFullPath">The WDP full path.</param>
        /// <returns>True if AceOnly, False if Advanced</returns>
        private bool IsWdpAceOnly(string wdpFullPath)
        {
            // Uses a new AepxPatcher on every call rather than the shared one, so this works
            // before or without any patch call.
            var newAepxPatcher = new AepxPatcher(wdpFullPath);

            return !newAepxPatcher.CheckIsEMXProj();
        }
        #endregion
        #endregion
    }
}
