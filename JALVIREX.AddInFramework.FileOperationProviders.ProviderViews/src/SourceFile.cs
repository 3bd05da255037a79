using System;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// The <see cref="SourceFile"/> identifies a source file by its name.
    /// </summary>
    [Serializable]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public struct SourceFile
	{
        private string _fileName;

        /// <summary>
        /// Initializes an instance of the <see cref="SourceFile"/> struct.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public SourceFile(string fileName)
        {
            this._fileName = fileName;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }
    }
}
