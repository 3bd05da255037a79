using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    /// <summary>
    /// Holds preview lines of a package and a cursor for paging through them; the cursor stays
    /// within 0 to LinesCount - 1 when moved by the paging properties.
    /// </summary>
    public class PreviewInfo
    {
        private int m_currentLineNo;
        private int m_linesCount;
        private bool m_isHaveUDPs;
        private string m_packageName;
        private List<List<string>> m_tempDataList = new List<List<string>>();
        private Preview m_serverState;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewInfo"/> class.
        /// </summary>
        /// <param name="serverState">State of the server.</param>
        public PreviewInfo(Preview serverState)
        {
            m_serverState = serverState;
        }

        /// <summary>
        /// Gets the mappable properties.
        /// </summary>
        /// <value>
        /// The mappable properties.
        /// </value>
        public StringArray[] MappableProperties
        {
            get { return m_serverState.MappableProps; }
        }

        /// <summary>
        /// Gets the first line content.
        /// </summary>
        /// <value>
        /// The first line content.
        /// </value>
        public List<string> FirstLineContent
        {
            get
            {
                // Sets the cursor to -1 so the following step lands on line 0.
                ResetLineNo();
                return NextLineContent;
            }
        }

        /// <summary>
        /// Gets the next line content.
        /// </summary>
        /// <value>
        /// The next line content.
        /// </value>
        public List<string> NextLineContent
        {
            get
            {
                // Reading past the end pins the cursor to the last line and returns null. With
                // LinesCount 3 and cursor 2, the cursor stays 2. With LinesCount 0 the cursor
                // becomes -1.
                if (++m_currentLineNo > m_linesCount - 1)
                {
                    m_currentLineNo = m_linesCount - 1;
                    return null;
                }

                // LinesCount is set separately from DataList, so it must not exceed DataList.Count
                // or this index throws.
                return m_tempDataList[m_currentLineNo];
            }
        }

        /// <summary>
        /// Gets the previous line content.
        /// </summary>
        /// <value>
        /// The previous line content.
        /// </value>
        public List<string> PreviousLineContent
        {
            get
            {
                // Stepping before the first line pins the cursor at 0 and returns null, so a later
                // NextLineContent returns line 1, not line 0.
                if (--m_currentLineNo < 0)
                {
                    m_currentLineNo = 0;
                    return null;
                }

                return m_tempDataList[m_currentLineNo];
            }
        }

        /// <summary>
        /// Gets or sets the index of the current line.
        /// </summary>
        /// <value>
        /// The index of the current line.
        /// </value>
        public int CurrentLineNo
        {
            get { return m_currentLineNo; }
            // No range check here; an out-of-range value will make the next paging step index
            // outside the data list.
            set { m_currentLineNo = value; }
        }

        /// <summary>
        /// Gets or sets the lines count.
        /// </summary>
        /// <value>
        /// The lines count.
        /// </value>
        public int LinesCount
        {
            get { return m_linesCount; }
            set { m_linesCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has mappable props.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has mappable props; otherwise, <c>false</c>.
        /// </value>
        public bool HasMappableProps
        {
            get { return m_isHaveUDPs; }
            set { m_isHaveUDPs = value; }
        }

        /// <summary>
        /// Gets or sets the data list.
        /// </summary>
        /// <value>
        /// The data list.
        /// </value>
        public List<List<string>> DataList
        {
            get { return m_tempDataList; }
            set { m_tempDataList = value; }
        }

        /// <summary>
        /// Resets the line no.
        /// </summary>
        public void ResetLineNo()
        {
            m_currentLineNo = -1;
        }

        /// <summary>
        /// Gets or sets the name of the package.
        /// </summary>
        /// <value>
        /// The name of the package.
        /// </value>
        public string PackageName
        {
            get { return m_packageName; }
            set { m_packageName = value; }
        }

        /// <summary>
        /// Validates whether the file exists.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private bool ValidateFile(string fileName)
        {
            // An empty name is rejected before FileInfo, which would throw on it.
            if (fileName.Length == 0)
            {
                return false;
            }
            try
            {
                FileInfo fi = new FileInfo(fileName);
                return fi.Exists;
            }
            catch
            {
                return false;
            }
        }
    }
}
