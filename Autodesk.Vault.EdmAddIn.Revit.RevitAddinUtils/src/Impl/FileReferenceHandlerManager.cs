using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using RevitAddinUtils.Objects;
    using Revit.AddinIOC;

    /// <summary>
    /// A class after init it will be easy to map the existing file attribute file with dependency service according to the file extention name.
    /// </summary>
    [ActiveClass(typeof(IFileReferenceHandlerManager))]
    public class FileReferenceHandlerManager : IFileReferenceHandlerManager
    {
        #region Members
        /// <summary>
        /// Keys are lower-case extensions without the leading dot, for example "rvt" for
        /// "Model.RVT".
        /// </summary>
        protected Dictionary<String, IFileReferenceHandler> _fileReferenceHandlers;
        private bool _inited;
        private IFileSystem _fileSystem;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileSystem">the instance of File System</param>
        public FileReferenceHandlerManager(IFileSystem fileSystem)
        {
            _fileReferenceHandlers = new Dictionary<String, IFileReferenceHandler>();
            _inited = false;
            _fileSystem = fileSystem;
        }
        #endregion

        #region IFileReferenceHandlerManager implement

        /// <summary>
        /// Get a file attribute object according to the file path.
        /// </summary>
        /// <param name="filePath">The file path which you want to analyze</param>
        /// <returns>return file attribute object which you select according to the file type.</returns>
        public IFileReferenceHandler GetFileReferenceHandler(string filePath)
        {
            // Handlers are registered lazily on first lookup; this is not synchronized across
            // threads.
            if (!_inited)
            {
                _Init();
            }

            string extention = _fileSystem.GetFileExtension(filePath);
            // A null extension would make the ContainsKey check below throw.
            if (!String.IsNullOrEmpty(extention))
            {
                extention = extention.TrimStart(new char[] { '.' }).ToLower();
            }

            if (!_fileReferenceHandlers.ContainsKey(extention))
            {
                return null;
            }
            else
            {
                return _fileReferenceHandlers[extention];
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Get All supported file types
        /// </summary>
        /// <returns>file types list</returns>
        public string[] GetAllSupportFileTypes()
        {
            // Handlers are registered lazily on first use.
            if (!_inited)
            {
                _Init();
            }

            return _fileReferenceHandlers.Keys.ToArray();
        }

        /// <summary>
        /// Map the file type and the dependecy services.
        /// </summary>
        private void _Init()
        {
            //ADD the file reference handler implement instance here.
            IFileReferenceHandler revitReferenceHandler = ClassFactory.Resolve<IFileReferenceHandler>("RevitFileReferenceHandler");

            //Map the file type and the instance of the file reference handler implement.
            foreach (String fileExtension in revitReferenceHandler.GetSupportFileExts())
            {
                // Dictionary.Add throws if two supported extensions differ only in case.
                _fileReferenceHandlers.Add(fileExtension.ToLower(), revitReferenceHandler);
            }

            // Set only after every handler is registered; if registration throws, the next lookup
            // calls _Init again and Add then throws on the keys already added.
            _inited = true;
        }
        #endregion
    }
}
