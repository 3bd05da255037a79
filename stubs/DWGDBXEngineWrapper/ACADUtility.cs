// Stand-in for the native drawing-engine wrapper (DWGDBXEngineWrapper.ACADUtility and its data
// types). The real wrapper loads the drawing engine to read and repoint a drawing's references; no
// drawing engine is installed here, so HostApp reports that (an exception), which tells the caller
// the engine is unavailable, and every call that needs the engine does the same.
using System;
using System.Collections;

namespace DWGDBXEngineWrapper
{
    /// <summary>Raised when the drawing engine can't be had.</summary>
    public class EngineNotAvailableException : Exception
    {
        public EngineNotAvailableException()
            : base("The drawing engine (DWG database engine) is not installed.")
        {
        }
    }

    public class InterfaceException
    {
        public int ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class MappedLibraryPathWrapper
    {
        public string localUNCPath;
        public string vaultPath;
    }

    public class FileStructureOptionsWrapper
    {
    }

    /// <summary>A reference from a drawing: the path it points to and the path it is stored under.</summary>
    public class DependentFile
    {
        private string m_destinationPath;
        private readonly string m_sourcePath;
        private int m_fileType;

        public DependentFile(string destinationPath, string sourcePath)
        {
            m_destinationPath = destinationPath;
            m_sourcePath = sourcePath;
        }

        public string GetSourcePath()
        {
            return m_sourcePath;
        }

        public string GetDestinationPath()
        {
            return m_destinationPath;
        }

        public void SetDestinationPath(string destinationPath)
        {
            m_destinationPath = destinationPath;
        }

        public void SetFileType(int fileType)
        {
            m_fileType = fileType;
        }

        public int GetFileType()
        {
            return m_fileType;
        }

        public int GetXrefStatus()
        {
            return (int)ADSK.DependentFile.XrefStatus.XrefStatus_NotDeterminated;
        }

        public long GetRefId()
        {
            return 0;
        }
    }

    public static partial class ACADUtility
    {
        public enum CollectionMode
        {
            OBJECT_2D = 1,
            OBJECT_3D = 2,
            OBJECT_ALL = 3,
        }

        /// <summary>Starts the drawing engine's host; throws, as no engine is installed.</summary>
        public static void HostApp()
        {
            throw new EngineNotAvailableException();
        }

        public static bool IsPasswordProtected(string fileName)
        {
            throw new EngineNotAvailableException();
        }

        public static bool IsSupportACADFileVersion(string fileName, ref bool obtainData)
        {
            throw new EngineNotAvailableException();
        }

        public static bool IsInventorDwg(string fileName)
        {
            throw new EngineNotAvailableException();
        }

        public static bool IsDGNFile(string fileName)
        {
            throw new EngineNotAvailableException();
        }

        public static bool IsSheetSeparateDataFile(string fileName)
        {
            throw new EngineNotAvailableException();
        }

        public static DependentFile[] GetDependencies(string fileName, InterfaceException exception)
        {
            throw new EngineNotAvailableException();
        }

        public static DependentFile[] GetDependenciesAndDwgLayoutInfo(string fileName, ref ArrayList layouts, InterfaceException exception, CollectionMode mode)
        {
            throw new EngineNotAvailableException();
        }

        public static bool FixPath(DependentFile file, DependentFile[] children)
        {
            throw new EngineNotAvailableException();
        }

        public static string ComputeDestinationPath(string sourcePath, string sourceRoot, string vaultPath, string workingFolder,
            FileStructureOptionsWrapper options, MappedLibraryPathWrapper[] mappings)
        {
            throw new EngineNotAvailableException();
        }
    }
}

namespace ADSK
{
    public class DependentFile
    {
        public enum XrefStatus
        {
            XrefStatus_NotDeterminated = 0,
            XrefStatus_Resolved = 1,
            XrefStatus_Loaded = 2,
            XrefStatus_Unloaded = 3,
            XrefStatus_Unresolved = 4,
        }
    }
}
